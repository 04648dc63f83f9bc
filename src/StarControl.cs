/*
 * Fills a star-up info panel: experience, six stat gains with optional green bonus text, a list of
 * partner entries, and two fill bars for pieces and experience. Show does all of this in one pass
 * and can be called again to refresh the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarControl : MonoBehaviour
{
    public UILabel LbExp;
    public UILabel LbAtk;
    public UILabel LbHp;
    public UILabel LbDef;
    public UILabel LbDge;
    public UILabel LbCrt;
    public UILabel LbHit;
    public List<UILabel> LbNames;
    public List<UILabel> LbDeses;
    public UISprite PartnerBg;
    public UITable Table;

    public UILabel LbPisCount;
    public UISprite SpPiscCount;
    public UISprite SpExpBar;

    /// <summary>
    /// delta gives the base numbers; Dge, Crit and Hit are cast to int for display.
    /// </summary>
    public void Show(int exp, int expmax, AttributeStruct delta, AttributeStruct tempAdd, int[] partner, int nowPiece, int needPiece)
    {
        LbExp.text = exp + "/" + expmax;
        LbAtk.text = delta.Atk.ToString();
        LbHp.text = delta.HpMax.ToString();
        LbDef.text = delta.Def.ToString();
        LbDge.text = ((int)delta.Dge).ToString();
        LbCrt.text = ((int)delta.Crit).ToString();
        LbHit.text = ((int)delta.Hit).ToString();
        string tmpColor;
        // A positive tempAdd value is appended as NGUI colour markup, e.g. Atk 120 with a bonus of
        // 15 shows "120[00FF00]+15[-]". Zero or negative bonuses add nothing, and the bonus itself
        // is printed uncast.
        if (tempAdd.Atk > 0)
        {
            tmpColor = LbAtk.text;
            LbAtk.text = tmpColor + "[00FF00]" + "+" + tempAdd.Atk + "[-]";
        }
        if (tempAdd.HpMax > 0)
        {
            tmpColor = LbHp.text;
            LbHp.text = tmpColor + "[00FF00]" + "+" + tempAdd.HpMax + "[-]";
        }
        if (tempAdd.Crit > 0)
        {
            tmpColor = LbCrt.text;
            LbCrt.text = tmpColor + "[00FF00]" + "+" + tempAdd.Crit + "[-]";
        }
        if (tempAdd.Def > 0)
        {
            tmpColor = LbDef.text;
            LbDef.text = tmpColor + "[00FF00]" + "+" + tempAdd.Def + "[-]";
        }
        if (tempAdd.Dge > 0)
        {
            tmpColor = LbDge.text;
            LbDge.text = tmpColor + "[00FF00]" + "+" + tempAdd.Dge + "[-]";
        }
        if (tempAdd.Hit > 0)
        {
            tmpColor = LbHit.text;
            LbHit.text = tmpColor + "[00FF00]" + "+" + tempAdd.Hit + "[-]";
        }
        // i points at the last filled row. Partner IDs of 0 and IDs with no PairsConfigItem are
        // skipped without using a row, so rows stay packed from index 0. LbNames and LbDeses need
        // a row for every valid partner.
        var i = -1;
        foreach (var p in partner)
        {
            if (p == 0)
                continue;

            var cfg = ConfigManager.GetConfig<PairsConfigItem>(p);

            if (cfg == null)
                continue;

            i++;

            LbNames[i].text = "[" + cfg.Name + "]";
            LbDeses[i].text = cfg.Describe;
        }

        // Blanks every row after the last filled one, so entries left from an earlier Show
        // disappear.
        while (true)
        {
            i++;
            if (i >= LbNames.Count)
                break;

            LbNames[i].text = string.Empty;
            LbDeses[i].text = string.Empty;
        }

        // Repositions first so Table.Height reflects the new rows, then stretches the background's
        // y scale to match it.
        Table.Reposition();
        var scale = PartnerBg.transform.localScale;
        scale.y = Table.Height;
        PartnerBg.transform.localScale = scale;

        // The bar is clamped to full once enough pieces are held; otherwise e.g. 3 of 10 gives
        // 0.3.
        if (nowPiece >= needPiece)
        {
            SpPiscCount.fillAmount = 1f;
        }
        else
        {
            SpPiscCount.fillAmount = (float)nowPiece / (float)needPiece;
        }
        LbPisCount.text = nowPiece + "/" + needPiece;

        SpExpBar.fillAmount = (float)exp / (float)expmax;
    }
}
