using System.Collections;
using System.Collections.Generic;
using GameData;
using UnityEngine;

/// <summary>
/// The screen over a running battle: time, the gold, food and base life of both sides, the hero
/// and unit buttons to drag onto the field, the start and give-up buttons. BattleUI talks to it
/// (Init with the battle, SetTime, SetRes, the drag state); what the player placed is read back
/// through Heros, Employs and Pay.
/// </summary>
public class BattleInUIPanel : BattleUIPanelCommon
{
    public GameObject RedHeroBtnPrefab;
    public GameObject BlackHeroBtnPrefab;
    public UILabel Lab_time;
    /// <summary>
    /// Per side, indexed by resource type: 0 base life, 1 gold, 2 food.
    /// </summary>
    public UILabel[] LeftRes;
    public UILabel[] RightRes;
    public UILabel Lab_atkName;
    public UILabel Lab_defName;
    public UILabel Lab_item;
    public GameObject ChangeBtn;
    public GameObject StartBtn;
    public GameObject GiveUpBtn;
    public GameObject ControlPad;
    /// <summary>
    /// Before the battle starts, units may stand only in the first columns of the grid.
    /// </summary>
    public int PrepareColumns = 6;

    private readonly int[,] m_res = new int[2, 3];
    private bool m_control = true;
    private int m_itemCount;

    /// <summary>
    /// The hired hero, once he is placed on the field.
    /// </summary>
    public EmployUse Employs { get; private set; }

    /// <summary>
    /// The heroes placed on the field, with their life and skill points.
    /// </summary>
    public List<SpecialHeroData> Heros { get; private set; }

    /// <summary>
    /// What the player pays for this battle's hired help.
    /// </summary>
    public int Pay { get; protected set; }

    /// <summary>
    /// Items picked up during the battle.
    /// </summary>
    public int ItemCount
    {
        get { return m_itemCount; }
        set
        {
            m_itemCount = value;
            if (Lab_item != null)
            {
                Lab_item.text = value.ToString();
            }
        }
    }

    protected BattleField Field
    {
        get { return Battle as BattleField; }
    }

    public void Init(BattleField battle)
    {
        Battle = battle;
        if (Heros == null)
        {
            Heros = new List<SpecialHeroData>();
        }
        m_control = true;
        InitControls();
        var arg = battle.Arg;
        if (Lab_atkName != null)
        {
            Lab_atkName.text = arg.AtkName + " Lv." + arg.AtkLv;
        }
        if (Lab_defName != null)
        {
            Lab_defName.text = arg.DefName + " Lv." + arg.DefLv;
        }
        if (StartBtn != null)
        {
            StartBtn.SetActive(!battle.GameStart);
        }
    }

    protected override bool CanInit
    {
        get { return Field != null && Field.Arg != null; }
    }

    protected override void OnInitData()
    {
        var units = Field.Arg.Units;
        Data.BlackHeros = units ?? new List<BlackHeroData>();
    }

    protected override void InitRedHeroControl()
    {
        var arg = Field.Arg;
        var heros = new List<RedHeroData>();
        if (arg.Heros != null)
        {
            heros.AddRange(arg.Heros);
        }
        if (arg.Employe != null && !heros.Contains(arg.Employe))
        {
            heros.Add(arg.Employe);
        }
        foreach (var hero in heros)
        {
            AddHeroButton(RedGrid, RedHeroBtnPrefab, hero, hero.BattleData.GeneralID.ToString());
        }
    }

    protected override void InitBlackHeroControl()
    {
        foreach (var unit in Data.BlackHeros)
        {
            AddHeroButton(BlackGrid, BlackHeroBtnPrefab, unit, unit.BattleData.HeroType.ToString());
        }
        UpdateHeroCount(0);
    }

