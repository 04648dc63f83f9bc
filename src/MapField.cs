using UnityEngine;

/// <summary>
/// The campaign map's scene object that MapUI is wired to.
/// </summary>
public class MapField : MonoBehaviour
{
}
