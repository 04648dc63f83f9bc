/*
 * Shows one hero's experience gain after a battle. SetData sets the icon, level, quality frame and
 * exp text, converts the old and new exp into fractions of the level requirement, and animates the
 * exp bar between them. When the bar passes full, PlayLevelUp shows floating text; when m_dow is
 * set, it then shows each attribute gain in turn. BattleStop must run before SetData, because
 * m_dow chooses between the immediate fill and the per-frame coroutine.
 */
using System;
using System.Collections;

using GameData;
using UnityEngine;

public class BattleRewardHeroControl : MonoBehaviour
{

    public UISprite SpIcon;
    public UISprite SpExp;

    public UILabel LbExp;
    public UISprite Bgmask;
    public UILabel Lv;
    /// <summary>
    /// Set by BattleStop. It selects the animated path in SetData and enables the attribute display
    /// in PlayLevelUp.
    /// </summary>
    private bool m_dow;
    /// <summary>
    /// Length of the exp bar animation in seconds.
    /// </summary>
    private const float Totle = 0.5f;
    private AttributeStruct m_oldhero;
    private AttributeStruct m_newhero;


    public void BattleStop(bool maindown)
    {
        m_dow = maindown;
    }

    public void SetData(RedHeroBattleData oldhero, RedHeroBattleData newhero, int addexp)
    {
        m_oldhero = oldhero.Attributes;
        m_newhero = newhero.Attributes;
        // This row's Exp is the divisor for the hero's current exp. If the row is missing, neither
        // the bar nor the scaling runs.
        LevelConfigItem oldconfig = ConfigManager.GetConfig<LevelConfigItem>((oldhero.Level + 1));
        SpIcon.spriteName = oldhero.GeneralID.ToString();
        if (newhero.God_general_id > 0)
        {
            // A positive God_general_id selects the icon variant whose name ends in an underscore.
            SpIcon.spriteName = SpIcon.spriteName + "_";
        }
        Lv.text = newhero.Level.ToString();

        LbExp.text = "Exp+" + addexp;

        Bgmask.spriteName = "frame" + oldhero.Quality;

        if (oldconfig != null)
        {
            // Example: old exp 50 of 200 gives 0.25. After a level change, new exp 30 of 300 gives
            // 0.1, plus one lap gives 1.1, so the bar runs from 0.25 to 1.1.
            float oldval = (float)oldhero.Exp / (float)oldconfig.Exp;
            float newfal = 0;
            if (oldhero.Level != newhero.Level)
            {
                LevelConfigItem newconfig = ConfigManager.GetConfig<LevelConfigItem>((newhero.Level + 1));
                if (newconfig != null)
                {
                    newfal = (float)newhero.Exp / (float)newconfig.Exp;
                }
                // One full lap for the level change, so the bar always passes full and wraps.
                newfal++;
            }
            else
            {
                // At the same level, the old row's requirement is the divisor for both values.
                newfal = (float)newhero.Exp / (float)oldconfig.Exp;
            }
            // The card starts hidden at zero scale. The immediate path snaps it to full size, and
            // the animated path scales it up over 0.1 s.
            transform.localScale = Vector3.zero;
            if (!m_dow)
            {
                gameObject.transform.localScale = new Vector3(1, 1, 1);
                AddExpNow(oldval, newfal);

            }
            else
            {
                iTween.ScaleTo(gameObject, Vector3.one, 0.1f);
                StartCoroutine(AddExp(oldval, newfal));
            }
        }
    }
    /// <summary>
    /// Runs the same interpolation as AddExp in a single call, adding Time.deltaTime on each pass,
    /// so the bar ends at the last computed fill.
    /// </summary>
    public void AddExpNow(float st, float ed)
    {

        // If the start is above the end, the end is moved up one lap, so 0.8 to 0.3 becomes 0.8 to
        // 1.3.
        if (st > ed)
        {
            ed++;
        }
        bool tf = true;
        float time = 0;
        while (true)
        {

            time = time + Time.deltaTime;
            if (time >= Totle)
            {
                break;
            }
            float cur = Mathf.Lerp(st, ed, time / Totle);
            // Once the value passes 1, the level-up display starts only once, and the fill wraps
            // by subtracting 1.
            if (cur >= 1)
            {
                if (tf)
                {
                    StartCoroutine(PlayLevelUp());
                    tf = false;
                }
                cur--;
            }
            SpExp.fillAmount = cur;

        }

    }

