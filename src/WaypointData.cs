using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A point of the walking paths in town. Walkers go on to one of Links; at a point with IsStay
/// they stand for StayTime seconds first.
/// </summary>
public class WaypointData : MonoBehaviour
{
    public bool IsStay;
    public float StayTime = 3f;
    public List<WaypointData> Links = new List<WaypointData>();
}
