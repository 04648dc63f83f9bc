using UnityEngine;

/// <summary>
/// Holds an effect part back: its children are hidden for delayTime seconds after the object is
/// enabled. Effect lengths add this delay (SGZAnimations).
/// </summary>
public class Delay : MonoBehaviour
{
    public float delayTime;

    internal void OnEnable()
    {
        if (delayTime <= 0f)
        {
            return;
        }
        SetChildren(false);
        Invoke("Show", delayTime);
    }

    private void Show()
    {
        SetChildren(true);
    }

    private void SetChildren(bool active)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(active);
        }
    }
}
