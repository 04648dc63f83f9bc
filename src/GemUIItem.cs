/*
 * Drives one gem cell in a grid: icon, quality frame, level, count, state markers and spawned
 * effects. As a ControlViewBase it can sit in a PageViewContent pool, where FillData shows an
 * entry in bag mode and ReSetting shows an empty frame. Each fill path stores the data, calls Hide
 * to blank the cell and destroy the frame effect, then shows the parts for its mode: bag, equipped
 * or loaded. Only the frame effect is kept in a field; the other effects are spawned under
 * mEffectParent untracked. Clicks reach the handler set by SetHandleGemUIItem.
 */
using Assets.UGUI.Component.Control;
using UnityEngine;
using System;

public class GemUIItem : ControlViewBase
{

    /// <summary>
    /// Click callback type; the argument is the clicked cell.
    /// </summary>
    public delegate void HandleGemUIItem(GemUIItem sender);

    private HandleGemUIItem mHandleGemUIItem;

    /// <summary>
    /// Data last passed to a fill method; null after Clear or an empty fill.
    /// </summary>
    public GemUIItemData mGemUIItemData { get; private set; }

    public int Id { get; private set; }

    public UISprite mSpIcon;
    public GameObject mSpFrame;
    public UILabel mLblName;
    public UILabel mLblLv;
    public UILabel mLblCount;

    public UISprite mSpOutSideQualityFrame;
    public UISprite mSpOutSideCheckFrame;
    public UISprite mSpTitleBg;
    public UITexture mSpLoad;

    public GameObject mEffect075;
    public GameObject mEffect046;
    public GameObject mEffect085;
    public GameObject mEffect086;
    public GameObject mEffect087;
    public GameObject mEffect088;
    public GameObject mEffect089;

    public GameObject mEffectParent;


    public Animator mAnimator;
    /// <summary>
    /// Returns the cell to blank, with all widgets hidden and the frame effect destroyed; it needs
    /// a parent, since the parent's layer is read.
    /// </summary>
    public void Hide()
    {
        // Every transform under the parent, including the parent itself, this cell and its
        // siblings, is moved onto the parent's layer.
        int layerBkp = gameObject.transform.parent.gameObject.layer;

        Transform[] tfs=gameObject.transform.parent.GetComponentsInChildren<Transform>();

        if (tfs != null)
        {
            foreach (Transform tf in tfs)
            {
                tf.gameObject.layer = layerBkp;
            }
        }

        mSpIcon.gameObject.SetActive(false);
        mSpFrame.gameObject.SetActive(false);
        mLblName.gameObject.SetActive(false);
        mSpTitleBg.gameObject.SetActive(false);
        mLblLv.gameObject.SetActive(false);
        mLblCount.gameObject.SetActive(false);

        mSpOutSideQualityFrame.gameObject.SetActive(false);
        mSpOutSideCheckFrame.gameObject.SetActive(false);
        mSpLoad.gameObject.SetActive(false);

        UnInitFrameEffect();
    }

    public void SetHandleGemUIItem(HandleGemUIItem handleGemUIItem)
    {
        mHandleGemUIItem = handleGemUIItem;
    }

    public void SetId(int id)
    {
        Id = id;
    }

    /// <summary>
    /// Drops the handler and data and destroys the frame effect; OnDestroy also runs this.
    /// </summary>
    public void Clear()
    {
        mHandleGemUIItem = null;
        mGemUIItemData = null;
        UnInitFrameEffect();
    }

    /// <summary>
    /// Guards against OnClickItem being entered again while the handler is still running.
    /// </summary>
    bool isclick = false;

    public override void OnClickItem()
    {
        if (isclick) return;
        isclick = true;
        base.OnClickItem();
        if (mHandleGemUIItem != null)
        {
            mHandleGemUIItem(this);
        }
        isclick = false;
    }

