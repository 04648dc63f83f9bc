/*
 * Fills an item detail panel from equipment data. InitData turns on the optional buttons, stores
 * the item in a PropUIData on the same object, then ShowData clears the labels and writes the
 * icon, name, sell gold, description, type, level requirement and base attributes from config. The
 * M1, M2 and M5 parts hold the actual widgets, and the private properties here reach into them.
 * InitGemData shows the buttons the same way but only clears the labels.
 */
using JetBrains.Annotations;
using UnityEngine;

public class PropChildPanel : MonoBehaviour
{
    public UITable Table;
    public PropChildPanelM1 M1;
    public PropChildPanelM2 M2;
    public PropChildPanelM3 M3;
    public PropChildPanelM5 M5;
    public UILabel GoldValue;
    public GameObject BtnClose;
    public UIGrid BtnGrid;
    public GameObject Btn1;
    public GameObject Btn2;

    private UISprite SpIcon { get { return M1.Icon; } }
    private UISprite SpFrame { get { return M1.Frame; } }
    private UILabel LbName { get { return M1.Name; } }
    private UILabel LbType { get { return M1.LbType; } }
    private UILabel LbPower { get { return M1.Power; } }
    private UILabel LbLimitLv { get { return M1.LimitLv; } }
    private UILabel LbLimitLvDes { get { return M1.LimitLvDes; } }
    private UILabel[] LbBAtrDes { get { return M2.BAtrDes; } }
    private UILabel[] LbBAtrValues { get { return M2.BAtrValue; } }
    private UILabel LbDes { get { return M5.Des; } }

    internal void Start()
    {
    }

    /// <summary>
    /// Reuses a PropUIData already on this object, so repeated InitData calls keep one component
    /// and overwrite its Prop.
    /// </summary>
    private PropUIData GetOrAddProp()
    {
        var existing = GetComponent<PropUIData>();
        return existing != null ? existing : gameObject.AddComponent<PropUIData>();
    }

    public void InitData(GameData.EquipmentData data, ViewBtn btn1 = null, ViewBtn btn2 = null, int heroLv = 0)
    {
        // A button is shown only when both the widget and its ViewBtn are set; a null argument
        // leaves the widget in whatever active state it already had.
        if (Btn1 != null && btn1 != null)
        {
            Btn1.SetActive(true);
            Btn1.GetComponentInChildren<UILabel>().text = btn1.BtnName;
        }

        if (Btn2 != null && btn2 != null)
        {
            Btn2.SetActive(true);
            Btn2.GetComponentInChildren<UILabel>().text = btn2.BtnName;
        }
        // Runs after both buttons are set, so the grid lays out their new active state.
        if (BtnGrid != null)
        {
            BtnGrid.Reposition();
        }

        // The item is stored before ShowData; setting Prop also runs the component's advance
        // check.
        var prop = GetOrAddProp();
        prop.Prop = data;
        ShowData(data, heroLv);
    }

    public void InitGemData(GemConfigItem data, ViewBtn btn1 = null, ViewBtn btn2 = null, int heroLv = 0)
    {
        if (Btn1 != null && btn1 != null)
        {
            Btn1.SetActive(true);
            Btn1.GetComponentInChildren<UILabel>().text = btn1.BtnName;
        }

        if (Btn2 != null && btn2 != null)
        {
            Btn2.SetActive(true);
            Btn2.GetComponentInChildren<UILabel>().text = btn2.BtnName;
        }
        if (BtnGrid != null)
        {
            BtnGrid.Reposition();
        }

        ShowGemData(data, heroLv);
    }

    /// <summary>
    /// Blanks the text labels, every base attribute pair and the gold, so slots left over from an
    /// earlier item with more attributes read empty. Icon, frame and limit level are not cleared
    /// here.
    /// </summary>
    void InitControls()
    {
        LbName.text = string.Empty;
        LbType.text = string.Empty;
        for(int i = 0;i<LbBAtrDes.Length;++i)
        {
            LbBAtrDes[i].text = string.Empty;
        }
        for (int i = 0; i < LbBAtrValues.Length; ++i)
        {
            LbBAtrValues[i].text = string.Empty;
        }
        LbPower.text = string.Empty;
        LbDes.text = string.Empty;
        GoldValue.text = string.Empty;
    }

