using UnityEngine;

/// <summary>
/// A floating text: PlayMsg puts it under the UI root at 'from', moves it to 'to' over the time
/// and then destroys it.
/// </summary>
public class RiseWord : MonoBehaviour
{
    public UILabel Label;

    public float DefaultTime = 1f;

    public void PlayMsg(string msg, Color32 color, Vector3 from, Vector3 to)
    {
        PlayMsg(msg, color, from, to, DefaultTime);
    }

    public void PlayMsg(string msg, Color32 color, Vector3 from, Vector3 to, float time)
    {
        if (Label == null)
        {
            Label = GetComponentInChildren<UILabel>();
        }
        if (Label != null)
        {
            Label.text = msg;
            Label.color = color;
        }
        transform.parent = Root.transform;
        transform.localScale = Vector3.one;
        transform.localPosition = from;
        TweenPosition.Begin(gameObject, time, to);
        Destroy(gameObject, time);
    }
}
