using UnityEngine;

/// <summary>
/// The "where to get it" part of an item tip. An item's AccessConfigItem either describes the
/// way in words (DesType 1) or names up to three stages that drop it (DesType 2), each shown by
/// an AccessNode.
/// </summary>
public class Access : MonoBehaviour
{
    public UILabel Lab_des;
    public GameObject DesTable;
    public GameObject NodeTable;
    public AccessNode[] Nodes;

    public void SetLujingShow(string propId)
    {
        var cfg = ConfigManager.GetConfig<AccessConfigItem>(propId);
        if (cfg == null || cfg.DesType != 2)
        {
            SetActive(DesTable, true);
            SetActive(NodeTable, false);
            if (Lab_des != null)
            {
                Lab_des.text = cfg != null ? cfg.Des : string.Empty;
            }
            return;
        }
        SetActive(DesTable, false);
        SetActive(NodeTable, true);
        var ids = new[] { cfg.Guanka_id1, cfg.Guanka_id2, cfg.Guanka_id3 };
        var names = new[] { cfg.Zhangjie1, cfg.Zhangjie2, cfg.Zhangjie3 };
        for (int i = 0; i < Nodes.Length; i++)
        {
            if (i < ids.Length && ids[i] != 0)
            {
                Nodes[i].gameObject.SetActive(true);
                Nodes[i].Show(ids[i], names[i], true);
            }
            else
            {
                Nodes[i].gameObject.SetActive(false);
            }
        }
    }

    private static void SetActive(GameObject go, bool active)
    {
        if (go != null)
        {
            go.SetActive(active);
        }
    }
}