    private void ShowGemData(GemConfigItem data, int herlve = 0)
    {
       InitControls(); 
    }

    private void ShowData(GameData.EquipmentData data, int heroLv = 0)
    {
        InitControls();

        var atrConfig = AppRoot.GetInstance<LocalizationManager>();
        LocalizationConfig atrData = atrConfig.AtrData;

        // RealID keys both the prop config and the equipment config lookups below.
        string meta = data.RealID;

        var config = ConfigManager.GetConfig<PropConfigItem>(meta);
        SpIcon.spriteName = PropGridHelp.GetIconName( config );
        // Grade 3, for example, gives the sprite name "frame3".
        SpFrame.spriteName = "frame" + data.Grade;

        LbName.text = config.Name;
        LbName.color = GameManager.GetPropColor(data.Grade);

        GoldValue.text = config.SellGold.ToString();

        LbDes.text = config.Des;
        // Turns literal backslash-n pairs in the config text into real line breaks.
        LbDes.text = LbDes.text.Replace("\\n", "\n");

        LbType.text =  config.TypeDes;
        LbLimitLv.text = config.Level.ToString();
        // A non-zero heroLv is checked against the requirement in place of the player level; for
        // example, heroLv 20 with Level 25 gives red, while 25 or more gives green.
        if (heroLv != 0) { LbLimitLv.color = (heroLv) < config.Level ? Color.red : Color.green; }
        else { LbLimitLv.color = PlayerData.Lv < config.Level ? Color.red : Color.green; }

        // The caption takes the same red or green as the number.
        LbLimitLvDes.color = LbLimitLv.color;

        // A prop may have no equipment config; power and attributes then stay blank.
        var config1 = ConfigManager.GetConfig<EquipmentConfigItem>(meta); //装备配置表
        if (config1 != null) {
            LbPower.text = config1.FightPower.ToString();
            var bases = EquipmentValueHelp.GetCfgAttribute(config1);
            int iIndex = 0;
            // Each attribute takes the next description and value label pair in the order Values
            // yields them, so M2's arrays need at least as many entries as there are attributes.
            // Arg1 is cast to int, dropping any fraction.
            foreach (var b in bases.Values)
            {
                string desc = atrData.Get(b.AtrType.ToString());
                LbBAtrDes[iIndex].text = desc;
                LbBAtrValues[iIndex].text = ((int)b.Arg1).ToString();
                ++iIndex;
            }
        }

        // Lays the table out again after the text changes, since label sizes may differ.
        Table.Reposition();
    }

}

public class PropChildPanelM1 : PropChildPanelTablePart
{
    public UILabel Name;
    public UILabel Power;
    public UILabel LimitLv;
    public UISprite Icon;
    public UISprite Frame;
    public UILabel LbType;
    public UILabel LimitLvDes;

    /// <summary>
    /// Clears name, power, level, icon and type; Frame and LimitLvDes are left as they are.
    /// </summary>
    public override void Init()
    {
        Name.text = string.Empty;
        Power.text = string.Empty;
        LimitLv.text = string.Empty;
        Icon.spriteName = string.Empty;
        LbType.text = string.Empty;
    }
}

public class PropChildPanelM2 : MonoBehaviour
{
    public UILabel[] BAtrDes;
    public UILabel[] BAtrValue;
}

public class PropChildPanelM3 : MonoBehaviour
{
    public UILabel[] EAtrDes;
    public UILabel[] EAtrValue;
}

public class PropChildPanelM4 : MonoBehaviour
{
}

public class PropChildPanelM5 : MonoBehaviour
{
    public UILabel Des;
}

public abstract class PropChildPanelTablePart : MonoBehaviour
{
    public abstract void Init();
}
