/*
 * Notice popup that fills a title and body, fits a click collider over the body text, and pulls a
 * url tag out of a clicked label.
 */
using System;
using UnityEngine;

public class NotPanel : PopUIPanel
{
    public UILabel Title;

    public UILabel Des;

    public BoxCollider Box;

    public void Show(NoticeData date)
    {
        Title.text = date.Title;

        Des.text = date.Content;

        // Sizing the collider to the text and centering it half a width right and half a height
        // down covers a label drawn from its top-left corner.
        Box.size = Des.relativeSize;

        Box.center = new Vector3(Des.relativeSize.x / 2,-Des.relativeSize.y / 2, 0);
    }

    public void OnBrtClickClose()
    {
        Close();
    }

    public void OnLabClick(GameObject sender)
    {
        UILabel label = sender.GetComponent<UILabel>();

        string Url = string.Empty;
        if (label != null)
        {
            string str = label.text;
            int BeginIndex = str.IndexOf("[url=", StringComparison.Ordinal);
            if (BeginIndex < 0)
            {
                return;
            }
            // Skips the five characters of the marker; the url is everything up to the next
            // closing bracket, and it is only logged.
            str = str.Substring(BeginIndex + 5);

            int EndIndex = str.IndexOf(']');
            Url = str.Substring(0, EndIndex);

            Debug.Log(Url);
        }
    }

}
