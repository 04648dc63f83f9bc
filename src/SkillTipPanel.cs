/*
 * Fills a skill-info confirm panel from either hero data or a bare skill config. It shows the
 * skill icon, name, current and next level, an upgrade gold cost and two copies of the skill's Des
 * template: the first carries numbers for the current level and the second for the next. Awake
 * caches every label and sprite by child path, so it must run before any Show call. The hero-based
 * Show handles skills 1 and 2 inline and sends skills 3 to 5 through InitPanel, which repeats the
 * skill 2 logic for a given skill ID and level. Every number comes from one quadratic a·L² + b·L +
 * c, truncated to an int and made non-negative, and fills the "@", "#" and "&" placeholders of the
 * template.
 */
using UnityEngine;

/// <summary>
/// Each Show path ends by passing its callbacks to the inherited BindBtns and activating the
/// inherited BtnClose.
/// </summary>
public class SkillTipPanel : ConfirmPanelBase
{
    /// <summary>
    /// Text of the confirm button; each Show path picks its wording from level checks.
    /// </summary>
    private UILabel m_labYes;
    private UISprite m_sprSkill;

    private UILabel m_labSkillName;
    private UILabel m_labSkillLevel;
    private UILabel m_labSkillHurt1;
    private UILabel m_labSkillHurt2;
    private UILabel m_labSkillDescribe;
    private UILabel m_labXxLevel;
    private UILabel m_labUpGold;
    /// <summary>
    /// Two extra labels that only the config-based Show touches, where it blanks them.
    /// </summary>
    private UILabel m_labSkillLab1;
    private UILabel m_labSkillLab2;
    /// <summary>
    /// Gold icon beside the upgrade cost; the config-based Show hides it because it shows no cost.
    /// </summary>
    private UISprite m_sprGold;


    /// <summary>
    /// Resolves every field from a fixed child path under this panel's transform, so renaming or
    /// moving a node in the panel hierarchy breaks the matching lookup.
    /// </summary>
    void Awake()
    {
        m_labYes = ObjectHelp.GetChildComponent<UILabel>(this.transform, "obj/anim/down_btn/grid/yesbtn/Label");
        m_sprSkill = ObjectHelp.GetChildComponent<UISprite>(this.transform, "obj/anim/Spr/spr_skill");

        m_labSkillName = ObjectHelp.GetChildComponent<UILabel>(this.transform, "obj/anim/Lab/lab_skillName");
        m_labSkillLevel = ObjectHelp.GetChildComponent<UILabel>(this.transform, "obj/anim/Lab/lab_skillLevel");
        m_labSkillHurt1 = ObjectHelp.GetChildComponent<UILabel>(this.transform, "obj/anim/Lab/lab_skillHurt1");
        m_labSkillHurt2 = ObjectHelp.GetChildComponent<UILabel>(this.transform, "obj/anim/Lab/lab_skillHurt2");
        m_labSkillLab1 = ObjectHelp.GetChildComponent<UILabel>(this.transform, "obj/anim/Lab/lab1");
        m_labSkillLab2 = ObjectHelp.GetChildComponent<UILabel>(this.transform, "obj/anim/Lab/lab2");
        m_labSkillDescribe = ObjectHelp.GetChildComponent<UILabel>(this.transform, "obj/anim/Lab/lab_skillDescribe");
        m_labXxLevel = ObjectHelp.GetChildComponent<UILabel>(this.transform, "obj/anim/Lab/lab_xxLevel");
        m_labUpGold = ObjectHelp.GetChildComponent<UILabel>(this.transform, "obj/anim/Lab/lab_upGold");
        m_sprGold = ObjectHelp.GetChildComponent<UISprite>(this.transform, "obj/anim/Spr/jinbi");
    }

