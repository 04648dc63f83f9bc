/*
 * Shows one hero-piece icon and drives an effect object from Can_zhaohuan. Setting Data looks up
 * the model config, sets the icon sprite to the config ID and then runs CheckTexiao. Update shows
 * M_texiao only while the world x position lies between -310 and 310 and Can_zhaohuan is true.
 */
using UnityEngine;
using GameData;

public class HeroPieceRight : MonoBehaviour {

    public UISprite Spr_select;

    public UISprite Spr_icon;

    public UISprite Spr_kuang;

    private string m_data;

    public bool Can_zhaohuan;

    public GameObject M_texiao;

    public string Data
    {
        get { return m_data; }
        set
        {
            m_data = value;
            ShowData(m_data);
        }
    }

    private void ShowData(string data)
    {
        ModelConfigItem item = ConfigManager.GetConfig<ModelConfigItem>(data);
        Spr_icon.spriteName = item.ID;
        CheckTexiao(data, item);
    }

    /// <summary>
    /// data must parse as an integer. An owned hero is shown in colour and gets Can_zhaohuan false,
    /// however many pieces it has. For an unowned hero the icon is greyed, and the flag is set once
    /// the piece count reaches NeedCount: 10 of 10 sets it, while 9 of 10 does not.
    /// </summary>
    public void CheckTexiao(string data, ModelConfigItem cfg)
    {
        var hero = PlayerData.GetRedHero(int.Parse(data));
        if (hero == null)
        {
            Spr_icon.Greyed = true;
            var heroNum = PlayerData.GetOneHeroPiece(int.Parse(data));
            var max = cfg.NeedCount;
            if (heroNum >= max)
            {
                Can_zhaohuan = true;
            }
            else
            {
                Can_zhaohuan = false;
            }
        }
        else
        {
            Spr_icon.Greyed = false;
            Can_zhaohuan = false;
        }
    }

    private void Update()
    {
        if (transform.position.x < -310f || transform.position.x>310f)
        {
            M_texiao.SetActive(false);
        }
        else
        {
            M_texiao.SetActive(Can_zhaohuan);
        }
    }
}
