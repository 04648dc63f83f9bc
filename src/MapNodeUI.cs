using UnityEngine;

/// <summary>
/// One stage on the campaign map. attCount is how many times the stage was fought today; a
/// click opens the stage's pass panel on it.
/// </summary>
public class MapNodeUI : MonoBehaviour
{
    public int attCount;
    public MapHardConfigItem Data;
    public MapPassUI PassUI;

    public void OnClick()
    {
        if (PassUI == null || Data == null)
        {
            return;
        }
        PassUI.gameObject.SetActive(true);
        PassUI.SetMapPassData(Data, this);
    }
}