    /// <summary>
    /// skillNum picks which of the hero's skills to describe: 1 reads BigSkillID and BigSkillLvl, 2
    /// reads LitSkillID and SmallSkillLvl, and 3 to 5 hand the matching LitSkillID2..4 and
    /// SmallSkillLv2..4 to InitPanel. Any other value changes nothing on the panel, not even the
    /// button bindings.
    /// </summary>
    public void Show(GameData.RedHeroData heroData, int skillNum, System.Action onYes = null, System.Action onNo = null)
    {
        
        if (skillNum == 1)//大招
        {
            // When BigSkillLvl has reached or passed the hero's Level, the button shows the cs_1
            // entry plus "??", otherwise the cs_0 entry; e.g. Level 20 with BigSkillLvl 20 gives
            // cs_1, and BigSkillLvl 19 gives cs_0.
            m_labYes.text = heroData.BattleData.BigSkillLvl >= heroData.BattleData.Level ? "" + LocalizationManager.Instance.GATData.Get("SkillTipPanel.cs_1") + "??" : "" + LocalizationManager.Instance.GATData.Get("SkillTipPanel.cs_0") + "";
            SkillConfigItem config = ConfigManager.GetConfig<SkillConfigItem>(heroData.ModelData.BigSkillID);
            // The skill ID, as a string, doubles as the icon's sprite name.
            m_sprSkill.spriteName = heroData.ModelData.BigSkillID.ToString();
            m_labSkillName.text = config.SkillName;
            m_labSkillLevel.text = "ﾚﾍﾞﾙ " + heroData.BattleData.BigSkillLvl.ToString();
            m_labXxLevel.text = "レベル" + (heroData.BattleData.BigSkillLvl + 1).ToString();
            // Upgrade cost is 0.3·L³ + 20·L + 80 truncated to an int; L = 1 gives 100.3, shown as
            // 100, and L = 10 gives 300 + 200 + 80 = 580.
            m_labUpGold.text = ((int)(0.3f * Mathf.Pow(heroData.BattleData.BigSkillLvl, 3) + 20 * heroData.BattleData.BigSkillLvl + 80)).ToString();
            m_labSkillDescribe.text = config.Des2;
            float skillHurt1 = 0f;
            float skillHurt2 = 0f;

            // Skill value at the current level L is L²·HurtCoefficient1 + L·HurtCoefficient2 +
            // HurtCoefficient3. The cast to int truncates toward zero before Abs, so -7.8 becomes
            // 7, and the float later prints with no fractional part.
            skillHurt1 = Mathf.Pow(heroData.BattleData.BigSkillLvl, 2) * config.HurtCoefficient1 + config.HurtCoefficient2 * heroData.BattleData.BigSkillLvl + config.HurtCoefficient3;
            skillHurt1 = Mathf.Abs((int)skillHurt1);
            // Same polynomial at L + 1, the preview for the next level.
            skillHurt2 = Mathf.Pow((heroData.BattleData.BigSkillLvl + 1), 2) * config.HurtCoefficient1 + config.HurtCoefficient2 * (heroData.BattleData.BigSkillLvl + 1) + config.HurtCoefficient3;
            skillHurt2 = Mathf.Abs((int)skillHurt2);
            // Both hurt labels start from the same Des template. The template must be copied in
            // before any Replace, since each Replace works on the label's own current text.
            m_labSkillHurt1.text = config.Des;
            // Replace swaps every "@" in the template, so a template can show the value more than
            // once.
            m_labSkillHurt1.text = m_labSkillHurt1.text.Replace("@", skillHurt1.ToString());
            m_labSkillHurt2.text = config.Des;
            m_labSkillHurt2.text = m_labSkillHurt2.text.Replace("@", skillHurt2.ToString());

            // A BufferID of 0 means no first buff. Otherwise the buff's Coefficient1..3 feed the
            // same quadratic at the current and next level and fill every "#".
            if (config.BufferID != 0)
            {
                BuffConfigItem bufferConfig1 = ConfigManager.GetConfig<BuffConfigItem>(config.BufferID);

                float bufferHurt1 = Mathf.Pow(heroData.BattleData.BigSkillLvl, 2) * bufferConfig1.Coefficient1 + bufferConfig1.Coefficient2 * heroData.BattleData.BigSkillLvl + bufferConfig1.Coefficient3;
                bufferHurt1 = Mathf.Abs((int)bufferHurt1);

                float bufferHurt2 = Mathf.Pow((heroData.BattleData.BigSkillLvl + 1), 2) * bufferConfig1.Coefficient1 + bufferConfig1.Coefficient2 * (heroData.BattleData.BigSkillLvl + 1) + bufferConfig1.Coefficient3;
                bufferHurt2 = Mathf.Abs((int)bufferHurt2);

                m_labSkillHurt1.text = m_labSkillHurt1.text.Replace("#", bufferHurt1.ToString());
                m_labSkillHurt2.text = m_labSkillHurt2.text.Replace("#", bufferHurt2.ToString());
            }
            // The second buff works the same way with "&". A placeholder whose buff ID is 0 stays
            // in the text unchanged.
            if (config.BufferID2 != 0)
            {
                BuffConfigItem bufferConfig2 = ConfigManager.GetConfig<BuffConfigItem>(config.BufferID2);

                float bufferHurt1 = Mathf.Pow(heroData.BattleData.BigSkillLvl, 2) * bufferConfig2.Coefficient1 + bufferConfig2.Coefficient2 * heroData.BattleData.BigSkillLvl + bufferConfig2.Coefficient3;
                bufferHurt1 = Mathf.Abs((int)bufferHurt1);

                float bufferHurt2 = Mathf.Pow((heroData.BattleData.BigSkillLvl + 1), 2) * bufferConfig2.Coefficient1 + bufferConfig2.Coefficient2 * (heroData.BattleData.BigSkillLvl + 1) + bufferConfig2.Coefficient3;
                bufferHurt2 = Mathf.Abs((int)bufferHurt2);

                m_labSkillHurt1.text = m_labSkillHurt1.text.Replace("&", bufferHurt1.ToString());
                m_labSkillHurt2.text = m_labSkillHurt2.text.Replace("&", bufferHurt2.ToString());
            }
            // The caller's callbacks are bound only after all text is set.
            BindBtns(onYes, onNo);
            BtnClose.SetActive(true);
        }
        else if (skillNum == 2)
        {

            // Button text has three tiers: a hero Level below 10 gives cs_2; otherwise
            // SmallSkillLvl below Level − 9 gives cs_3; otherwise cs_4. E.g. at Level 15,
            // SmallSkillLvl 5 gives cs_3 and 6 gives cs_4.
            if (heroData.BattleData.Level < 10)
            {
                m_labYes.text = "" + LocalizationManager.Instance.GATData.Get("SkillTipPanel.cs_2") + "??";
            }
            else if (heroData.BattleData.SmallSkillLvl < heroData.BattleData.Level - 9)
            {
                m_labYes.text = "" + LocalizationManager.Instance.GATData.Get("SkillTipPanel.cs_3") + "";
            }
            else
            {
                m_labYes.text = "" + LocalizationManager.Instance.GATData.Get("SkillTipPanel.cs_4") + "??";
            }
            
            // From here the small-skill path matches the big-skill path, only with LitSkillID and
            // SmallSkillLvl.
            SkillConfigItem config = ConfigManager.GetConfig<SkillConfigItem>(heroData.ModelData.LitSkillID);

            m_sprSkill.spriteName = heroData.ModelData.LitSkillID.ToString();
            m_labSkillName.text = config.SkillName;
            m_labSkillLevel.text = "ﾚﾍﾞﾙ " + heroData.BattleData.SmallSkillLvl.ToString();
            m_labXxLevel.text = "レベル" + (heroData.BattleData.SmallSkillLvl + 1).ToString();
            m_labUpGold.text = ((int)(0.3f * Mathf.Pow(heroData.BattleData.SmallSkillLvl, 3) + 20 * heroData.BattleData.SmallSkillLvl + 80)).ToString();
            m_labSkillDescribe.text = config.Des2;


            float skillHurt1 = 0f;
            float skillHurt2 = 0f;
            skillHurt1 = Mathf.Pow(heroData.BattleData.SmallSkillLvl, 2) * config.HurtCoefficient1 + config.HurtCoefficient2 * heroData.BattleData.SmallSkillLvl + config.HurtCoefficient3;
            skillHurt1 = Mathf.Abs((int)skillHurt1);
            skillHurt2 = Mathf.Pow((heroData.BattleData.SmallSkillLvl + 1), 2) * config.HurtCoefficient1 + config.HurtCoefficient2 * (heroData.BattleData.SmallSkillLvl + 1) + config.HurtCoefficient3;
            skillHurt2 = Mathf.Abs((int)skillHurt2);
            m_labSkillHurt1.text = config.Des;
            m_labSkillHurt2.text = config.Des;
            m_labSkillHurt1.text = m_labSkillHurt1.text.Replace("@", skillHurt1.ToString());
            m_labSkillHurt2.text = m_labSkillHurt2.text.Replace("@", skillHurt2.ToString());

            if (config.BufferID != 0)
            {
                BuffConfigItem bufferConfig1 = ConfigManager.GetConfig<BuffConfigItem>(config.BufferID);

                float bufferHurt1 = Mathf.Pow(heroData.BattleData.SmallSkillLvl, 2) * bufferConfig1.Coefficient1 + bufferConfig1.Coefficient2 * heroData.BattleData.SmallSkillLvl + bufferConfig1.Coefficient3;
                bufferHurt1 = Mathf.Abs((int)bufferHurt1);

                float bufferHurt2 = Mathf.Pow((heroData.BattleData.SmallSkillLvl + 1), 2) * bufferConfig1.Coefficient1 + bufferConfig1.Coefficient2 * (heroData.BattleData.SmallSkillLvl + 1) + bufferConfig1.Coefficient3;
                bufferHurt2 = Mathf.Abs((int)bufferHurt2);

                m_labSkillHurt1.text = m_labSkillHurt1.text.Replace("#", bufferHurt1.ToString());
                m_labSkillHurt2.text = m_labSkillHurt2.text.Replace("#", bufferHurt2.ToString());
            }
            
            if (config.BufferID2 != 0)
            {
                BuffConfigItem bufferConfig2 = ConfigManager.GetConfig<BuffConfigItem>(config.BufferID2);

                float bufferHurt1 = Mathf.Pow(heroData.BattleData.SmallSkillLvl, 2) * bufferConfig2.Coefficient1 + bufferConfig2.Coefficient2 * heroData.BattleData.SmallSkillLvl + bufferConfig2.Coefficient3;
                bufferHurt1 = Mathf.Abs((int)bufferHurt1);

                float bufferHurt2 = Mathf.Pow((heroData.BattleData.SmallSkillLvl + 1), 2) * bufferConfig2.Coefficient1 + bufferConfig2.Coefficient2 * (heroData.BattleData.SmallSkillLvl + 1) + bufferConfig2.Coefficient3;
                bufferHurt2 = Mathf.Abs((int)bufferHurt2);
                m_labSkillHurt1.text = m_labSkillHurt1.text.Replace("&", bufferHurt1.ToString());
                m_labSkillHurt2.text = m_labSkillHurt2.text.Replace("&", bufferHurt2.ToString());
            }
            BindBtns(onYes, onNo);
            BtnClose.SetActive(true);
        }
        else if (skillNum == 3)//小招2
        {
            InitPanel(heroData, heroData.ModelData.LitSkillID2, heroData.BattleData.SmallSkillLv2);
            BindBtns(onYes, onNo);
            BtnClose.SetActive(true);
        }
        else if (skillNum == 4)//小招3
        {
            InitPanel(heroData, heroData.ModelData.LitSkillID3, heroData.BattleData.SmallSkillLv3);
            BindBtns(onYes, onNo);
            BtnClose.SetActive(true);
        }
        else if (skillNum == 5)//小招4
        {
            InitPanel(heroData, heroData.ModelData.LitSkillID4, heroData.BattleData.SmallSkillLv4);
            BindBtns(onYes, onNo);
            BtnClose.SetActive(true);
        }
    }

