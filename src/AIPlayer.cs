/*
 * A unit AI that uses AINormalUnit's behaviour unchanged.
 */
using UnityEngine;

public class AIPlayer : AINormalUnit
{
}
