/// <summary>
/// Hero record of a target player with every value, numeric stats included, held as a string, so
/// callers must parse numbers before comparing or adding them.
/// </summary>
public class TargetGenerals
{
	public TargetGenerals(){ 
	}
	
	public string uid { get; set; }
	
	public string state { get; set; }
	
	public string general_id { get; set; }
	
	public string level { get; set; }
	
	public string exp { get; set; }
	
	public string weapon_level { get; set; }
	
	public string weapon_exp { get; set; }
	
	public string star_level { get; set; }
	
	public string big_skill_lvl { get; set; }
	
	public string small_skill_lvl { get; set; }
	
	public string skill_lv3 { get; set; }
	
	public string hp_max { get; set; }
	
	public string attack_max { get; set; }
	
	public string defense { get; set; }
	
	public string agile { get; set; }
	
	public string dodge { get; set; }
	
	public string crit { get; set; }
	
	public string fight_power { get; set; }
	
	public string quality { get; set; }
	
	public string pos_weapon { get; set; }
}
