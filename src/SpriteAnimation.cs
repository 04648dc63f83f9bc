using UnityEngine;

/// <summary>
/// Marks an effect part animated by sprite frames; its delay counts in its own length, not in
/// the loose delays (SGZAnimations).
/// </summary>
public class SpriteAnimation : MonoBehaviour
{
}
