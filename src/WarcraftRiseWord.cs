using UnityEngine;

/// <summary>
/// A short floating text over a war-gear item: it rises by Rise and is destroyed after Time.
/// </summary>
public class WarcraftRiseWord : MonoBehaviour
{
    public UILabel Label;
    public float Rise = 40f;
    public float Time = 1f;

    public void ShowWord(string word)
    {
        if (Label == null)
        {
            Label = GetComponentInChildren<UILabel>();
        }
        if (Label != null)
        {
            Label.text = word;
        }
        TweenPosition.Begin(gameObject, Time, transform.localPosition + new Vector3(0f, Rise, 0f));
        Destroy(gameObject, Time);
    }
}
