using UnityEngine;

/// <summary>
/// The privilege page of the VIP screen: one VIP level at a time, with its title, description
/// and gift. The left and right arrows of VipPanel2 page through the levels.
/// </summary>
public class VipChildControll : MonoBehaviour
{
    public VipLv Title;
    public UILabel Lab_des;
    public VipReward Reward;
    public GameObject Btn_left;
    public GameObject Btn_right;

    /// <summary>
    /// The level shown now; level 1 is the lowest page.
    /// </summary>
    public int NowVipLv { get; private set; }

    /// <summary>
    /// Shows level lv; below 1 shows level 1, and a level without a config row is not shown.
    /// </summary>
    public void Show(int lv)
    {
        if (lv < 1)
        {
            lv = 1;
        }
        var cfg = ConfigManager.GetConfig<VipDataConfigItem>(lv);
        if (cfg == null)
        {
            return;
        }
        NowVipLv = lv;
        if (Title != null)
        {
            Title.Show(lv.ToString());
        }
        if (Lab_des != null)
        {
            Lab_des.text = (cfg.VipDes ?? string.Empty).Replace("\\n", "\n");
        }
        if (Reward != null)
        {
            Reward.Show(cfg);
        }
        if (Btn_left != null)
        {
            Btn_left.SetActive(lv > 1);
        }
        if (Btn_right != null)
        {
            Btn_right.SetActive(ConfigManager.GetConfig<VipDataConfigItem>(lv + 1) != null);
        }
    }
}
