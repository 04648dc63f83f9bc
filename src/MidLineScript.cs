using UnityEngine;

/// <summary>
/// The dividing line of one row (Row 0..2) on the battle field: the player may place units only
/// left of it. Its BoxCollider's width is the line's thickness.
/// </summary>
public class MidLineScript : MonoBehaviour
{
    public int Row;
}
