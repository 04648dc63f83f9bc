using UnityEngine;

/// <summary>
/// The frame shown on the field where a dragged unit would be placed.
/// </summary>
public class BattleOperationPos : MonoBehaviour
{
    public void SetPos(Vector3 pos)
    {
        transform.position = pos;
    }
}
