/*
 * Opens the activity center through GameUIManager as soon as this component starts.
 */
using UnityEngine;

public class ActivityField : MonoBehaviour
{
    public void Start()
    {
        ShowUI();
    }

    private void ShowUI()
    {
        var manager = AppRoot.GetInstance<GameUIManager>();
        manager.ShowActiveCenter();
    }
}
