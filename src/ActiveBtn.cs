/*
 * Drives one tab button on the activity panel. Init stores the activity type, renames the
 * GameObject to the activity prefab name, sets the red point and picks the tab image from the
 * type; Select swaps between the normal and selected frames.
 */
#region using

using GameData;
using LitJson;
using UnityEngine;

#endregion

public class ActiveBtn : MonoBehaviour
{
    public UISprite Image;
    public UISprite Frame;
    public UISprite SelectFrame;
    public UISprite RedPoint;

    public string Type { get; private set; }

    public void Init(string type, string activePrefab , bool redpoint)
    {
        Type = type;
        name = activePrefab;
        RedPoint.enabled = redpoint;
        // A type not listed here keeps whatever sprite Image already has.
        switch (type)
        {
            case "type15":
                Image.spriteName = "10";
                break;
            case "type18":
                Image.spriteName = "8";
                break;
            case "type21":
                Image.spriteName = "9";
                break;
            case "type19":
                Image.spriteName = "6";
                break;
            case "type17":
                Image.spriteName = "7";
                break;
            case "type20":
                Image.spriteName = "5";
                break;
            case "type24":
                Image.spriteName = "sbjl";
                break;
        }
        // Resizes the image to the size of the newly chosen sprite.
        Image.MakePixelPerfect();
        // Every newly initialised button starts unselected.
        Select(false);
    }

    public void CheckRedpoint(bool Bool)
    {
        RedPoint.enabled = Bool;
    }
    
    public void Select(bool tf)
    {
        Frame.gameObject.SetActive(!tf);
        SelectFrame.gameObject.SetActive(tf);
    }
}
