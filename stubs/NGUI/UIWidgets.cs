// NGUI's stand-in: the widgets (UIWidget, UILabel, UISprite, UITexture, UIPanel) as plain components that keep their state; nothing is drawn.
using System;
using UnityEngine;

/// <summary>NGUI 2.x widget base. As in NGUI 2.x a widget's size is its transform's localScale.</summary>
public abstract class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mDepth;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { Color c = mColor; c.a = value; mColor = c; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    /// <summary>Where the widget's rectangle starts relative to its position, in units of its size (NGUI 2.x).</summary>
    public Vector2 pivotOffset
    {
        get
        {
            Vector2 v = Vector2.zero;
            if (mPivot == Pivot.Top || mPivot == Pivot.Center || mPivot == Pivot.Bottom) v.x = -0.5f;
            else if (mPivot == Pivot.TopRight || mPivot == Pivot.Right || mPivot == Pivot.BottomRight) v.x = -1f;
            if (mPivot == Pivot.Left || mPivot == Pivot.Center || mPivot == Pivot.Right) v.y = 0.5f;
            else if (mPivot == Pivot.BottomLeft || mPivot == Pivot.Bottom || mPivot == Pivot.BottomRight) v.y = 1f;
            return v;
        }
    }

    /// <summary>Size in the widget's own space before its scale (1x1, a label's relativeSize).</summary>
    public virtual Vector2 relativeSize
    {
        get { return Vector2.one; }
    }

    /// <summary>Rounds position and scale to whole pixels; a texture takes its pixel size.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(Mathf.Round(scale.x), Mathf.Round(scale.y), 1f);
    }
}

public class UILabel : UIWidget
{
    [SerializeField] private string mText = string.Empty;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }

    /// <summary>Outline effect (this project's NGUI addition).</summary>
    public bool EftOutline;
    public Color OutLineColor = Color.black;
    public float OutLineSize = 1f;

    /// <summary>
    /// Text size in font-size units: the widest line (a wide glyph counts 1, any other 0.5) by the
    /// number of lines.
    /// </summary>
    public override Vector2 relativeSize
    {
        get
        {
            if (mText.Length == 0)
            {
                return Vector2.one;
            }
            float widest = 0f;
            string[] lines = mText.Split('\n');
            foreach (string line in lines)
            {
                float w = 0f;
                foreach (char c in line)
                {
                    w += c >= 0x2E80 ? 1f : 0.5f;
                }
                widest = Mathf.Max(widest, w);
            }
            return new Vector2(Mathf.Max(widest, 1f), lines.Length);
        }
    }
}

public class UISprite : UIWidget
{
    [SerializeField] private string mSpriteName = string.Empty;
    [SerializeField] private float mFillAmount = 1f;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? string.Empty; }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    /// <summary>Drawn in grey (this project's NGUI addition for disabled buttons).</summary>
    public bool Greyed;
}

public class UITexture : UIWidget
{
    [SerializeField] private Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mTexture != null)
        {
            transform.localScale = new Vector3(mTexture.width, mTexture.height, 1f);
        }
    }
}

public class UIPanel : MonoBehaviour
{
    [SerializeField] private float mAlpha = 1f;

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }
}
