/*
 * Shows one category button in the left list. ShowInfo stores the config item, writes its Name to
 * both labels, names the GameObject after its ID and starts the button unselected.
 */
using UnityEngine;

public class SecretaryTypeControl : MonoBehaviour
{
    public SecretaryConfigItem data;
    public UILabel buttnortext;
    public UILabel buttonseltext;
    public UIButtonMessage norbtn;
    public GameObject selbtn;
    public UISprite showSprite;

    public void ShowInfo(SecretaryConfigItem data)
    {
        this.data = data;
        buttnortext.text = data.Name;
        buttonseltext.text = data.Name;
        name = data.ID;
        SetSelect(false);
    }
    /// <summary>
    /// Only one of the two labels shows the name at a time, and the other gets a single space. The
    /// sprite switches between the two BecomeStronger sprite names.
    /// </summary>
    public void SetSelect(bool isslect)
    {

        if (isslect)
        {
            showSprite.spriteName = "BecomeStronger03";
            buttnortext.text = " ";
            buttonseltext.text = data.Name;
           
        }
        else
        {
            showSprite.spriteName = "BecomeStronger02";
            buttnortext.text = data.Name;
            buttonseltext.text = " ";
        }
    }
}