    /// <summary>
    /// Same interpolation as AddExpNow, but it yields once per frame, so the bar fills over about
    /// half a second.
    /// </summary>
    private IEnumerator AddExp(float st, float ed)
    {

        if (st > ed)
        {
            ed++;
        }
        bool tf = true;
        float time = 0;
        while (true)
        {

            time = time + Time.deltaTime;
            if (time >= Totle)
            {
                break;
            }
            float cur = Mathf.Lerp(st, ed, time / Totle);
            if (cur >= 1)
            {
                if (tf)
                {
                    tf = false;
                    StartCoroutine(PlayLevelUp());

                }
                cur--;
            }
            SpExp.fillAmount = cur;
            Debug.Log(string.Empty + LocalizationManager.Instance.GATData.Get("BattleRewardHeroControl.cs_0") + string.Empty + cur);
            yield return 1;

        }

    }

    /// <summary>
    /// Waits one second, then floats the level-up text 20 units upward. The six attribute gains are
    /// shown one after another only when m_dow is set.
    /// </summary>
    private IEnumerator PlayLevelUp()
    {
        yield return new WaitForSeconds(1);

        Vector3 pos = transform.position;
        Vector3 tar = pos + new Vector3(0, 20, 0);
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        gui.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("BattleRewardHeroControl.cs_1") + string.Empty, pos, tar, (new Color(0, 1, 0)));
        if (m_dow)
        {
            yield return StartCoroutine(ShowAtrChange(EmAttribute.AtrAtk));
            yield return StartCoroutine(ShowAtrChange(EmAttribute.AtrDef));
            yield return StartCoroutine(ShowAtrChange(EmAttribute.AtrHP));
            yield return StartCoroutine(ShowAtrChange(EmAttribute.AtrHit));
            yield return StartCoroutine(ShowAtrChange(EmAttribute.AtrDge));
            yield return StartCoroutine(ShowAtrChange(EmAttribute.AtrCrit));
        }
    }



    /// <summary>
    /// Takes the new value minus the old value for the attribute and throws for any attribute not
    /// listed. Only a positive gain shows floating text; when m_dow is set, it waits 0.2 s before
    /// the next attribute.
    /// </summary>
    private IEnumerator ShowAtrChange(EmAttribute ematr)
    {
        float delta;
        switch (ematr)
        {
            case EmAttribute.AtrHP:
                delta = m_newhero.HpMax - m_oldhero.HpMax;
                break;
            case EmAttribute.AtrAtk:
                delta = m_newhero.Atk - m_oldhero.Atk;
                break;
            case EmAttribute.AtrDef:
                delta = m_newhero.Def - m_oldhero.Def;
                break;
            case EmAttribute.AtrHit:
                delta = m_newhero.Hit - m_oldhero.Hit;
                break;
            case EmAttribute.AtrDge:
                delta = m_newhero.Dge - m_oldhero.Dge;
                break;
            case EmAttribute.AtrCrit:
                delta = m_newhero.Crit - m_oldhero.Crit;
                break;
            default:
                throw new ArgumentOutOfRangeException("ematr");
        }
        if (delta > 0)
        {
            if (m_dow)
            {
                Vector3 pos = transform.position;
                Vector3 tar = pos + new Vector3(0, 20, 0);
                LocalizationManager lm = AppRoot.GetInstance<LocalizationManager>();
                LocalizationConfig cfg = lm.AtrData;
                string sstr = cfg.Get(ematr.ToString());
                GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
                gui.ShowWord(sstr + "+" + delta, pos, tar, (new Color(0, 1, 0)));
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                Vector3 pos = transform.position;
                Vector3 tar = pos + new Vector3(0, 20, 0);
                LocalizationManager lm = AppRoot.GetInstance<LocalizationManager>();
                LocalizationConfig cfg = lm.AtrData;
                string sstr = cfg.Get(ematr.ToString());
                GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
                gui.ShowWord(sstr + "+" + delta, pos, tar, (new Color(0, 1, 0)));
            }


        }
    }
}