    /// <summary>
    /// Equipped mode shows the icon, quality frame, title background and level. The count text is
    /// set, but its label stays hidden from Hide. A null config only clears the frame effect.
    /// </summary>
    private void ShowEqpBookCellUI(GemUIItemData configItemData)
    {
        GemConfigItem configItem = configItemData.ConfigItem;
        if (configItem != null)
        {
            mSpIcon.gameObject.SetActive(true);

            mSpOutSideQualityFrame.gameObject.SetActive(true);

            mSpIcon.spriteName = configItem.Icon;
            mSpIcon.alpha = 255;


            // Quality picks a frame sprite by number; quality 3 gives frame3.
            mSpOutSideQualityFrame.spriteName = string.Format("frame{0}", configItem.Quality);
            mSpOutSideQualityFrame.alpha = 255;

            mSpTitleBg.gameObject.SetActive(true);
            mLblLv.gameObject.SetActive(true);
            mLblLv.text = string.Format("Lv.{0}", configItem.GemLevel);

            mLblCount.text = configItemData.GemNum.ToString();

            ShowFrameEffect(configItem.GemEffectId);

            // The new flag is cleared on the shared data object, so the new effect plays only on
            // the first fill of that entry.
            if (configItemData.mIsNew)
            {
                configItemData.mIsNew = false;

                ShowNewEffect();
            }
        }
        else
        {
            UnInitFrameEffect();
        }
    }

    private void ShowNewEffect()
    {
        InstantiateEffect(mEffect075);

    }

    /// <summary>
    /// Bag contents: an entry with no config shows just the empty frame; otherwise the count label
    /// is shown along with the rest.
    /// </summary>
    private void ShowOpenBookCellUI(GemUIItemData configItemData)
    {
        GemConfigItem configItem = configItemData.ConfigItem;
        if (configItem == null)
        {
            mSpFrame.SetActive(true);
            UnInitFrameEffect();
            return;
        }

        mSpIcon.gameObject.SetActive(true);

        mSpOutSideQualityFrame.gameObject.SetActive(true);
        mLblLv.gameObject.SetActive(true);
        mLblCount.gameObject.SetActive(true);
        mSpTitleBg.gameObject.SetActive(true);

        mSpIcon.spriteName = configItem.Icon;
        mSpIcon.alpha = 255;


        mSpOutSideQualityFrame.spriteName = string.Format("frame{0}", configItem.Quality);
        mSpOutSideQualityFrame.alpha = 255;
        mLblLv.text = string.Format("Lv.{0}", configItem.GemLevel);

        mLblCount.text = configItemData.GemNum.ToString();


        ShowFrameEffect(configItem.GemEffectId);

        if (configItemData.mIsNew)
        {
            configItemData.mIsNew = false;

            ShowNewEffect();
        }
    }

    /// <summary>
    /// Ids 1 to 4 select a frame effect prefab; any other id leaves the current effect as it is.
    /// </summary>
    private void ShowFrameEffect(int gemEffectId)
    {
        GameObject goFrameEffect = null;
        switch (gemEffectId)
        {
            case 1:
                goFrameEffect = mEffect085;
                break;

            case 2:
                goFrameEffect = mEffect086;
                break;

            case 3:
                goFrameEffect = mEffect087;
                break;

            case 4:
                goFrameEffect = mEffect088;
                break;

            default:
                break;
        }

        if (goFrameEffect != null)
        {
            if (mGoFrameEffect != null)
            {
                // Clones carry their prefab's name (set in InstantiateEffect), so an equal name
                // means the same effect is already showing and nothing is respawned.
                if (goFrameEffect.name.Equals(mGoFrameEffect.name))
                {
                    return;
                }
                else
                {
                    UnInitFrameEffect();
                }
            }

            mGoFrameEffect = InstantiateEffect(goFrameEffect);
        }

    }

    GameObject mGoFrameEffect;

    private void UnInitFrameEffect()
    {
        if (mGoFrameEffect != null)
        {
            GameObject.Destroy(mGoFrameEffect);
            mGoFrameEffect = null;
        }
    }

    /// <summary>
    /// Loaded mode shows the same parts as equipped mode.
    /// </summary>
    private void ShowLoadBookCellUI(GemUIItemData configItemData)
    {
        GemConfigItem configItem = configItemData.ConfigItem;
        if (configItem != null)
        {
            mSpIcon.gameObject.SetActive(true);

            mSpOutSideQualityFrame.gameObject.SetActive(true);

            mSpIcon.spriteName = configItem.Icon;
            mSpIcon.alpha = 255;


            mSpOutSideQualityFrame.spriteName = string.Format("frame{0}", configItem.Quality);
            mSpOutSideQualityFrame.alpha = 255;

            mSpTitleBg.gameObject.SetActive(true);
            mLblLv.gameObject.SetActive(true);
            mLblLv.text = string.Format("Lv.{0}", configItem.GemLevel);

            mLblCount.text = configItemData.GemNum.ToString();

            ShowFrameEffect(configItem.GemEffectId);

            if (configItemData.mIsNew)
            {
                configItemData.mIsNew = false;

                ShowNewEffect();
            }
        }
        else
        {
            UnInitFrameEffect();
        }
    }

