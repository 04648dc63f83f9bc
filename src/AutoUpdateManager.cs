/*
 * Declares an empty MonoBehaviour component that has no fields and no behaviour.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class AutoUpdateManager : MonoBehaviour
{
}
