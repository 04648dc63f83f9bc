/*
 * Tweens a warcraft item's GameObject with NGUI tweens. Through Fly, the item shrinks, moves to a
 * target, runs the callback set by SetHandler and then destroys its object.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class WarcraftItemFly : MonoBehaviour 
{
    private Action mHandleFlyCallBack = null;
    
    void Start () 
    {
    
    }

    void Update () 
    {
        
    }

    void BigToSmall()
    {
        Alpha(5f, 1f, 0f);
        Position(5f, new Vector3(1000f, 1000f));
        Scale(5f, Vector3.one, Vector3.zero);
    }

    internal void Alpha(float duration, float fromAlpha, float toAlpha)
    {
        var v = TweenAlpha.Begin(gameObject, duration, fromAlpha);
        v.alpha = toAlpha;
    }

    internal void Position(float duration, Vector3 toPos)
    {
        var v = TweenPosition.Begin(gameObject, duration, toPos);
        v.method = Tweener.Method.EaseInOutBack;
    }

    internal void Rotation()
    {
        var v = TweenRotation.Begin(gameObject, 5, //time
                    new Vector3(360, 360, 0f), //vecter to rotation
                    Tweener.Method.BounceOut);
    }

    /// <summary>
    /// The object is set to toScale at once and then tweened to fromScale, so Scale(1, one, 0.75)
    /// shrinks it from full size to three quarters.
    /// </summary>
    internal void Scale(float duration, Vector3 toScale, Vector3 fromScale)
    {
        gameObject.transform.localScale = toScale;
        var v = TweenScale.Begin(gameObject, duration, fromScale);
        v.method = Tweener.Method.EaseInOutBack;
    }

    internal void Fly(float duration, Vector3 vector3)
    {
        StartCoroutine(_Fly(duration, vector3));
    }

    IEnumerator _Fly(float duration, Vector3 vector3)
    {
        var halfduration = 1f;
        Scale(halfduration, Vector3.one, new Vector3(0.75f, 0.75f));
        yield return new WaitForSeconds(halfduration);
        // Travel time grows with distance measured against screen width. For example, 480 units on
        // a screen 960 pixels wide gives 480 * 2 / 960 = 1 second.
        var duration01 = Vector3.Distance(vector3, gameObject.transform.localPosition) * 2 / Screen.width;
        Position(duration01, vector3);
        yield return new WaitForSeconds(duration01);
        if (mHandleFlyCallBack != null)
        {
            mHandleFlyCallBack();
        }
        // The callback is cleared before destruction, so it runs at most once.
        mHandleFlyCallBack = null;
        Destroy(this.gameObject);
    }

    internal void SetHandler(Action FlyCallBack)
    {
        mHandleFlyCallBack = FlyCallBack;
    }
}
