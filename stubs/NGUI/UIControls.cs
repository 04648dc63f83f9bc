// NGUI's stand-in: controls (UICheckbox, UISlider, UIInput, UISpriteAnimation, UIDragObject) keeping their state as NGUI 2.x does.
using System;
using UnityEngine;

/// <summary>
/// NGUI 2.x checkbox. A change calls functionName(this) on eventReceiver; with no receiver wired,
/// on the nearest of this object and its parents that has that method. Start applies
/// startsChecked and reports it, as NGUI does.
/// </summary>
public class UICheckbox : MonoBehaviour
{
    public delegate void OnStateChange(bool state);

    public UISprite checkSprite;
    public bool startsChecked = true;
    /// <summary>Reference fields whose null has a meaning are HideInInspector, so stand-in placeholders leave them unwired.</summary>
    [HideInInspector] public Transform radioButtonRoot;
    public bool optionCanBeNone;
    [HideInInspector] public GameObject eventReceiver;
    public string functionName = "OnOperationSelect";
    public OnStateChange onStateChange;

    private bool mChecked = true;
    private bool mStarted;

    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            if (radioButtonRoot == null || value || optionCanBeNone || !mStarted)
            {
                Set(value);
            }
        }
    }

    protected virtual void Awake()
    {
        if (checkSprite != null)
        {
            checkSprite.alpha = startsChecked ? 1f : 0f;
        }
    }

    protected virtual void Start()
    {
        mChecked = !startsChecked;
        mStarted = true;
        Set(startsChecked);
    }

    public void OnClick()
    {
        if (enabled)
        {
            isChecked = !isChecked;
        }
    }

    private void Set(bool state)
    {
        if (!mStarted)
        {
            mChecked = state;
            startsChecked = state;
            if (checkSprite != null)
            {
                checkSprite.alpha = state ? 1f : 0f;
            }
            return;
        }
        if (mChecked == state)
        {
            return;
        }
        if (radioButtonRoot != null && state)
        {
            foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
            {
                if (cb != this && cb.radioButtonRoot == radioButtonRoot)
                {
                    cb.Set(false);
                }
            }
        }
        mChecked = state;
        if (checkSprite != null)
        {
            checkSprite.alpha = state ? 1f : 0f;
        }
        if (onStateChange != null)
        {
            onStateChange(mChecked);
        }
        UICamera.SendTo(eventReceiver, gameObject, functionName, this);
    }
}

/// <summary>NGUI 2.x slider: sliderValue 0..1, snapped to numberOfSteps; a change calls functionName(value).</summary>
public class UISlider : MonoBehaviour
{
    public delegate void OnValueChange(float val);

    [HideInInspector] public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    public OnValueChange onValueChange;

    [SerializeField] private float rawValue = 1f;
    [SerializeField] private int mSteps;
    private float mStepValue = 1f;

    public float sliderValue
    {
        get { return mStepValue; }
        set { Set(value); }
    }

    public int numberOfSteps
    {
        get { return mSteps; }
        set
        {
            if (mSteps != value)
            {
                mSteps = value;
                Set(rawValue);
            }
        }
    }

    protected virtual void Awake()
    {
        mStepValue = Snap(rawValue);
    }

    private float Snap(float val)
    {
        val = Mathf.Clamp01(val);
        return mSteps > 1 ? Mathf.Round(val * (mSteps - 1)) / (mSteps - 1) : val;
    }

    private void Set(float input)
    {
        rawValue = Mathf.Clamp01(input);
        float step = Snap(rawValue);
        if (step == mStepValue)
        {
            return;
        }
        mStepValue = step;
        if (onValueChange != null)
        {
            onValueChange(mStepValue);
        }
        UICamera.SendTo(eventReceiver, gameObject, functionName, mStepValue);
    }
}

/// <summary>Text input: keeps text, shown on its label when one is wired.</summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;
    public int maxChars;

    [SerializeField] private string mText = string.Empty;

    public bool selected { get; set; }

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? string.Empty;
            if (maxChars > 0 && mText.Length > maxChars)
            {
                mText = mText.Substring(0, maxChars);
            }
            if (label != null)
            {
                label.text = mText;
            }
        }
    }

    protected virtual void OnSelect(bool isSelected)
    {
        selected = isSelected;
    }
}

/// <summary>
/// Frame animation. With no atlas to count sprites, frames is the serialized frame count; a
/// non-looping run ends after Delay plus frames / framesPerSecond (at least one frame).
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
    [SerializeField] protected int mFPS = 30;
    [SerializeField] protected int mFrames;
    [SerializeField] protected string mPrefix = string.Empty;
    [SerializeField] protected bool mLoop = true;

    /// <summary>Seconds before the first frame (this project's NGUI addition).</summary>
    public float Delay;

    protected bool mActive = true;
    protected float mTime;
    protected UISprite mSprite;

    public int frames
    {
        get { return mFrames; }
        set { mFrames = Mathf.Max(0, value); }
    }

    public int framesPerSecond
    {
        get { return mFPS; }
        set { mFPS = value; }
    }

    public bool loop
    {
        get { return mLoop; }
        set { mLoop = value; }
    }

    public bool isPlaying
    {
        get { return mActive; }
    }

    protected virtual void Start()
    {
        mSprite = GetComponent<UISprite>();
    }

    protected virtual void Update()
    {
        if (!mActive || mFPS <= 0)
        {
            return;
        }
        mTime += Time.deltaTime;
        float length = Mathf.Max(mFrames, 1) / (float)mFPS;
        float t = mTime - Delay;
        if (t < 0f)
        {
            return;
        }
        if (t >= length && !mLoop)
        {
            mActive = false;
            t = length - 0.0001f;
        }
        if (mSprite != null && mFrames > 0 && mPrefix.Length > 0)
        {
            int index = Mathf.FloorToInt((t % length) * mFPS) % mFrames;
            mSprite.spriteName = mPrefix + (index + 1);
        }
    }

    public void Reset()
    {
        mActive = true;
        mTime = 0f;
    }
}

/// <summary>Moves target (or this object) by the drag delta times scale.</summary>
public class UIDragObject : MonoBehaviour
{
    [HideInInspector] public Transform target;
    public Vector3 scale = Vector3.one;

    protected virtual void OnDrag(Vector2 delta)
    {
        if (!enabled)
        {
            return;
        }
        Transform t = target != null ? target : transform;
        t.localPosition += new Vector3(delta.x * scale.x, delta.y * scale.y, 0f);
    }
}
