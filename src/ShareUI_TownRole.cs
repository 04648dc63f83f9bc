using UnityEngine;

/// <summary>
/// Marks the town screen that shows the player's own character. Init makes sure the character
/// holder exists and hands it to the town controller, which builds the model into it.
/// </summary>
public class ShareUI_TownRole : MonoBehaviour
{
    public TownRoleAvatar Avatar;

    public void Init()
    {
        if (Avatar == null)
        {
            var go = new GameObject("TownRole");
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.AddComponent<AvatarContainer>();
            Avatar = go.AddComponent<TownRoleAvatar>();
        }
        var town = FindObjectOfType<TownControl>();
        if (town != null)
        {
            town.Avatar = Avatar;
        }
    }
}
