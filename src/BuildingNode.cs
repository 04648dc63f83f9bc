using UnityEngine;

/// <summary>
/// A building in town that the player can select. One building at most is selected; it shows its
/// "select" child while selected. SetSelect(null) clears the selection.
/// </summary>
public class BuildingNode : MonoBehaviour
{
    private static BuildingNode s_selected;

    public GameObject SelectMark;

    public static void SetSelect(BuildingNode node)
    {
        if (s_selected != null && s_selected != node)
        {
            s_selected.ShowMark(false);
        }
        s_selected = node;
        if (node != null)
        {
            node.ShowMark(true);
        }
    }

    private void ShowMark(bool show)
    {
        if (SelectMark == null)
        {
            Transform mark = transform.Find("select");
            SelectMark = mark != null ? mark.gameObject : null;
        }
        if (SelectMark != null)
        {
            SelectMark.SetActive(show);
        }
    }

    internal void OnDestroy()
    {
        if (s_selected == this)
        {
            s_selected = null;
        }
    }
}
