using UnityEngine;

/// <summary>
/// An effect placed on a town building's picture (the glow over it). ShowEffPos shows it at its
/// spot on the building, EffPos, once the building's picture has changed.
/// </summary>
public class Effect : MonoBehaviour
{
    public Vector3 EffPos;

    public void ShowEffPos()
    {
        transform.localPosition = EffPos;
        gameObject.SetActive(true);
    }
}
