/*
 * Fills one server-list entry by setting the name label and its colour and the state sprite, and
 * keeps the ServerInfoItem for later use.
 */
using UnityEngine;
using LinKingLib;

public class ServerControl : MonoBehaviour
{
    public UILabel LbID;
    public UILabel LbName;
    public UISprite SpState;

    public ServerInfoItem Data;

    public void SetInfo(string id, string state, ServerInfoItem data, Color color)
    {
        LbName.text = data.name;
        // A null state hides the sprite, sp26 and sp25 are replaced by sp28 and sp29, and any
        // other name is used as given.
        if (state == null)
        {
            SpState.enabled = false;
        }
        else if(state == "sp26")
        {
            SpState.spriteName = "sp28";
        }
        else if (state == "sp25")
        {
            SpState.spriteName = "sp29";
        }
        else
        {
            SpState.spriteName = state;
        }
        // Resizes the sprite to the native size of the image just chosen.
        SpState.MakePixelPerfect();
        LbName.color = color;
        Data = data;
    }
}
