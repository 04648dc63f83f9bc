using UnityEngine;

/// <summary>
/// The guide character that slides in on the town screen and says one hint.
/// </summary>
public class GuideYindao : MonoBehaviour
{
    public UILabel Lab_des;

    public void Show(string words)
    {
        gameObject.SetActive(true);
        if (Lab_des != null)
        {
            Lab_des.text = words;
        }
    }
}
