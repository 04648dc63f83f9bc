using UnityEngine;

/// <summary>
/// The placement grid on the player's half of the field: Columns cells of CellSize along x from
/// Origin, one row per battle row (z from BattleNode.GetRowPos). It follows Target (the object
/// being dragged; when none is set, the battle panel's drag object) and tells which cell lies
/// under it.
/// </summary>
public class BattleGrid : MonoBehaviour
{
    public float Origin = -24f;
    public float CellSize = 2f;
    public int Columns = 8;
    public Transform Target;

    public int GridX { get; private set; }
    public int GridY { get; private set; }
    public Vector3 GridPos { get; private set; }
    public bool InGrid { get; private set; }

    /// <summary>
    /// Whether the cell under the target may take the unit (drawn green or red).
    /// </summary>
    public bool Enable { get; private set; }
    public float AtkX { get; private set; }
    public int AtkY { get; private set; }
    public bool Shown { get; private set; }

    public int GetGridPosX(float x)
    {
        return Mathf.Clamp(Mathf.FloorToInt((x - Origin) / CellSize), 0, Columns - 1);
    }

    public int GetGridPosZ(float z)
    {
        return Mathf.Clamp(BattleNode.GetRow(z), 0, 2);
    }

    public Vector3 GetWorldPos(int x, int z)
    {
        return new Vector3(Origin + (x + 0.5f) * CellSize, 0, BattleNode.GetRowPos(z));
    }

    public void Show()
    {
        Shown = true;
        Refresh();
    }

    public void Reshow()
    {
        Show();
    }

    public void SetEnable(bool enable)
    {
        Enable = enable;
    }

    public void SetAtkArea(float x, int y)
    {
        AtkX = x;
        AtkY = y;
    }

    internal void Update()
    {
        Refresh();
    }

    private void Refresh()
    {
        Transform target = Target;
        if (target == null)
        {
            var panel = FindObjectOfType<BattleUIPanelCommon>();
            target = panel != null && panel.Draging && panel.DragGo != null ? panel.DragGo.transform : null;
        }
        if (target == null)
        {
            InGrid = false;
            return;
        }
        Vector3 pos = target.position;
        int row = BattleNode.GetRow(pos.z);
        InGrid = row >= 0 && row <= 2 && pos.x >= Origin && pos.x < Origin + Columns * CellSize;
        GridX = GetGridPosX(pos.x);
        GridY = GetGridPosZ(pos.z);
        GridPos = GetWorldPos(GridX, GridY);
    }
}
