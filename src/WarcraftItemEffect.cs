/*
 * Gives each slot its visual feedback: it shows or hides an outer frame and spawns effect or
 * sell-tip prefabs as children of mEffectParent.
 */
using UnityEngine;
using LinKingLib;

public class WarcraftItemEffect : MonoBehaviour
{
    public GameObject mSpOutSideFrame;
    public GameObject mEffectParent;

    public GameObject mEffect073;
    public GameObject mEffect074;

    public GameObject mSellTips;

    internal void ShowFrame()
    {
        mSpOutSideFrame.SetActive(true);
    }

    internal void HideFrame()
    {
        mSpOutSideFrame.SetActive(false);
    }

    internal void ShowCreateEffect()
    {
        InstantiateGameObejct(mEffect073);
    }

    internal void ShowSubEffect()
    {
        InstantiateGameObejct(mEffect074);
    }

    /// <summary>
    /// Clones go under mEffectParent with a reset local transform. The parent's layer is copied to
    /// the clone and all its descendants, so they render with whichever cameras draw that layer.
    /// Spawned clones are not destroyed here.
    /// </summary>
    private GameObject InstantiateGameObejct(GameObject go)
    {
        GameObject tmpgo = GameObject.Instantiate<GameObject>(go);
        tmpgo.transform.parent = mEffectParent.transform;
        tmpgo.layer = mEffectParent.layer;
        tmpgo.transform.localPosition = Vector3.zero;
        tmpgo.transform.localScale = Vector3.one;
        tmpgo.transform.localEulerAngles = Vector3.zero;
        Transform[] Transforms = tmpgo.GetComponentsInChildren<Transform>();
        if (Transforms != null)
        {
            foreach (Transform t in Transforms)
            {
                t.gameObject.layer = mEffectParent.layer;
            }
        }
        return tmpgo;
    }

    internal void ShowFlyEffect()
    {
    }

    internal void ShowTips(int price)
    {
        // The tip clone is activated explicitly, so the mSellTips template can stay inactive; a
        // price of 120 shows "+120".
        GameObject go = InstantiateGameObejct(mSellTips);
        go.SetActive(true);
        WarcraftRiseWord word = go.GetComponent<WarcraftRiseWord>();
        if(word != null)
        {
            word.ShowWord(string.Format("+{0}", price));
        }
    }
}
