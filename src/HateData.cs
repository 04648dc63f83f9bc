/// <summary>
/// Serializable record of one attack on a player: the attacker's identity, level, sex and power,
/// the target, the gold, item and food amounts, and the re-attack and feud values.
/// </summary>
[System.Serializable]
public class HateData
{
	public HateData()
	{
	}

	public string attack_uid { get; set; }

	public int attack_level { get; set; }

	public string attack_name { get; set; }

	public int attack_sex { get; set; }

	public int attack_fight_power { get; set; }

	public string target_uid { get; set; }

	public string gettime { get; set; }

    public int is_re_attack { get; set; }

    public int re_attack_count { get; set; }

    public int golds { get; set; }

    public int things { get; set; }

    public int foods { get; set; }

    public string fight_info { get; set; }

    public int is_feud { get; set; }
}
