using UnityEngine;

/// <summary>
/// Base of a row in the friend screen that stands for one player; Uid names that player.
/// </summary>
public class FriendUIControl : MonoBehaviour
{
    public string Uid;
}
