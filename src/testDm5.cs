/*
 * A serializable class with one float field, tf, that defaults to 0.
 */
using System;

[Serializable]
public class testDm5
{
    public float tf=0;
}
