/*
 * Drives one unit selector: a slider plus add and minus buttons choose a count from the current
 * count up to allRenkou / M_renkou, and Now_gold and Now_renkou hold the cost of that choice.
 * SetInfo prepares the selector and must run first; OnClickAdd, OnClickMinus and OnSliderChange
 * then move the selection. After each change the owning panel's check_gold_renkou decides whether
 * the choice is accepted, and a refusal rolls the selection back to old_int. SetNull shows an
 * empty selector when there is no hero or no default count.
 */
using UnityEngine;

public class OneClickSlider : MonoBehaviour
{
    public OneClickPanel ocp;


    public string M_id;

    public int M_renkou;

    public int M_gold;

    public UISprite Spr_now;

    public UISprite Spr_add;

    public UISprite Spr_minus;

    public UILabel lab_num1;

    public UILabel lab_num2;

    public UISlider usd;

    /// <summary>
    /// Number of slider positions, counts 0 through m_step - 1; it is 0 until SetInfo sets it,
    /// which makes OnClickAdd refuse every add.
    /// </summary>
    int m_step = 0;

    /// <summary>
    /// The existing count, the lowest selection allowed; only counts above it cost gold.
    /// </summary>
    public int m_nowCount;

    int m_allRenkou;

    /// <summary>
    /// The selected count, kept between m_nowCount and m_step - 1 by the button handlers and used
    /// to rebuild costs when the panel refuses a change.
    /// </summary>
    int old_int;

    int now_int;

    /// <summary>
    /// Total for the selected count, old_int * M_renkou, existing units included.
    /// </summary>
    public int Now_renkou;

    /// <summary>
    /// Gold for the units above m_nowCount only.
    /// </summary>
    public int Now_gold;

    float m_val;

    /// <summary>
    /// Example with M_renkou 2, allRenkou 10 (m_step 6) and old_int 3: old_int becomes 4, each cost
    /// grows by one unit, and if the panel accepts, the slider moves to 4 * 2 / 10 = 0.8.
    /// </summary>
    public void OnClickAdd()
    {
        old_int++;

        // old_int equal to m_step would pass the last slider position, so the increment is undone
        // and nothing else changes.
        if (old_int >= m_step)
        {
            old_int--;
        }
        else
        {
            Now_gold += M_gold;
            Now_renkou += M_renkou;
            // Derives the added count from the running total: Now_renkou 8 with M_renkou 2 and
            // m_nowCount 2 shows +2.
            lab_num2.text = "+" + (Now_renkou / M_renkou - m_nowCount);

            // check_gold_renkou sees the new totals; on refusal the selection steps back and costs
            // are rebuilt from old_int, not subtracted, so they match it again.
            if (ocp.check_gold_renkou())
            {
                usd.sliderValue = old_int * M_renkou / (float)m_allRenkou;
            }
            else
            {
                old_int--;
                Now_gold = (old_int - m_nowCount) * M_gold;
                Now_renkou = old_int * M_renkou;
                lab_num2.text = "+" + (old_int - m_nowCount);
                
            }

        }
        
    }

    public void OnClickMinus()
    {
        old_int--;

        // The selection cannot drop below the existing count.
        if (old_int < m_nowCount)
        {
            old_int++;
        }
        else
        {
            Now_gold -= M_gold;
            Now_renkou -= M_renkou;
            lab_num2.text = "+" + (Now_renkou / M_renkou - m_nowCount);

            if (ocp.check_gold_renkou())
            {
                usd.sliderValue = old_int * M_renkou / (float)m_allRenkou;
             
            }
            else
            {
                old_int++;
                Now_gold = (old_int - m_nowCount) * M_gold;
                Now_renkou = old_int * M_renkou;
                lab_num2.text = "+" + (old_int - m_nowCount);
                
            }
        }
    }

    /// <summary>
    /// Maps the slider value back to a step j by comparing whole percentages: with m_step 6 the
    /// steps sit at 0, 20, 40, 60, 80 and 100, so val 0.6 selects j = 3. Only the first matching
    /// step is handled, and a value matching none changes nothing.
    /// </summary>
    public void OnSliderChange(float val)
    {
        Debug.Log(val);
        for (int i = m_step,j = 0; j < i; j++)
        {
            if (Mathf.Floor((j / (float)(m_step - 1)) * 100) == Mathf.FloorToInt(val * 100))
            {
                // A step at or below the existing count snaps the slider back to the existing
                // count's position and shows the same minus sprite SetNull uses.
                if (j <= m_nowCount)
                {
                    m_val = (m_nowCount * M_renkou)/(float) m_allRenkou;

                    usd.sliderValue = m_val;

                    Spr_minus.spriteName = "minus2";
                }
                else
                {
                    Spr_minus.spriteName = "minus1";

                    m_val = j / (float)(m_step - 1);
                }


                int dif_count = j - m_nowCount;
                // Below the existing count nothing is added, so gold is 0 and the total stays at
                // the existing units.
                if (dif_count >= 0)
                {
                    Now_gold = dif_count * M_gold;
                    Now_renkou = j * M_renkou;
                    lab_num2.text = "+" + dif_count;
                }
                else
                {
                    Now_gold = 0;
                    Now_renkou = m_nowCount * M_renkou;
                    lab_num2.text = "+0";
                }


                if (ocp.check_gold_renkou())
                {
                    // On acceptance the selection becomes j, but never below m_nowCount.
                    old_int = j > m_nowCount ? j : m_nowCount;

                }
                else
                {
                    // On refusal the add sprite becomes add2 and the costs, label and slider
                    // return to the previous old_int.
                    Spr_add.spriteName = "add2";

                    

                    Now_gold = (old_int - m_nowCount) * M_gold;
                    Now_renkou = old_int * M_renkou;
                    lab_num2.text = "+" + (old_int - m_nowCount);

                    usd.sliderValue = old_int * M_renkou / (float)m_allRenkou;

                }

                break;
            }
        }

        
    }

