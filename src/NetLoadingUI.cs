using UnityEngine;

/// <summary>
/// The waiting sign shown while a request is out. It appears only when the request takes longer
/// than the delay, so quick replies show nothing.
/// </summary>
public class NetLoadingUI : MonoBehaviour
{
    public GameObject Content;

    public void Show(float delay)
    {
        if (Content != null)
        {
            Content.SetActive(false);
        }
        CancelInvoke("ShowContent");
        Invoke("ShowContent", delay);
    }

    private void ShowContent()
    {
        if (Content != null)
        {
            Content.SetActive(true);
        }
    }
}
