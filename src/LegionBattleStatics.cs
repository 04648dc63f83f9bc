/*
 * Fills an end-of-war results panel from a dictionary of per-legion results keyed by legion name,
 * plus the player's own attack and defence counts. It takes the opponent to be a key other than
 * the player's legion, copies each side's score, counts and reward into labels, then compares the
 * two scores to pick result sprites for both sides. Colse leaves the panel by loading the town
 * scene.
 */
using UnityEngine;
using System.Collections.Generic;
using LinKingLib;

public class LegionBattleStatics : PopUIPanel
{
    public UISprite MyResults;
    public UISprite RivalResults;
    public UILabel MyLegionName;
    public UILabel MyLegionIntegration;
    public UILabel MyLegionReward;
    public UILabel MyLegionNumberOfWar;
    public UILabel MyLegionAttackNumber;
    public UILabel MyAttackNumber;
    public UILabel MyDefendNumber;
    public UILabel EnemyLegionAttackNumber;
    public UILabel EnemyLegionNumberOfWar;
    public UILabel EnemyLegionReward;
    public UILabel EnemyLegionIntegration;
    public UILabel EnemyLegionName;
    string _mylegionname;
    string _enemylegionname;
    #region
    private void Start()
    {

    }

    public void Show(Dictionary<string, EndInfo> end_info, Selfinfo self_info, string enemyname)
    {
        // Opening the results clears both legion-war red-point flags, even when end_info is null
        // and nothing else is filled in.
        RedPointManager redPoint = AppRoot.GetInstance<RedPointManager>();
        redPoint.LegionWarRedPoint = false;
        redPoint.LegionWarStarRedPoint = false;
        if (end_info != null)
        {
            _mylegionname = PlayerData.RoleData.league_name;
            _enemylegionname = null;
            // end_info must contain the player's legion name as a key; any other key becomes the
            // opponent, and if there are several the last one enumerated wins.
            foreach (var kvp in end_info)
            {
                if (kvp.Key != PlayerData.RoleData.league_name)
                { _enemylegionname = kvp.Key; }
            }
            MyLegionName.text = _mylegionname;
            MyLegionIntegration.text = end_info[_mylegionname].jf;
            MyLegionAttackNumber.text = end_info[_mylegionname].atk_count;
            MyLegionNumberOfWar.text = end_info[_mylegionname].m_count;
            MyLegionReward.text = "" + LocalizationManager.Instance.GATData.Get("LegionBattleStatics.cs_0") + "+" + end_info[_mylegionname].l_exp.ToString();
            if (_enemylegionname != null)
            {
                EnemyLegionName.text = _enemylegionname;
                EnemyLegionAttackNumber.text = end_info[_enemylegionname].atk_count;
                EnemyLegionIntegration.text = end_info[_enemylegionname].jf;
                EnemyLegionNumberOfWar.text = end_info[_enemylegionname].m_count;
                EnemyLegionReward.text = "" + LocalizationManager.Instance.GATData.Get("LegionBattleStatics.cs_1") + "+" + end_info[_enemylegionname].l_exp.ToString();
            }
            else
            {
                // With no opponent key only the name label is set, and the opponent's numeric
                // labels keep whatever text they held before.
                EnemyLegionName.text = "" + LocalizationManager.Instance.GATData.Get("LegionBattleStatics.cs_2") + "";
            }
            if (self_info != null)
            {
                MyAttackNumber.text = self_info.atk_count;
                MyDefendNumber.text = self_info.def_count;
            }
            else
            {
                MyAttackNumber.text = "0";
                MyDefendNumber.text = "0";
            }
            #region 比较结果
            // Scores are strings read with int.Parse, so a non-numeric jf throws; for example 120
            // against 90 gives 30 and the player's side gets CombatStatistics08.
            int result1;
            if (_enemylegionname != null)
            { result1 = int.Parse(end_info[_mylegionname].jf) - int.Parse(end_info[_enemylegionname].jf); }
            else
            { result1 = int.Parse(end_info[_mylegionname].jf); }
            if (result1 > 0)
            {
                MyResults.spriteName = "CombatStatistics08";
                RivalResults.spriteName = "CombatStatistics03";
            }
            else if (result1 < 0)
            {
                MyResults.spriteName = "CombatStatistics03";
                RivalResults.spriteName = "CombatStatistics08";
            }
            else
            {
                // A zero with no opponent means the player's own score is zero, which still gets
                // the same pair as a positive margin; a real tie gives both sides
                // CombatStatistics02.
                if (_enemylegionname == null)
                {
                    MyResults.spriteName = "CombatStatistics08";
                    RivalResults.spriteName = "CombatStatistics03";
                }
                else
                {
                    MyResults.spriteName = "CombatStatistics02";
                    RivalResults.spriteName = "CombatStatistics02";
                }
            }
            #endregion
        }
    }

    public void Colse()
    {
        GameManager.LoadLevel("Game_Town2", true, false);
    }

    #endregion
}
