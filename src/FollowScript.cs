/*
 * Moves onto Target's position every frame; does nothing while Target is unset.
 */
using UnityEngine;

public class FollowScript : MonoBehaviour
{
    public Transform Target;

    internal void Update()
    {
        if (Target == null) return;
        this.transform.position = Target.position;
    }
}
