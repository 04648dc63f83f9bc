/*
 * Declares an empty component with no fields or behavior.
 */
using UnityEngine;
using GameData;

public class WingMat : MonoBehaviour
{
}
