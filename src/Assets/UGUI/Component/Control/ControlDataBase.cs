/*
 * Empty abstract base for the data items a list control binds to its views.
 */
using UnityEngine;


namespace Assets.UGUI.Component.Control
{
    public abstract class ControlDataBase
    {
        protected ControlDataBase() { }
    }
}