    /// <summary>
    /// Describes a skill from its config alone, with no hero. The level, next-level, gold-cost and
    /// two extra labels are blanked and the gold icon is hidden, while the Des template is still
    /// filled for skilllv and skilllv + 1. A null cfg returns at once and leaves the panel and its
    /// buttons as they were.
    /// </summary>
    public void Show(SkillConfigItem cfg, int skilllv, System.Action onYes = null, System.Action onNo = null)
    {
        if (cfg == null)
        {
            return;
        }
        m_labYes.text = "" + LocalizationManager.Instance.GATData.Get("SkillTipPanel.cs_5") + "??";
        // cfg.ID goes straight into the sprite name, with no ToString as in the hero paths.
        m_sprSkill.spriteName = cfg.ID;
        m_labSkillName.text = cfg.SkillName;
        m_labSkillLevel.text = "";
        m_labXxLevel.text = "";
        m_labUpGold.text = "";
        m_labSkillLab1.text = "";
        m_labSkillLab2.text = "";
        m_labSkillDescribe.text = cfg.Des2;

        m_labSkillHurt1.text = cfg.Des;
        m_labSkillHurt2.text = cfg.Des;

        // Here the buff placeholders are filled before "@". The order does not change the result,
        // because each Replace targets a different character and the inserted numbers contain none
        // of them.
        if (cfg.BufferID != 0)
        {
            BuffConfigItem bufferConfig1 = ConfigManager.GetConfig<BuffConfigItem>(cfg.BufferID);

            float bufferHurt1 = Mathf.Pow(skilllv, 2) * bufferConfig1.Coefficient1 + bufferConfig1.Coefficient2 * skilllv + bufferConfig1.Coefficient3;
            bufferHurt1 = Mathf.Abs((int)bufferHurt1);

            float bufferHurt2 = Mathf.Pow((skilllv + 1), 2) * bufferConfig1.Coefficient1 + bufferConfig1.Coefficient2 * (skilllv + 1) + bufferConfig1.Coefficient3;
            bufferHurt2 = Mathf.Abs((int)bufferHurt2);

            m_labSkillHurt1.text = m_labSkillHurt1.text.Replace("#", bufferHurt1.ToString());
            m_labSkillHurt2.text = m_labSkillHurt2.text.Replace("#", bufferHurt2.ToString());
        }
        if (cfg.BufferID2 != 0)
        {
            BuffConfigItem bufferConfig2 = ConfigManager.GetConfig<BuffConfigItem>(cfg.BufferID2);

            float bufferHurt1 = Mathf.Pow(skilllv, 2) * bufferConfig2.Coefficient1 + bufferConfig2.Coefficient2 * skilllv + bufferConfig2.Coefficient3;
            bufferHurt1 = Mathf.Abs((int)bufferHurt1);

            float bufferHurt2 = Mathf.Pow((skilllv + 1), 2) * bufferConfig2.Coefficient1 + bufferConfig2.Coefficient2 * (skilllv + 1) + bufferConfig2.Coefficient3;
            bufferHurt2 = Mathf.Abs((int)bufferHurt2);

            m_labSkillHurt1.text = m_labSkillHurt1.text.Replace("&", bufferHurt1.ToString());
            m_labSkillHurt2.text = m_labSkillHurt2.text.Replace("&", bufferHurt2.ToString());
        }

        // Skill values for skilllv and skilllv + 1 use the same quadratic and truncation as the
        // hero paths.
        float skillHurt1 = 0f;
        float skillHurt2 = 0f;
        skillHurt1 = Mathf.Pow(skilllv, 2) * cfg.HurtCoefficient1 + cfg.HurtCoefficient2 * skilllv + cfg.HurtCoefficient3;
        skillHurt1 = Mathf.Abs((int)skillHurt1);
        skillHurt2 = Mathf.Pow((skilllv + 1), 2) * cfg.HurtCoefficient1 + cfg.HurtCoefficient2 * (skilllv + 1) + cfg.HurtCoefficient3;
        skillHurt2 = Mathf.Abs((int)skillHurt2);
        m_labSkillHurt1.text = m_labSkillHurt1.text.Replace("@", skillHurt1.ToString());
        m_labSkillHurt2.text = m_labSkillHurt2.text.Replace("@", skillHurt2.ToString());
        m_sprGold.gameObject.SetActive(false);
        BindBtns(onYes, onNo);
        BtnClose.SetActive(true);
    }

