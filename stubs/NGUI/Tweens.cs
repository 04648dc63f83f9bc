// NGUI's stand-in: tweens (Tweener, TweenPosition/Scale/Alpha/Rotation) and SpringPosition, run frame by frame on the engine clock.
using System;
using UnityEngine;

/// <summary>NGUI's tween base (this project's NGUI names it Tweener). Factor 0..1 over duration, then finished.</summary>
public abstract class Tweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
        BounceOut,
        EaseInOutBack,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public delegate void OnFinished(Tweener tween);

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    [HideInInspector] public GameObject eventReceiver;
    public string callWhenFinished;
    public OnFinished onFinished;

    private float mAmountPerDelta = 1f;
    private float mFactor;
    private float mWait;
    private bool mStarted;

    private float AmountPerDelta
    {
        get
        {
            float a = duration > 0f ? 1f / duration : 1000f;
            return mAmountPerDelta < 0f ? -a : a;
        }
    }

    protected virtual void Start()
    {
        Update();
    }

    protected virtual void Update()
    {
        // This stub always uses the scaled Time.deltaTime. NGUI's tweener has an ignoreTimeScale
        // switch, on by default, that runs it on real time instead. Here a time scale of zero
        // freezes both the tween and its delay.
        float delta = Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mWait = delay;
            delta = 0f;
        }
        if (mWait > 0f)
        {
            mWait -= Time.deltaTime;
            return;
        }
        mFactor += AmountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
            else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
        }
        if (style == Style.Once && (mFactor >= 1f || mFactor <= 0f) && (mFactor != 0f || mAmountPerDelta < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            if (onFinished != null)
            {
                onFinished(this);
            }
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        const float pi2 = Mathf.PI * 2f;
        switch (method)
        {
            case Method.EaseIn: val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val)); break;
            case Method.EaseOut: val = Mathf.Sin(0.5f * Mathf.PI * val); break;
            case Method.EaseInOut: val = val - Mathf.Sin(val * pi2) / pi2; break;
            case Method.BounceIn: val = 1f - Bounce(1f - val); break;
            case Method.BounceOut: val = Bounce(val); break;
            case Method.EaseInOutBack:
                const float c = 1.70158f * 1.525f;
                val = val < 0.5f
                    ? (2f * val) * (2f * val) * ((c + 1f) * 2f * val - c) / 2f
                    : ((2f * val - 2f) * (2f * val - 2f) * ((c + 1f) * (2f * val - 2f) + c) + 2f) / 2f;
                break;
        }
        OnUpdate(val, isFinished);
    }

    private static float Bounce(float val)
    {
        if (val < 0.363636f) return 7.5685f * val * val;
        if (val < 0.727272f) { val -= 0.545454f; return 7.5625f * val * val + 0.75f; }
        if (val < 0.90909f) { val -= 0.818181f; return 7.5625f * val * val + 0.9375f; }
        val -= 0.9545454f;
        return 7.5625f * val * val + 0.984375f;
    }

    public void Play(bool forward)
    {
        mAmountPerDelta = forward ? 1f : -1f;
        enabled = true;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Gets or adds T on go and restarts it from factor 0; duration 0 applies the end at once.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : Tweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = 1f;
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.onFinished = null;
        comp.enabled = true;
        return comp;
    }

    protected static T Finish<T>(T comp) where T : Tweener
    {
        if (comp.duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenPosition : Tweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 position
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected virtual void Awake()
    {
        from = to = transform.localPosition;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        position = from * (1f - factor) + to * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.position;
        comp.to = pos;
        return Finish(comp);
    }
}

public class TweenScale : Tweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 scale
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected virtual void Awake()
    {
        from = to = transform.localScale;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        scale = from * (1f - factor) + to * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.scale;
        comp.to = scale;
        return Finish(comp);
    }
}

/// <summary>Tweens the alpha of the object's widget, or of its panel when it has no widget.</summary>
public class TweenAlpha : Tweener
{
    public float from = 1f;
    public float to = 1f;

    // GetComponents, not GetComponent: on a stand-in placeholder GetComponent would add the component.
    private UIWidget Widget
    {
        get { UIWidget[] w = GetComponents<UIWidget>(); return w.Length > 0 ? w[0] : null; }
    }

    private UIPanel Panel
    {
        get { UIPanel[] p = GetComponents<UIPanel>(); return p.Length > 0 ? p[0] : null; }
    }

    public float alpha
    {
        get
        {
            UIWidget w = Widget;
            if (w != null) return w.alpha;
            UIPanel p = Panel;
            return p != null ? p.alpha : 1f;
        }
        set
        {
            UIWidget w = Widget;
            if (w != null) { w.alpha = value; return; }
            UIPanel p = Panel;
            if (p != null) p.alpha = value;
        }
    }

    protected virtual void Awake()
    {
        from = to = alpha;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        alpha = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.alpha;
        comp.to = alpha;
        return Finish(comp);
    }
}

/// <summary>Tweens local Euler angles (so 720 degrees turns twice).</summary>
public class TweenRotation : Tweener
{
    public Vector3 from;
    public Vector3 to;

    protected virtual void Awake()
    {
        from = to = transform.localRotation.eulerAngles;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
    }

    public static TweenRotation Begin(GameObject go, float duration, Vector3 euler, Method method)
    {
        TweenRotation comp = Begin<TweenRotation>(go, duration);
        comp.from = go.transform.localRotation.eulerAngles;
        comp.to = euler;
        comp.method = method;
        return Finish(comp);
    }
}

/// <summary>Springs the local position toward target; strength is how fast (NGUI's spring lerp).</summary>
public class SpringPosition : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target;
    public float strength = 10f;
    [HideInInspector] public GameObject eventReceiver;
    public string callWhenFinished;
    public OnFinished onFinished;

    private float mThreshold;

    protected virtual void Awake()
    {
        target = transform.localPosition;
    }

    protected virtual void Update()
    {
        Vector3 pos = transform.localPosition;
        if (mThreshold == 0f)
        {
            mThreshold = (target - pos).magnitude * 0.001f;
        }
        // Scaled time again, whereas NGUI's SpringPosition by default ignores the time scale, so
        // in this stub the spring stops while time is paused.
        float delta = Mathf.Min(Time.deltaTime, 1f);
        int ms = Mathf.RoundToInt(delta * 1000f);
        float step = 0.001f * strength;
        float amount = 0f;
        for (int i = 0; i < ms; ++i)
        {
            amount = Mathf.Lerp(amount, 1f, step);
        }
        pos = pos + (target - pos) * amount;
        transform.localPosition = pos;
        if (mThreshold >= (target - pos).magnitude)
        {
            transform.localPosition = target;
            enabled = false;
            if (onFinished != null)
            {
                onFinished();
            }
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPosition>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        if (!sp.enabled)
        {
            sp.mThreshold = 0f;
            sp.enabled = true;
        }
        return sp;
    }
}
