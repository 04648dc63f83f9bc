using UnityEngine;

/// <summary>
/// "You got a hero": his picture, name and stars. zhuanhuan says he was owned already and came
/// as pieces instead. back is a screen hidden meanwhile, shown again on close; sender hears
/// ActiveAvatar then (the bar shows its general again).
/// </summary>
public class BarWinUIPanel : PopUIPanel
{
    public UITexture Tex_hero;
    public UILabel Lab_name;
    public UILabel Lab_tip;
    public GameObject[] Stars;

    private GameObject m_back;
    private GameObject m_sender;

    public void SetImg(string genID, GameObject back, int heroId, GameObject sender, bool zhuanhuan)
    {
        m_back = back;
        m_sender = sender;
        if (Tex_hero != null)
        {
            Tex_hero.mainTexture = Resources.Load("HeroImage/" + genID) as Texture;
        }
        var cfg = ConfigManager.GetConfig<ModelConfigItem>(heroId);
        Lab_name.text = cfg != null ? cfg.Name : string.Empty;
        int stars = cfg != null ? cfg.Star : 0;
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(i < stars);
        }
        Lab_tip.enabled = zhuanhuan;
        if (zhuanhuan)
        {
            Lab_tip.text = LocalizationManager.Instance.GATData.Get("BarWinUIPanel.cs_0");
        }
    }

    public void OnOkClick()
    {
        Close();
    }

    protected override void OnClose()
    {
        if (m_back != null)
        {
            m_back.SetActive(true);
        }
        if (m_sender != null)
        {
            m_sender.SendMessage("ActiveAvatar", SendMessageOptions.DontRequireReceiver);
        }
        base.OnClose();
    }
}