    /// <summary>
    /// Redraws the count on each unit button; a unit with none left can't be dragged.
    /// </summary>
    private void UpdateHeroCount(int type)
    {
        if (BlackGrid == null)
        {
            return;
        }
        foreach (var ui in BlackGrid.GetComponentsInChildren<UIHeroData>())
        {
            var unit = ui.Data as BlackHeroData;
            if (unit == null)
            {
                continue;
            }
            var count = ObjectHelp.GetChildComponent<UILabel>(ui.gameObject, "count");
            if (count != null)
            {
                count.text = unit.BattleData.Count.ToString();
            }
            ui.SetEnable(unit.BattleData.Count > 0);
        }
    }

    public override void OnDragEnd(GameObject go, HeroData herodata, ModelConfigItem modeldata)
    {
        bool ok = false;
        if (go != null && herodata != null && CanOperate())
        {
            var node = go.GetComponent<BattleNode>();
            if (node == null) node = go.AddComponent<BattleNode>();
            ok = Field.UI.TryAddDragNode(herodata, node);
        }
        SetDragGO(null, null, !ok);
        if (!ok)
        {
            return;
        }
        var hero = herodata as RedHeroData;
        if (hero != null)
        {
            // A hero goes onto the field once: his button leaves.
            if (Selectbtn != null)
            {
                Selectbtn.SetActive(false);
                RedGrid.Reposition();
            }
            Heros.Add(new SpecialHeroData { general_id = hero.BattleData.GeneralID, hp = hero.BattleData.HpMax, sp = 0 });
            if (hero == Field.Arg.Employe)
            {
                Employs = new EmployUse { target_general_id = hero.BattleData.GeneralID };
            }
        }
        UpdateHeroCount(0);
    }

    /// <summary>
    /// Whether a unit may stand on grid cell (x, y).
    /// </summary>
    public bool AllowPos(int x, int y)
    {
        if (x < 0 || y < 0)
        {
            return false;
        }
        return Field.GameStart || x < PrepareColumns;
    }

    /// <summary>
    /// Shows the time as mm:ss; during the fight (isgame) it is the red countdown.
    /// </summary>
    public void SetTime(int time, bool isgame)
    {
        if (Lab_time == null)
        {
            return;
        }
        if (time < 0)
        {
            time = 0;
        }
        Lab_time.text = string.Format("{0:D2}:{1:D2}", time / 60, time % 60);
        Lab_time.color = isgame ? Color.red : Color.white;
    }

    public void SetRes(int value, bool isleft, int restype)
    {
        m_res[isleft ? 0 : 1, restype] = value;
        var labels = isleft ? LeftRes : RightRes;
        if (labels != null && restype < labels.Length && labels[restype] != null)
        {
            labels[restype].text = value.ToString();
        }
    }

    public int GetRes(bool isleft, int restype)
    {
        return m_res[isleft ? 0 : 1, restype];
    }

    public void ShowChangeBtn(bool show)
    {
        if (ChangeBtn != null)
        {
            ChangeBtn.SetActive(show);
        }
    }

    public Vector3 GetLbitemPos()
    {
        return Lab_item != null ? Lab_item.transform.position : transform.position;
    }

    public bool CanOperate()
    {
        return m_control && Field != null && !Field.GameOver;
    }

    /// <summary>
    /// Takes the controls away (the battle plays by itself from now on) and waits for the pad
    /// to leave the screen.
    /// </summary>
    public IEnumerator SetControlPadDisable()
    {
        m_control = false;
        SetDragGO(null, null, true);
        if (ControlPad != null)
        {
            ControlPad.SetActive(false);
        }
        yield return new WaitForSeconds(0.3f);
    }

    public void OnStartBtnClick()
    {
        if (Field == null || Field.GameStart)
        {
            return;
        }
        if (StartBtn != null)
        {
            StartBtn.SetActive(false);
        }
        Field.UI.StartBattle();
    }

    public void OnGiveUpBtnClick()
    {
        if (Field != null && !Field.GameOver)
        {
            Field.UI.GiveUp();
        }
    }
}
