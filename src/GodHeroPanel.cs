using GameData;
using UnityEngine;

/// <summary>
/// A hero and the god general he becomes: both portraits, his name and the god's. The detail
/// button shows the god's stats, the change button picks another god hero, close goes back to
/// the hero screen.
/// </summary>
public class GodHeroPanel : PopUIPanel
{
    public UISprite Spr_hero;
    public UISprite Spr_god;
    public UILabel Lab_name;
    public UILabel Lab_godName;
    public UILabel Lab_lv;

    private RedHeroData m_data;

    public void ShowUI(RedHeroData data)
    {
        m_data = data;
        if (data == null)
        {
            return;
        }
        Lab_name.text = data.ModelData.Name;
        Lab_lv.text = data.BattleData.Level.ToString();
        Spr_hero.spriteName = data.Icon;
        Spr_god.spriteName = data.Icon + "_";
        var god = data.God_general_id > 0 ? ConfigManager.GetConfig<ModelConfigItem>(data.God_general_id) : null;
        Lab_godName.text = god != null ? god.Name : string.Empty;
    }

    public void OnDetailClick()
    {
        if (m_data != null && m_data.God_general_id > 0)
        {
            Gui.ShowHeroUpgrandDesTip2(m_data);
        }
    }

    public void OnChangeClick()
    {
        // the list opens this screen again on the hero chosen
        Close();
        Gui.ShowHeroListGod();
    }

    public void OnCloseClick()
    {
        Close();
        if (m_data != null)
        {
            Gui.ShowHeroViewUi(m_data);
        }
    }
}
