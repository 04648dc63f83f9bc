/*
 * Sets an entry's icon and frame sprites and text, resizing the frame to its new sprite's native
 * size.
 */
using UnityEngine;

public class EmailPrefab : MonoBehaviour {
  public UILabel Lab_des;

  public UISprite Spr_frame;

  public UISprite Spr_icon;

  public void Show(string icon, string frame, string des) {
    Spr_icon.spriteName = icon;
    Spr_frame.spriteName = frame;
    Spr_frame.MakePixelPerfect();
    Lab_des.text = des;
  }
}
