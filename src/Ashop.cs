/// <summary>
/// One arena shop entry. Every value arrives as a string.
/// </summary>
public class Ashop
{
    public string shop_id;
    public string tag_id;
    public string name;
    public string info;
    public string des;
    public string start_year;
    public string start_month;
    public string start_day;
    public string start_hour;
    public string end_year;
    public string end_month;
    public string end_day;
    public string end_hour;
    public string gold_bond;
    public string honor;
    public string gold;
    public string type;
    public string item_id;
    public string item_count;
    public string state;
}
