/*
 * Base for activity pages. After the base OnUIShow runs, each subclass fills its content in
 * InitActive.
 */
using UnityEngine;

public abstract class ActivityPagePanel : GamePanel
{
    public override void OnUIShow(object[] args)
    {
        base.OnUIShow(args);
        InitActive();
    }

    protected abstract void InitActive();
}
