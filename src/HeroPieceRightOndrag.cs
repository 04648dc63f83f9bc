/*
 * Turns horizontal drags into single steps on a HeroPiecePanel, with a 0.3 second lockout between
 * steps, and ignores drags while IsWushuangji is set.
 */
using UnityEngine;

public class HeroPieceRightOndrag : MonoBehaviour
{

    public HeroPiecePanel Hpp;

    bool Is_hd;

    public bool IsWushuangji;

    private void OnDrag(Vector2 delta)
    {
        if (IsWushuangji)
        {
            return;
        }
        if (Is_hd)
        {
            return;
        }
        float var_delta_x = delta.x;
        // A delta above 5 calls CheckRightPos(-1), and a delta below -5 calls CheckRightPos(1).
        // Is_hd then blocks further steps until falseHd runs. A delta within ±5 does nothing.
        if (var_delta_x > 5)
        {
            Is_hd = true;
            Hpp.CheckRightPos(-1);
            Invoke("falseHd", 0.3f);
        }
        if (var_delta_x < -5)
        {
            Is_hd = true;
            Hpp.CheckRightPos(1);
            Invoke("falseHd", 0.3f);
        }
    }

    void falseHd()
    {
        Is_hd = false;
    }

}
