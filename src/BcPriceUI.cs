/*
 * Fills one reward slot with a name, an icon sprite, a frame sprite named "frame" plus the quality
 * string, and a count label that is always made visible.
 */
using UnityEngine;

public class BcPriceUI : MonoBehaviour
{
    public UISprite Img;
    public UISprite FrameImg;
    public UILabel Count;
    public UILabel Name;
	
    public void SetData(string wname, string name, string fname,string count)
    {
        Name.text=wname;
        Img.spriteName = name;
        FrameImg.spriteName = "frame" + fname;
        Count.gameObject.SetActive(true);
        Count.text = count;
        

    }
}
