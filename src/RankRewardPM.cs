/*
 * Shows one RankConfig reward row: its name, level and money.
 */
using UnityEngine;

public class RankRewardPM : MonoBehaviour {
    public UILabel Lab_name;
    public UILabel Lab_zg;
    public UILabel Lab_reward;
    public void Show(RankConfigItem rcf)
    {
        Lab_name.text = rcf.Name;
        Lab_zg.text = rcf.level.ToString();
        Lab_reward.text = rcf.money.ToString();
    }
}
