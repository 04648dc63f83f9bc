using UnityEngine;

/// <summary>
/// Marks the parts of the battle level that only special stages use; normal battles hide it.
/// </summary>
public class SpecialBattleDel : MonoBehaviour
{
}
