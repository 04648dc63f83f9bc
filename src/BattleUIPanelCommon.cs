using GameData;
using UnityEngine;

/// <summary>
/// What the battle screens share: a row of hero buttons (RedGrid) and a row of unit buttons
/// (BlackGrid), filled from Data, and dragging one of them onto the field. Pressing a button
/// (OnHeroBtnPress through its UIButtonMessage) picks it up as Selectbtn and makes a drag object
/// for its unit; releasing it (OnHeroBtnRelease) ends the drag with OnDragEnd, where the screen
/// decides whether the unit may stand there. The screen fills itself the first time it is shown.
/// </summary>
public class BattleUIPanelCommon : PopUIPanel
{
    public UIGrid RedGrid;
    public UIGrid BlackGrid;
    /// <summary>
    /// The button that started the drag in progress.
    /// </summary>
    public GameObject Selectbtn;
    /// <summary>
    /// World units moved per screen unit of drag.
    /// </summary>
    public float DragScale = 0.02f;

    private MonoBehaviour m_battle;
    private BattleUIDataCommon m_data;
    private bool m_inited;

    /// <summary>
    /// The field the screen works on: the running battle (BattleField) or the defence layout
    /// (BattleDefField).
    /// </summary>
    protected MonoBehaviour Battle
    {
        get
        {
            if (m_battle == null)
            {
                m_battle = FindObjectOfType<BattleField>();
            }
            if (m_battle == null)
            {
                m_battle = FindObjectOfType<BattleDefField>();
            }
            return m_battle;
        }
        set { m_battle = value; }
    }

    protected BattleUIDataCommon Data
    {
        get
        {
            if (m_data == null)
            {
                m_data = GetComponent<BattleUIDataCommon>();
                if (m_data == null) m_data = gameObject.AddComponent<BattleUIData>();
            }
            return m_data;
        }
    }

    protected virtual EmState State
    {
        get { return EmState.Prepare; }
    }

    public bool Draging { get; private set; }

    public GameObject DragGo { get; private set; }

    public HeroData DragData { get; private set; }

    /// <summary>
    /// The model config of the unit being dragged, for its attack area.
    /// </summary>
    public ModelConfigItem HeroData
    {
        get { return DragData != null ? DragData.ModelData : null; }
    }

    /// <summary>
    /// True while the drag comes from a button of this screen, not from a unit on the field.
    /// </summary>
    public bool DragFromUI { get; private set; }

    protected override void OnStart()
    {
        base.OnStart();
        InitControls();
    }

    /// <summary>
    /// A screen placed in the level rather than shown by the UI manager fills itself here.
    /// </summary>
    internal void Start()
    {
        InitControls();
    }

    /// <summary>
    /// Fills the data and both rows of buttons, once.
    /// </summary>
    protected void InitControls()
    {
        if (m_inited || !CanInit)
        {
            return;
        }
        m_inited = true;
        OnInitData();
        InitRedHeroControl();
        InitBlackHeroControl();
    }

    /// <summary>
    /// Whether the screen has what it needs to fill itself.
    /// </summary>
    protected virtual bool CanInit
    {
        get { return Battle != null; }
    }

    protected virtual void OnInitData()
    {
    }

    protected virtual void InitRedHeroControl()
    {
    }

    protected virtual void InitBlackHeroControl()
    {
    }

    /// <summary>
    /// A button without a unit (not yet recruited) was pressed.
    /// </summary>
    protected virtual void OnClickEmptyBlackHero(UIHeroData go)
    {
    }

    protected virtual void OnDragStart(GameObject loader)
    {
    }

    /// <summary>
    /// The dragged unit was let go; the base only drops the drag object.
    /// </summary>
    public virtual void OnDragEnd(GameObject go, HeroData herodata, ModelConfigItem modeldata)
    {
        SetDragGO(null, null, true);
    }

    /// <summary>
    /// Starts (go set) or ends (go null) a drag; destroyOld removes the object of the drag that
    /// ends, which a failed placement leaves behind.
    /// </summary>
    protected void SetDragGO(GameObject go, HeroData data, bool destroyOld)
    {
        if (destroyOld && DragGo != null && DragGo != go)
        {
            Destroy(DragGo);
        }
        DragGo = go;
        DragData = data;
        Draging = go != null;
        DragFromUI = go != null;
    }

    internal virtual void OnHeroBtnPress(GameObject sender)
    {
        var ui = sender.GetComponent<UIHeroData>();
        if (ui == null || !ui.Enable)
        {
            return;
        }
        if (ui.Data == null)
        {
            OnClickEmptyBlackHero(ui);
            return;
        }
        Selectbtn = sender;
        var go = new GameObject(ui.Data.ModelName);
        var field = Battle;
        if (field != null)
        {
            go.transform.position = field.transform.position;
        }
        OnDragStart(go);
        SetDragGO(go, ui.Data, true);
    }

    internal virtual void OnDrag(Vector2 delta)
    {
        if (Draging && DragGo != null)
        {
            DragGo.transform.position += new Vector3(delta.x * DragScale, 0f, delta.y * DragScale);
        }
    }

    internal virtual void OnHeroBtnRelease(GameObject sender)
    {
        if (!Draging)
        {
            return;
        }
        OnDragEnd(DragGo, DragData, HeroData);
    }

    /// <summary>
    /// Draws one button for hero in grid: its icon, and the screen handles its press and release.
    /// </summary>
    protected UIHeroData AddHeroButton(UIGrid grid, GameObject prefab, HeroData hero, string name)
    {
        GameObject go = ObjectHelp.AddRow(grid, prefab, name);
        go.transform.localPosition = Vector3.zero;
        foreach (var btn in go.GetComponents<UIButtonMessage>())
        {
            btn.target = gameObject;
        }
        var icon = ObjectHelp.GetChildComponent<UISprite>(go, "icon");
        if (icon != null && hero != null)
        {
            icon.spriteName = hero.Icon;
        }
        var data = go.GetComponent<UIHeroData>();
        if (data == null) data = go.AddComponent<UIHeroData>();
        data.Data = hero;
        data.SetEnable(true);
        grid.Reposition();
        return data;
    }

}
