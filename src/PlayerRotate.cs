using UnityEngine;

/// <summary>
/// Turns the shown character around its up axis while the player drags over the screen.
/// </summary>
public class PlayerRotate : MonoBehaviour
{
    public Transform Target;
    public float Speed = 0.5f;

    private void OnDrag(Vector2 delta)
    {
        if (Target != null)
        {
            Target.Rotate(new Vector3(0f, -delta.x * Speed, 0f));
        }
    }
}
