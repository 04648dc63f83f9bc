/*
 * Shows one task entry of an activity with its progress text, one of three M_State markers and a
 * single reward icon. Type 1 entries count progress stored under the key "-1" of mission_done.
 * Type 2 entries count progress stored under their target id and name the target map from
 * MapHardConfigItem. The reward shown is the first one present among gold, wine, gold2 and the
 * first listed item, and OnClickEquip opens a prop tip for an item icon.
 */
using UnityEngine;
public class OperatorControll2 : MonoBehaviour
{
    public UIForwardEvents M_ufe;
    public UISprite Spr_icon;
    public UISprite Spr_frame;
    public UILabel Lab_count;
    public UILabel[] Labs;
    public GameObject[] M_State;
    public BussinessInfoConfig M_bs_config;
    public string Tar_id;
    public void Show(BussinessInfoConfig bs_config,BussinessReward bs_reward,BussinessInfoRes bs_infos)
    {
        M_bs_config = bs_config;
        // Type 1 first checks whether mission_info holds this object's name, which gives
        // M_State[1] and a full count. Otherwise a mission_done["-1"] at or above done_value gives
        // M_State[0], and a lower or missing value gives M_State[2] with progress shown as
        // value/done_value, using 0 when absent. A null mission_info skips the first check.
        if (bs_config.type == 1)
        {
            Labs[0].text = "毎日の体力消耗";
            if (bs_infos.mission_info != null)
            {
                if (bs_infos.mission_info.ContainsKey(this.name))
                {
                    M_State[1].SetActive(true);
                    Labs[1].text = bs_config.done_value + "/" + bs_config.done_value + "(" + LocalizationManager.Instance.GATData.Get("OperatorControll2.cs_1") + ")";
                }
                else if (bs_infos.mission_done != null)
                {
                    if (bs_infos.mission_done.ContainsKey("-1"))
                    {
                        // The stored progress is text and must parse as an integer.
                        if (int.Parse(bs_infos.mission_done["-1"]) >= bs_config.done_value)
                        {
                            M_State[0].SetActive(true);
                            Labs[1].text = bs_config.done_value + "/" + bs_config.done_value + "(" + LocalizationManager.Instance.GATData.Get("OperatorControll2.cs_2") + ")";
                        }
                        else
                        {
                            M_State[2].SetActive(true);
                            // Below the target the stored text is shown as is, so a stored 3 with
                            // done_value 10 reads 3/10.
                            Labs[1].text = bs_infos.mission_done["-1"] + "/" + bs_config.done_value;
                        }
                    }
                    else
                    {
                        M_State[2].SetActive(true);
                        Labs[1].text = "0/" + bs_config.done_value;
                    }
                }
                else
                {
                    M_State[2].SetActive(true);
                    Labs[1].text = "0/" + bs_config.done_value;
                }
            }
            else if (bs_infos.mission_done != null)
            {
                if (bs_infos.mission_done.ContainsKey("-1"))
                {
                    if (int.Parse(bs_infos.mission_done["-1"]) >= bs_config.done_value)
                    {
                        M_State[0].SetActive(true);
                        Labs[1].text = bs_config.done_value + "/" + bs_config.done_value + "(" + LocalizationManager.Instance.GATData.Get("OperatorControll2.cs_3") + ")";
                    }
                    else
                    {
                        M_State[2].SetActive(true);
                        Labs[1].text = bs_infos.mission_done["-1"] + "/" + bs_config.done_value;
                    }
                }
                else
                {
                    M_State[2].SetActive(true);
                    Labs[1].text = "0/" + bs_config.done_value;
                }
            }
            else
            {
                M_State[2].SetActive(true);
                Labs[1].text =  "0/" + bs_config.done_value;
            }
        }
        else if (bs_config.type == 2)
        {
            // The target id's text is split by position: the two characters after the first give
            // the area, with one leading zero dropped, and the last character gives the circle. An
            // id written 1052 thus gives 5-2, and the text needs at least three characters.
            Tar_id = bs_config.target_id.ToString();
            int t_id = bs_config.target_id;
            MapHardConfigItem mc = ConfigManager.GetConfig<MapHardConfigItem>(t_id);
            string area = Tar_id.Substring(1,2);
            string circle = Tar_id.Substring(Tar_id.Length-1,1);
            if (area.Substring(0, 1) == "0")
            {
                area = area.Substring(1, 1);
            }
            string areaandcircle = area + "-" + circle;
            // target_id must name an existing MapHardConfigItem, since its Name is read directly.
            Labs[0].text = string.Empty + LocalizationManager.Instance.GATData.Get("OperatorControll2.cs_4") + string.Empty + areaandcircle + mc.Name;
            if(bs_infos.mission_info !=null)
            {
                // Type 2 looks up mission_info by bussiness_id and mission_done by target_id,
                // unlike type 1.
                if (bs_infos.mission_info.ContainsKey(bs_config.bussiness_id.ToString()))
                {
                    Labs[1].text = string.Empty + LocalizationManager.Instance.GATData.Get("OperatorControll2.cs_5") + string.Empty;
                    M_State[1].SetActive(true);
                }
                else if(bs_infos.mission_done !=null)
                {
                    if (bs_infos.mission_done.ContainsKey(bs_config.target_id.ToString()))
                    {
                        int count = int.Parse(bs_infos.mission_done[bs_config.target_id.ToString()]);
                        // Progress at or above done_value is shown capped, so 7 with done_value 5
                        // reads 5/5.
                        if (count >= bs_config.done_value)
                        {
                            M_State[0].SetActive(true);
                            Labs[1].text = bs_config.done_value + "/" + bs_config.done_value;
                        }
                        else
                        {
                            M_State[2].SetActive(true);
                            Labs[1].text = count + "/" + bs_config.done_value;
                        }
                    }else
                    {
                        M_State[2].SetActive(true);
                        Labs[1].text =  "0/" + bs_config.done_value;
                    }
                }
                else
                {
                    M_State[2].SetActive(true);
                    Labs[1].text =  "0/" + bs_config.done_value;
                }
            }else if(bs_infos.mission_done!=null)
            {
                if (bs_infos.mission_done.ContainsKey(bs_config.target_id.ToString()))
                {
                    int count = int.Parse(bs_infos.mission_done[bs_config.target_id.ToString()]);
                    if (count >= bs_config.done_value)
                    {
                        M_State[0].SetActive(true);
                        Labs[1].text = bs_config.done_value + "/" + bs_config.done_value;
                    }
                    else
                    {
                        M_State[2].SetActive(true);
                        Labs[1].text = count + "/" + bs_config.done_value;
                    }
                }
                else
                {
                    M_State[2].SetActive(true);
                    Labs[1].text = "0/" + bs_config.done_value;
                }
            }
            else
            {
                M_State[2].SetActive(true);
                Labs[1].text = "0/" + bs_config.done_value;
            }
            
        }
        // Only one reward is displayed: the first positive value among gold, wine and gold2, else
        // the first entry of item_ids. Currency amounts go into Labs[2] between two localized
        // texts, and Lab_count is cleared.
        if (bs_reward.gold > 0)
        {
            Labs[2].text = string.Empty + LocalizationManager.Instance.GATData.Get("OperatorControll2.cs_6") + string.Empty + bs_reward.gold + string.Empty + LocalizationManager.Instance.GATData.Get("OperatorControll2.cs_7") + string.Empty;
            Spr_icon.spriteName = "5500003";
            Spr_frame.spriteName = "frame1";
            Lab_count.text = string.Empty;
        }

        else if (bs_reward.wine > 0)
        {
            Labs[2].text = string.Empty + LocalizationManager.Instance.GATData.Get("OperatorControll2.cs_8") + string.Empty + bs_reward.wine + string.Empty + LocalizationManager.Instance.GATData.Get("OperatorControll2.cs_9") + string.Empty;
            Spr_icon.spriteName = "5500002";
            Spr_frame.spriteName = "frame1";
            Lab_count.text = string.Empty;
        }

        else if (bs_reward.gold2 > 0)
        {
            Labs[2].text =string.Empty + LocalizationManager.Instance.GATData.Get("OperatorControll2.cs_10") + string.Empty+ bs_reward.gold2 + string.Empty+ LocalizationManager.Instance.GATData.Get("OperatorControll2.cs_11") + string.Empty ;
            Spr_icon.spriteName = "5500001";
            Spr_frame.spriteName = "frame1";
            Lab_count.text = string.Empty;
        }

        else if (bs_reward.item_ids != null)
        {
            // Items show counts[0] as the count, so item_ids and counts each need at least one
            // entry. An id with no PropConfigItem is used directly as the sprite name with frame1
            // and leaves Labs[2] unchanged.
            Lab_count.text = bs_reward.counts[0];
            PropConfigItem pc = ConfigManager.GetConfig<PropConfigItem>(bs_reward.item_ids[0]);
            if (pc != null)
            {
                Spr_icon.spriteName = pc.Icon;
                Spr_frame.spriteName = "frame" + pc.Grade;
                Labs[2].text = string.Empty + LocalizationManager.Instance.GATData.Get("OperatorControll2.cs_12") + string.Empty + pc.Name + "*" + bs_reward.counts[0];
            }
            else
            {
                Spr_icon.spriteName = bs_reward.item_ids[0];
                Spr_frame.spriteName = "frame1";
            }
        }

    }
    /// <summary>
    /// Reads the clicked slot's spicon sprite name and lbcount label, and the three currency sprite
    /// ids open nothing. Any other name is looked up directly as a PropConfigItem id, and a tip
    /// with the parsed count appears only when that lookup succeeds.
    /// </summary>
    public void OnClickEquip(GameObject sender)
    {
        string name = ObjectHelp.GetChildComponent<UISprite>(sender.transform, "spicon").spriteName;
        if (name == "5500003"||name == "5500002"||name == "5500001")
        {
            return;
        }
        PropConfigItem pcItem = ConfigManager.GetConfig<PropConfigItem>(name);
        int count = int.Parse(ObjectHelp.GetChildComponent<UILabel>(sender.transform, "lbcount").text);
        if (pcItem != null)
        {
            GameData.ModelPropData mpd = new GameData.ModelPropData(name, count, pcItem.Grade);
            GameUIManager gumng = AppRoot.GetInstance<GameUIManager>();
            gumng.ShowPropTip(mpd, null, null, false, string.Empty);

        }
    }


}
