/// <summary>
/// The grid of the friend list; index is the selected row, counted from 1 (0: none selected).
/// </summary>
public class FriendUIGrid : UIGrid
{
    public int index;
}