    /// <summary>
    /// Shows add2 when either amount cannot cover one more unit, e.g. renkou 1 with M_renkou 2, and
    /// add1 otherwise.
    /// </summary>
    public void CheckAddShow(int renkou,int gold)
    {
        if (renkou < M_renkou || gold < M_gold)
        {
            Spr_add.spriteName = "add2";
        }
        else
        {
            Spr_add.spriteName = "add1";
        }
    }

    /// <summary>
    /// Takes the total capacity, the existing count and a default count; with no hero for M_id, or
    /// morenCount left at -1, it falls back to SetNull. The unit gold price comes from
    /// shibing_jiage at the hero's level.
    /// </summary>
    public void SetInfo(int allRenkou, int nowCount, int morenCount = -1)
    {
        m_allRenkou = allRenkou;
        var hero = PlayerData.GetBlackHero(M_id);
        if (hero == null)
        {
            SetNull();
            return;
        }
        M_gold = shibing_jiage(int.Parse(M_id), (int)hero.BattleData.Level);
        if (morenCount != -1)
        {
            Now_gold = 0;
            Now_renkou = nowCount * M_renkou;

            int dif = morenCount - nowCount;

            // The selection starts at the larger of the default and existing counts.
            old_int = morenCount <= nowCount ? nowCount : morenCount;
            now_int = old_int;

            if (dif <= 0)
            {

                ocp.check_gold_renkou();

                Spr_minus.spriteName = "minus2";

            }
            else
            {
                // Adds the extra units one at a time so check_gold_renkou can judge each; every
                // refused unit is backed out and lowers old_int by one. Example: nowCount 2,
                // morenCount 5 and the third unit refused leaves old_int at 4.
                for (int i = 1; i <= dif; i++)
                {
                    Now_renkou += M_renkou;
                    Now_gold += M_gold;



                    if (ocp.check_gold_renkou())
                    {
                        continue;
                    }
                    else
                    {
                        Now_renkou -= M_renkou;
                        Now_gold -= M_gold;
                        old_int--;
                    }
                }
            }
        }
        else
        {
            SetNull();
            return;
        }

        // Disabled here and re-enabled by SetNull, so the collider is active only in the empty
        // state.
        GetComponent<BoxCollider>().enabled = false;

        m_nowCount = nowCount;

        lab_num1.text = m_nowCount.ToString();
        lab_num2.text = old_int - nowCount <= 0 ? "+0" : "+" +( old_int - nowCount);

        // Integer division already floors: allRenkou 10 with M_renkou 3 gives 4 steps, counts 0 to
        // 3. M_renkou of 0 throws here.
        m_step = Mathf.FloorToInt(allRenkou / M_renkou) + 1;

        usd.numberOfSteps = m_step;

        // The fill marks the existing units' share; the slider marks the selected share.
        Spr_now.fillAmount = (nowCount * M_renkou) / (float)allRenkou;

        usd.sliderValue = old_int <= nowCount ? Spr_now.fillAmount : (old_int * M_renkou) / (float)allRenkou;
    }

    /// <summary>
    /// Shows the empty state; old_int, Now_gold and m_step keep their values.
    /// </summary>
    void SetNull()
    {
        Now_renkou = 0;
        Spr_now.fillAmount = 0;

        m_nowCount = 0;

        lab_num1.text = "0";
        lab_num2.text = "+0";

        usd.sliderValue = 0;
        GetComponent<BoxCollider>().enabled = true;

        Spr_add.spriteName = "add2";
        Spr_minus.spriteName = "minus2";

    }

    /// <summary>
    /// Unit gold price, linear in level for six type ids: type 4100002 at level 3 costs 3 * 5 + 25
    /// = 40; any other id costs 0.
    /// </summary>
    int shibing_jiage(int type, int shibing_level)
    {
        if (type == 4100001)
        {
            return shibing_level * 3 + 17;
        }
        else if (type == 4100002)
        {
            return shibing_level * 5 + 25;
        }
        else if (type == 4100003)
        {
            return shibing_level * 6 + 34;
        }
        else if (type == 4100004)
        {
            return shibing_level * 10 + 50;
        }
        else if (type == 4100005)
        {
            return shibing_level * 20 + 130;
        }
        else if (type == 4100006)
        {
            return shibing_level * 30 + 220;
        }
        return 0;
    }
}