    void OnDestroy()
    {
        this.Clear();
    }


    internal void InitBag()
    {
        Hide();

        mSpFrame.SetActive(true);
    }

    /// <summary>
    /// Bag mode shows contents only for entries marked mIsOpenBookCell; a null entry, or one not
    /// marked, shows the empty frame.
    /// </summary>
    internal void FillDataBag(GemUIItemData configItemData)
    {
        this.mGemUIItemData = configItemData;
        Hide();

        if (configItemData == null)
        {
            mSpFrame.SetActive(true);
            UnInitFrameEffect();
            return;
        }
        if (configItemData.mIsOpenBookCell)
        {
            ShowOpenBookCellUI(configItemData);
        }
        else
        {
            mSpFrame.SetActive(true);
            UnInitFrameEffect();
        }
    }

    internal void InitEqp()
    {
        Hide();
    }

    internal void FillDataEqp(GemUIItemData configItemData)
    {
        mGemUIItemData = configItemData;
        Hide();

        ShowEqpBookCellUI(configItemData);
    }

    internal void FillDataLoad(GemUIItemData gemUIItemData)
    {
        mGemUIItemData = gemUIItemData;
        Hide();
        ShowLoadBookCellUI(gemUIItemData);
    }

    /// <summary>
    /// IsLoad reports this marker's active state.
    /// </summary>
    internal void SetLoadTag(bool isvisable)
    {
        mSpLoad.gameObject.SetActive(isvisable);
    }

    internal void SetChecked(bool check)
    {
        mSpOutSideCheckFrame.gameObject.SetActive(check);
    }

    /// <summary>
    /// Shows or hides the name, level, count and title background together, overriding what the
    /// fill methods set.
    /// </summary>
    internal void SetItemInfoVisable(bool visable)
    {
        mLblName.gameObject.SetActive(visable);
        mLblLv.gameObject.SetActive(visable);
        mLblCount.gameObject.SetActive(visable);
        mSpTitleBg.gameObject.SetActive(visable);
    }

    /// <summary>
    /// Redraws the stored data in bag mode, whichever mode filled it before.
    /// </summary>
    internal void ReflushYourself()
    {
        this.FillDataBag(mGemUIItemData);
    }

    internal void ShowUpgradeEffect()
    {
        InstantiateEffect(mEffect075);
    }

    /// <summary>
    /// Clones a prefab under mEffectParent with zeroed position and rotation, unit scale and the
    /// prefab's name. The layer is first set to the parent's, then every transform in the clone,
    /// the root included, takes this cell's layer.
    /// </summary>
    private GameObject InstantiateEffect(GameObject effectItem)
    {
        GameObject go = GameObject.Instantiate(effectItem) as GameObject;
        go.name = effectItem.name;
        go.transform.parent = mEffectParent.transform;
        go.layer = mEffectParent.layer;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localEulerAngles = Vector3.zero;

        Transform[] tfs = go.GetComponentsInChildren<Transform>();

        if (tfs != null)
        {
            foreach (Transform tf in tfs)
            {
                tf.gameObject.layer = base.gameObject.layer;
            }
        }

        return go;
    }

    internal void ShowEqpEffect()
    {
        InstantiateEffect(mEffect046);
    }

    internal bool IsLoad()
    {
        return mSpLoad.gameObject.activeSelf;
    }

    #region overide

    internal override void FillData(ControlDataBase baseData)
    {
        // An explicit cast: data that is not a GemUIItemData throws InvalidCastException, while
        // null passes through as an empty bag cell.
        GemUIItemData data = (GemUIItemData)baseData;
        FillDataBag(data);
    }

    internal override void ReSetting()
    {
        this.FillDataBag(null);
    }
    #endregion

    internal void ShowSymPathizeEffect()
    {
        // The animator is enabled; if it is already in that state, StopPlayback is called before
        // Play starts the state again.
        this.InstantiateEffect(mEffect089);
        mAnimator.enabled = true;
        if (mAnimator.GetCurrentAnimatorStateInfo(0).IsName("TTZZ_anim_0286_0101"))
            mAnimator.StopPlayback();
        mAnimator.Play("TTZZ_anim_0286_0101");
    }

    internal void SetEnable()
    {        
        // Deactivates the whole cell.
        this.gameObject.SetActive(false);
    }
}