    /// <summary>
    /// Shared body for skills 3 to 5. It fills every field for skillID at level lv with the same
    /// formulas as skill 2, and leaves button binding and BtnClose to the caller.
    /// </summary>
    private void InitPanel(GameData.RedHeroData heroData, int skillID, int lv)
    {
        // Same button-text thresholds as skill 2, read from this skill's level lv.
        if (heroData.BattleData.Level < 10)
        {
            m_labYes.text = "" + LocalizationManager.Instance.GATData.Get("SkillTipPanel.cs_6") + "??";
        }
        else if (lv < heroData.BattleData.Level - 9)
        {
            m_labYes.text = "" + LocalizationManager.Instance.GATData.Get("SkillTipPanel.cs_7") + "";
        }
        else
        {
            m_labYes.text = "" + LocalizationManager.Instance.GATData.Get("SkillTipPanel.cs_8") + "??";
        }

        // The config comes from the given skillID, and lv drives the level labels, the gold cost
        // and both value previews.
        SkillConfigItem config = ConfigManager.GetConfig<SkillConfigItem>(skillID);
        m_sprSkill.spriteName = skillID.ToString();
        m_labSkillName.text = config.SkillName;
        m_labSkillLevel.text = "ﾚﾍﾞﾙ " + lv.ToString();
        m_labXxLevel.text = "レベル" + (lv + 1).ToString();
        // For lv = 5 the cost is 0.3·125 + 100 + 80 = 217.5, shown as 217.
        m_labUpGold.text = ((int)(0.3f * Mathf.Pow(lv, 3) + 20 * lv + 80)).ToString();
        m_labSkillDescribe.text = config.Des2;
        float skillHurt1 = 0f;
        float skillHurt2 = 0f;
        skillHurt1 = Mathf.Pow(lv, 2) * config.HurtCoefficient1 + config.HurtCoefficient2 * lv + config.HurtCoefficient3;
        skillHurt1 = Mathf.Abs((int)skillHurt1);
        skillHurt2 = Mathf.Pow((lv + 1), 2) * config.HurtCoefficient1 + config.HurtCoefficient2 * (lv + 1) + config.HurtCoefficient3;
        skillHurt2 = Mathf.Abs((int)skillHurt2);
        m_labSkillHurt1.text = config.Des;
        m_labSkillHurt2.text = config.Des;
        m_labSkillHurt1.text = m_labSkillHurt1.text.Replace("@", skillHurt1.ToString());
        m_labSkillHurt2.text = m_labSkillHurt2.text.Replace("@", skillHurt2.ToString());

        if (config.BufferID != 0)
        {
            BuffConfigItem bufferConfig1 = ConfigManager.GetConfig<BuffConfigItem>(config.BufferID);

            float bufferHurt1 = Mathf.Pow(lv, 2) * bufferConfig1.Coefficient1 + bufferConfig1.Coefficient2 * lv + bufferConfig1.Coefficient3;
            bufferHurt1 = Mathf.Abs((int)bufferHurt1);

            float bufferHurt2 = Mathf.Pow((lv + 1), 2) * bufferConfig1.Coefficient1 + bufferConfig1.Coefficient2 * (lv + 1) + bufferConfig1.Coefficient3;
            bufferHurt2 = Mathf.Abs((int)bufferHurt2);

            m_labSkillHurt1.text = m_labSkillHurt1.text.Replace("#", bufferHurt1.ToString());
            m_labSkillHurt2.text = m_labSkillHurt2.text.Replace("#", bufferHurt2.ToString());
        }
        if (config.BufferID2 != 0)
        {
            BuffConfigItem bufferConfig2 = ConfigManager.GetConfig<BuffConfigItem>(config.BufferID2);

            float bufferHurt1 = Mathf.Pow(lv, 2) * bufferConfig2.Coefficient1 + bufferConfig2.Coefficient2 * lv + bufferConfig2.Coefficient3;
            bufferHurt1 = Mathf.Abs((int)bufferHurt1);

            float bufferHurt2 = Mathf.Pow((lv + 1), 2) * bufferConfig2.Coefficient1 + bufferConfig2.Coefficient2 * (lv + 1) + bufferConfig2.Coefficient3;
            bufferHurt2 = Mathf.Abs((int)bufferHurt2);
            m_labSkillHurt1.text = m_labSkillHurt1.text.Replace("&", bufferHurt1.ToString());
            m_labSkillHurt2.text = m_labSkillHurt2.text.Replace("&", bufferHurt2.ToString());
        }
    }
}
