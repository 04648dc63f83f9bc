/*
 * Drives an arena formation screen in three modes: editing the player's attack line-up against a
 * target, editing the defensive line-up, and showing an opponent's read-only line-up. The set-form
 * methods place hero pieces on named slot boxes, record slot-to-hero pairs in m_vector3S and
 * record hero ids in m_list. AddAllHeros then fills the hero list and greys out ids already
 * placed, so it must run after them. Clicks on list entries, boxes and placed pieces go through
 * three handlers that share the selection fields and redraw the boxes with SetBoxState. Saving
 * turns m_vector3S into a JSON object string; the attack path also fetches the opponent's
 * formation, fills CacheData, sends the attack and loads the battle scene from the reply.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// シミュレーション画面コントロラ
/// </summary>
public class JjcForm : PopUIPanel
{
    //Hero引き出し
    public UIGrid HeroGrid;
    //深紅の駒
    public GameObject Paizi;
    //武将prefab
    public GameObject PrefabWujiang;
    //武将引きドラッグprefab
    public GameObject DragHeroPrefab;
    //武将ドラッグ親GameObject
    public GameObject DragHeroParent;
    //六つ配列箱
    public GameObject Points;
    //六つ配列箱
    public GameObject Points2;
    //武将親GameObject
    public GameObject PrefabWujiangPanle;
    //序列indicator
    public UISprite AttackDirection;
    //序列indicator
    public UISprite DefensiveDirection;
    //敵数
    public GameObject Rival;
    //maximumedit
    public GameObject MForm;
    //sortie
    public UISprite Attack;
    //label
    public UILabel Label;
    //画面puissance
    public UISprite Top;
    //label W
    public UILabel Legion;
    //label team total power
    public UIImageLabel LabTeamPower;
    //label power total power
    public UIImageLabel Power;
    //total power number total power
    public GameObject PowerBox;
    
    /// <summary>
    /// Ids of heroes already on the board. AddHero compares list entries against these to mark them
    /// as placed, so the set-form methods must fill it before AddAllHeros runs.
    /// </summary>
    private List<string> m_list = new List<string>();
    /// <summary>
    /// Holds the uid of the hero most recently placed by SetHeroPoints.
    /// </summary>
    private string m_string;
    /// <summary>
    /// Chooses the save path in OnSaveFormClick: true sends an attack against m_targetuid, false
    /// stores the formation through Save.
    /// </summary>
    private bool m_attack = true;
    /// <summary>
    /// Backing value for NumTeamPower. Pieces add to it when placed and subtract from it when
    /// replaced.
    /// </summary>
    private int m_pw;
    /// <summary>
    /// Uid of the rival passed to ShowMyAttackForm. It is used both to fetch that rival's formation
    /// and to send the attack.
    /// </summary>
    private string m_targetuid;
    /// <summary>
    /// Maps a slot box's GameObject name, such as "[2,1]", to the name of the hero piece standing
    /// on it. Each slot holds at most one hero, and Dictionary.Add throws if a slot is added twice.
    /// </summary>
    private Dictionary<string, string> m_vector3S = new Dictionary<string, string>();
    
    /// <summary>
    /// Every red hero shown in the list, keyed by ModelData.ID. DoAttack uses it to look up each
    /// placed hero, so placed piece names must match these keys.
    /// </summary>
    Dictionary<string, GameData.RedHeroData> m_hero = new Dictionary<string, GameData.RedHeroData>();

    private string m_name;
    private int m_lv;
    private int m_power;
    /// <summary>
    /// Running total of the opponent's fight power, shown in the Power label.
    /// </summary>
    private int m_dfpower;
    private string m_icon;
    private int m_star;
    private string m_uid;
    /// <summary>
    /// List entry currently selected for placement, or null. It is never set at the same time as
    /// m_heroDragPerfeb: selecting one of them clears the other.
    /// </summary>
    private GameObject m_prefabWujiang;
    /// <summary>
    /// Placed piece currently selected for moving or swapping, or null.
    /// </summary>
    private GameObject m_heroDragPerfeb;
    private int m_grade;
    /// <summary>
    /// Body of the JSON object built by DoAttack and Save, without the outer braces.
    /// </summary>
    private string m_form;
    /// <summary>
    /// network
    /// </summary>
    private NetworkManager m_net;
    
    /// <summary>
    /// total power total power
    /// </summary>
    public int NumTeamPower
    {
        get
        {
            // Reading this value lets callers write NumTeamPower += x, which also refreshes the
            // label through the setter.
            return m_pw;
        }
        set
        {
            m_pw = value;
            // Each assignment rewrites the label immediately, so the shown total always matches
            // m_pw.
            LabTeamPower.GetComponent<UIImageLabel>().Text = m_pw.ToString();
        }
    }
    
    /// <summary>
    /// Show my sorties
    /// </summary>
    /// <param name="taruid"></param>
    public void ShowMyAttackForm(string taruid)
    {
        // This label is only a fallback. SetAttackForm replaces it as soon as one cached hero is
        // placed.
        Label.text = "" + LocalizationManager.Instance.GATData.Get("JjcForm.cs_0") + "";
        // Saved here for later: GetTargetForm and DoAttack both send this uid after the player
        // confirms.
        m_targetuid = taruid;
        Attack.spriteName = "JjcForm-3";
        AttackDirection.spriteName = "JjcForm-10";
        DefensiveDirection.gameObject.SetActive(false);
        Top.spriteName = "JjcForm-5";
        // Must run before AddAllHeros so that m_list already holds the placed ids when the list
        // entries are built.
        SetAttackForm();
        AddAllHeros();
    }

    /// <summary>
    /// Set my sortie table
    /// </summary>
    private void SetAttackForm()
    {
        // Rebuilds the board from CacheData.FormHero, the slot-to-hero map that DoAttack stored on
        // the previous attack. When that map is null the board stays empty.
        CacheData cache = AppRoot.GetInstance<CacheData>();
        if (cache.FormHero != null)
        {
            m_vector3S.Clear();
            Points.gameObject.SetActive(true);
            Points2.gameObject.SetActive(false);
            foreach (var go in cache.FormHero)
            {
                GameObject heroPerfeb = Instantiate(DragHeroPrefab) as GameObject;
                FormWujiang perfeb = heroPerfeb.GetComponent<FormWujiang>();

                // Any cache key is used directly as a child name of Points. The keys come from
                // m_vector3S in DoAttack, so they have the "[x,y]" form the boxes use.
                int modelId = (int)cache.FormHero[go.Key].Data.GeneralID;
                perfeb.ShowData((int)cache.FormHero[go.Key].Data.Level, (int)(cache.FormHero[go.Key].BattleData.StarLevel), gameObject, modelId.ToString(), (int)(cache.FormHero[go.Key].BattleData.Power) ,0, true);

                string key = go.Key;
                JjcBoxContrl jb = ObjectHelp.GetChildComponent<JjcBoxContrl>(Points, key);

                // Pieces parented under DragHeroParent are the ones counted by childCount in the
                // save and full-board checks.
                heroPerfeb.transform.parent = DragHeroParent.transform;
                heroPerfeb.transform.position = jb.transform.position;
                heroPerfeb.name = ((int)cache.FormHero[go.Key].Data.GeneralID).ToString();
                m_list.Add(((int)cache.FormHero[go.Key].Data.GeneralID).ToString());
                m_vector3S.Add(jb.name, heroPerfeb.name);
                // Adds each hero's power one at a time. For example, two heroes with powers 1200
                // and 800 raise the total by 2000.
                NumTeamPower += (int)cache.FormHero[go.Key].BattleData.Power;
                Label.text = "" + LocalizationManager.Instance.GATData.Get("JjcForm.cs_1") + "";
            }
            m_attack = true;
        }
    }

    /// <summary>
    /// Show my defensive sorties
    /// </summary>
    /// <param name="jjc"></param>
    public void ShowMyDefForm(Jjc jjc)
    {
        // Calls the Jjc overload of SetForm, chosen by the argument's type, which fills the
        // player's own defence board.
        AttackDirection.spriteName = "JjcForm-12";
        DefensiveDirection.gameObject.SetActive(false);
        Rival.SetActive(false);
        SetForm(jjc);
        AddAllHeros();
    }

    /// <summary>
    /// Show my defensive table
    /// </summary>
    /// <param name="jjc"></param>
    private void SetForm(Jjc jjc)
    {
        // The server sends the form as hero id mapped to a two-number position; level, star and
        // power come from the cached general info for that id.
        CacheData cache = AppRoot.GetInstance<CacheData>();
        m_vector3S.Clear();
        Points.gameObject.SetActive(true);
        Points2.gameObject.SetActive(false);
        Label.text = "" + LocalizationManager.Instance.GATData.Get("JjcForm.cs_2") + "";
        // When the form is null, only the slots are cleared and the label is set. m_attack still
        // ends as false, so saving goes through Save.
        if (jjc.athletic.athleticInfo.form != null)
        {
            foreach (var go in jjc.athletic.athleticInfo.form)
            {
                GameObject heroPerfeb = Instantiate(DragHeroPrefab) as GameObject;
                FormWujiang perfeb = heroPerfeb.GetComponent<FormWujiang>();

                int modelId = int.Parse(go.Key);
                perfeb.ShowData(cache.GeneralInfos[go.Key].level, cache.GeneralInfos[go.Key].star_level, gameObject, modelId.ToString(), cache.GeneralInfos[go.Key].fight_power, 0, true);

                // Builds the box name from the two position numbers, for example {2,1} becomes
                // "[2,1]", which is also the format Save and DoAttack parse back.
                string key = "[" + go.Value[0] + "," + go.Value[1] + "]";
                JjcBoxContrl jb = ObjectHelp.GetChildComponent<JjcBoxContrl>(Points, key);

                heroPerfeb.transform.parent = DragHeroParent.transform;
                heroPerfeb.transform.position = jb.transform.position;
                heroPerfeb.name = go.Key;
                m_list.Add(go.Key);
                m_vector3S.Add(jb.name, heroPerfeb.name);
                // Power here comes from the cached general info, not from battle data as in
                // SetAttackForm.
                NumTeamPower += cache.GeneralInfos[go.Key].fight_power;
            }
        }
        m_attack = false;
    }

    /// <summary>
    /// Show enemy formation
    /// </summary>
    /// <param name="viewInfo"></param>
    /// <param name="form"></param>
    public void ShowEnemyForm(JjcView viewInfo = null, Dictionary<string, int[]> form = null)
    {
        // Passing null skips the indicator and rival changes but still hides Paizi and reaches
        // SetForm.
        if (viewInfo != null)
        {
            AttackDirection.gameObject.SetActive(false);
            DefensiveDirection.spriteName = "JjcForm-11";
            Rival.SetActive(true);
        }
      
        Paizi.SetActive(false);

        // The JjcView argument selects the enemy overload of SetForm.
        SetForm(viewInfo, form);
    }

    /// <summary>
    /// Set enemy formation
    /// </summary>
    /// <param name="viewInfo"></param>
    /// <param name="form"></param>
    private void SetForm(JjcView viewInfo, Dictionary<string, int[]> form = null)
    {
        // Shows the enemy on the second box set, Points2, and leaves Points hidden.
        CacheData cache = AppRoot.GetInstance<CacheData>();
        m_vector3S.Clear();
        Points.gameObject.SetActive(false);
        Points2.gameObject.SetActive(true);

        // The form argument only decides whether anything is drawn; the hero positions themselves
        // are read from viewInfo.info.form.
        if (form != null)
        {
            if (viewInfo.info.form!=null)
            {
                foreach (var go in viewInfo.info.form)
                {
                    GameObject heroPerfeb = Instantiate(DragHeroPrefab) as GameObject;
                    FormWujiang perfeb = heroPerfeb.GetComponent<FormWujiang>();

                    int modelId = int.Parse(go.Key);
                    perfeb.ShowData(viewInfo.generalInfo[go.Key].level, viewInfo.generalInfo[go.Key].star_level, gameObject, modelId.ToString(), viewInfo.generalInfo[go.Key].fight_power, viewInfo.generalInfo[go.Key].god_general_id,false);
                    //Disable collider
                    perfeb.gameObject.GetComponent<Collider>().enabled = false;

                    string key = "[" + go.Value[0] + "," + go.Value[1] + "]";
                    JjcBoxContrl jb = ObjectHelp.GetChildComponent<JjcBoxContrl>(Points2, key);

                    // Enemy pieces go under Points2 rather than DragHeroParent, so
                    // DragHeroParent's child counts and collider loops ignore them.
                    heroPerfeb.transform.parent = Points2.transform;
                    heroPerfeb.transform.position = jb.transform.position;
                    heroPerfeb.name = go.Key;
                    m_list.Add(go.Key);
                    m_vector3S.Add(jb.name, heroPerfeb.name);

                    Label.text = cache.JjcDname + "" + LocalizationManager.Instance.GATData.Get("JjcForm.cs_3") + "";
                    Legion.text = viewInfo.info.league_name != string.Empty ? viewInfo.info.league_name : string.Empty;
                    // Accumulates into m_dfpower, which Power shows once the loop ends.
                    m_dfpower += viewInfo.generalInfo[go.Key].fight_power;

                    Top.spriteName = "JjcForm-6";
                    Attack.gameObject.SetActive(false);
                    Rival.SetActive(true);
                    MForm.SetActive(false);
                }
            }
        }

        Power.Text = m_dfpower.ToString();
        // Hides the player's own power display, leaving only the enemy total.
        LabTeamPower.gameObject.SetActive(false);
        PowerBox.SetActive(false);
        m_attack = false;
    }
    
    /// <summary>
    /// Add all heros
    /// </summary>
    public void AddAllHeros()
    {
        // Sorts by BattleData.Level from highest to lowest, so the highest-level hero appears
        // first in the grid. List.Sort does not keep the order of equal levels.
        List<GameData.RedHeroData> heros = PlayerData.GetAllRedHeros();
        heros.Sort((GameData.RedHeroData x, GameData.RedHeroData y) => {
            if (x.BattleData.Level > y.BattleData.Level)
                return -1;
            else if (x.BattleData.Level < y.BattleData.Level)
                return 1;
            else
                return 0;
            });

        foreach (var item in heros)
        {
            AddHero(item);
            // Dictionary.Add throws on a repeated ID, so this method is meant to run once for each
            // opening of the panel.
            m_hero.Add(item.ModelData.ID, item);
        }
        // Lays out the new entries in the grid after all of them have been added.
        HeroGrid.Reposition();
    }
    
    /// <summary>
    /// Add each hero
    /// </summary>
    /// <param name="hero"></param>
    public void AddHero(GameData.RedHeroData hero)
    {
        GameObject w = Instantiate(PrefabWujiang) as GameObject;
        w.transform.parent = HeroGrid.transform;
        w.transform.localScale = Vector3.one;
        // The local z of -10 is set on every entry added to the grid.
        w.transform.localPosition = new Vector3(0, 0, -10);
        FormWujiangControl wc = w.GetComponent<FormWujiangControl>();
        // Setting Data comes first; the name check below relies on the entry's GameObject name
        // matching a hero id in m_list.
        wc.Data = hero;
        UIForwardEvents uif = w.GetComponent<UIForwardEvents>();
        // Forwards this entry's events to the panel object, whose handlers reach
        // OnPrefabWujiangClick.
        uif.target = PrefabWujiangPanle.transform.gameObject;
        
        if (m_list != null)
        {
            foreach (var item in m_list)
            {
                // Marks an entry as already placed: the overlay sprite is shown and also forwards
                // events, and the entry's own collider is turned off so it cannot be picked again.
                if (wc.name == item)
                {
                    wc.Sprite.gameObject.SetActive(true);
                    UIForwardEvents uiw = wc.Sprite.GetComponent<UIForwardEvents>();
                    uiw.target = PrefabWujiangPanle.transform.gameObject;
                    wc.gameObject.GetComponent<Collider>().enabled = false;
                }
            }
        }
    }

    #region CLick Hero
    
    /// <summary>
    /// Click a hero in the list
    /// </summary>
    /// <param name="obj"></param>
    internal void OnPrefabWujiangClick(GameObject obj)
    {
        FormWujiangControl wf = obj.GetComponent<FormWujiangControl>();
        m_prefabWujiang = obj;
        
        // Clicking the list while a placed piece is selected cancels both selections and gives
        // every placed piece its collider back.
        if (m_heroDragPerfeb != null)
        {
            FormWujiang fwj = m_heroDragPerfeb.GetComponent<FormWujiang>();
            fwj.Effect.SetActive(false);
            fwj.ClickSelf = true;
            m_heroDragPerfeb = null;
            wf.Effect.SetActive(false);
            wf.SetClick();
            wf.SetMask();
            wf.ClickSelf = true;
            m_prefabWujiang = null;
            SetBoxState();
            for (int i = 0; i < DragHeroParent.transform.childCount; i++)
            {
                Transform obc = DragHeroParent.transform.GetChild(i);
                obc.GetComponent<Collider>().enabled = true;
            }
        }
        else
        {
            // ClickSelf false means the entry was not selected yet. Its data is copied into the m_
            // fields that SetHeroPoints reads when a box is clicked.
            if (wf.ClickSelf == false)
            {
                m_name = wf.Hname;
                m_lv = int.Parse(wf.Lv);
                m_icon = wf.Icon;
                m_star = wf.Star;
                m_uid = wf.Uid;
                m_power = wf.Power;
                for (int i = 0; i < DragHeroParent.transform.childCount; i++)
                {
                    Transform obc = DragHeroParent.transform.GetChild(i);
                    // Turns off the placed pieces' colliders so the next click lands on a slot box
                    // instead of a piece.
                    obc.GetComponent<Collider>().enabled = false;
                }
                SetBoxState();
            }
            else
            {
                for (int i = 0; i < DragHeroParent.transform.childCount; i++)
                {
                    Transform obc = DragHeroParent.transform.GetChild(i);
                    obc.GetComponent<Collider>().enabled = true;
                }
                m_prefabWujiang = null;
                SetBoxState();
            }
        }
    }

    /// <summary>
    /// Set the state of the formation boxes
    /// </summary>
    private void SetBoxState()
    {
        //No hero selected
        if (m_prefabWujiang == null)
        {
            // Assumes Points has at least nine child boxes. The loop works by index, not by name.
            for (int i = 0; i < 9; i++)
            {
                Transform tr = Points.transform.GetChild(i);
                UISprite SB = tr.GetComponent<UISprite>();
                // With nothing selected, each box switches between "JjcForm-7" and "JjcForm-8",
                // with the animator and collider on only for "JjcForm-8".
                if (SB.spriteName == "JjcForm-7")
                {
                    SB.spriteName = "JjcForm-8";
                    tr.GetComponent<Animator>().enabled = true;
                    tr.GetComponent<Collider>().enabled = true;
                }
                else
                {
                    tr.GetComponent<Animator>().enabled = false;
                    SB.spriteName = "JjcForm-7";
                    tr.GetComponent<UISprite>().color = new Color(255f, 255f, 255f);
                    tr.GetComponent<Collider>().enabled = false;
                }
                SB.MakePixelPerfect();
            }
        }
        else
        {
            //The formation is already full
            if (DragHeroParent.transform.childCount == 5)
            {
                for (int i = 0; i < 9; i++)
                {
                    Transform tr = Points.transform.GetChild(i);
                    UISprite SB = tr.GetComponent<UISprite>();

                    foreach (var item in m_vector3S)
                    {
                        // A box is compared against each occupied slot and ends on "JjcForm-8"
                        // with its collider on at the first match. A box that matches none ends on
                        // "JjcForm-9" and stays disabled.
                        if (tr.name != item.Key)
                        {
                            SB.spriteName = "JjcForm-9";
                            tr.GetComponent<Collider>().enabled = false;
                        }
                        else
                        {
                            SB.spriteName = "JjcForm-8";
                            tr.GetComponent<Animator>().enabled = true;
                            tr.GetComponent<Collider>().enabled = true;
                            break;
                        }
                    }
                    SB.MakePixelPerfect();
                }
            }
            else
            {
                // With fewer than five placed, every box uses the same switching rule as the
                // no-selection case.
                for (int i = 0; i < 9; i++)
                {
                    Transform tr = Points.transform.GetChild(i);
                    UISprite SB = tr.GetComponent<UISprite>();
                    if (SB.spriteName == "JjcForm-7")
                    {
                        SB.spriteName = "JjcForm-8";
                        tr.GetComponent<Animator>().enabled = true;
                        tr.GetComponent<Collider>().enabled = true;
                    }
                    else
                    {
                        tr.GetComponent<Animator>().enabled = false;
                        SB.spriteName = "JjcForm-7";
                        tr.GetComponent<UISprite>().color = new Color(255f, 255f, 255f);
                        tr.GetComponent<Collider>().enabled = false;
                    }
                    SB.MakePixelPerfect();
                }
            }
        }
    }
    #endregion

    #region Clickbox
    
    /// <summary>
    /// Clickbox
    /// </summary>
    /// <param name="obj"></param>
    internal void OnBoxClick(GameObject obj)
    {
        string slotName = string.Empty;
        //Is a hero from the list selected
        if (m_prefabWujiang != null)
        {
            FormWujiangControl wc = m_prefabWujiang.GetComponent<FormWujiangControl>();
            wc.Effect.SetActive(false);
            wc.SetMask();
            wc.SetClick();
            //If the box is empty, place the hero
            if (!m_vector3S.ContainsKey(obj.name))
            {
                SetHeroPoints(obj);
            }
            else
            {
                //If the box is occupied, remove the original hero and then place the new one
                string gameObjectName = m_vector3S[obj.name];
                FormWujiang fw = ObjectHelp.GetChildComponent<FormWujiang>(DragHeroParent, gameObjectName);
                NumTeamPower -= fw.Power;
                m_vector3S.Remove(obj.name);
                Destroy(fw.gameObject);

                // Enables the replaced hero's list entry again so it can be chosen later.
                FormWujiangControl wfc = ObjectHelp.GetChildComponent<FormWujiangControl>(HeroGrid.gameObject, gameObjectName);
                wfc.ClickSelf = true;
                wfc.Sprite.gameObject.SetActive(false);
                wfc.gameObject.GetComponent<Collider>().enabled = true;
                SetHeroPoints(obj);
            }
        }
        else
        {
            if (m_heroDragPerfeb != null)
            {
                FormWujiang fw = m_heroDragPerfeb.GetComponent<FormWujiang>();
                fw.Effect.SetActive(false);
                fw.ClickSelf = true;
                //If the box is empty, move the hero there
                if (!m_vector3S.ContainsKey(obj.name))
                {
                    m_heroDragPerfeb.transform.position = obj.transform.position;
                    // Looks up the slot the moving piece came from, then re-keys its entry to the
                    // new box.
                    foreach (var item in m_vector3S)
                    {
                        if (item.Value == m_heroDragPerfeb.name)
                        {
                            slotName = item.Key;
                            break;
                        }
                    }
                    m_vector3S.Remove(slotName);
                    m_vector3S.Add(obj.name, m_heroDragPerfeb.name);
                }
                else
                {
                    //If the box is occupied, swap the two heroes
                    string gameObjectName = m_vector3S[obj.name];
                    FormWujiang hg = ObjectHelp.GetChildComponent<FormWujiang>(DragHeroParent, gameObjectName);
                    if (hg != null)
                    {
                        Vector3 position = m_heroDragPerfeb.transform.position;
                        m_heroDragPerfeb.transform.position = hg.transform.position;
                        hg.transform.position = position;

                        foreach (var item in m_vector3S)
                        {
                            if (item.Value == m_heroDragPerfeb.name)
                            {
                                slotName = item.Key;
                                break;
                            }
                        }
                        m_vector3S[obj.name] = m_heroDragPerfeb.name;
                        m_vector3S[slotName] = hg.name;
                    }
                }
                m_heroDragPerfeb = null;
            }
        }
        
        // Gives all placed pieces their colliders back, whichever case ran.
        for (int i = 0; i < DragHeroParent.transform.childCount; i++)
        {
            Transform obc = DragHeroParent.transform.GetChild(i);
            obc.GetComponent<Collider>().enabled = true;
        }
        SetBoxState();
    }

    /// <summary>
    /// Set the specified position
    /// </summary>
    /// <param name="obj"></param>
    private void SetHeroPoints(GameObject obj)
    {
        GameObject heroPerfeb = Instantiate(DragHeroPrefab) as GameObject;
        FormWujiang fw = heroPerfeb.GetComponent<FormWujiang>();
        // Uses the data copied from the list entry in OnPrefabWujiangClick, so that method must
        // run before any call here.
        fw.ShowData(m_lv, m_star, gameObject, m_icon, m_power, 0, true);
        NumTeamPower += m_power;
        heroPerfeb.transform.parent = DragHeroParent.transform;
        heroPerfeb.transform.position = obj.transform.position;
        // The piece is named by uid; m_vector3S, DoAttack and the later AddHero match use that
        // name.
        heroPerfeb.name = m_uid;
        m_string = m_uid;
        m_vector3S.Add(obj.name, m_string);

        // Marks the source entry as placed and clears the list selection.
        FormWujiangControl wf = m_prefabWujiang.GetComponent<FormWujiangControl>();
        wf.Sprite.gameObject.SetActive(true);
        wf.gameObject.GetComponent<Collider>().enabled = false;
        m_prefabWujiang = null;
    }

    #endregion
    
    #region Clickhero
    
    /// <summary>
    /// Clickhero
    /// </summary>
    /// <param name="obj"></param>
    internal void OnDragHeroPrefab(GameObject obj)
    {
        m_heroDragPerfeb = obj;
        FormWujiang fw = obj.GetComponent<FormWujiang>();
        // The first click on an unselected piece selects it for moving or swapping. Otherwise the
        // selection is cleared.
        if (fw.ClickSelf == false)
        {
            m_name = fw.Hname;
            // HLv and Hstar are parsed with int.Parse, which throws if either is not a whole
            // number.
            m_lv = int.Parse(fw.HLv);
            m_star = int.Parse(fw.Hstar);
            for (int i = 0; i < DragHeroParent.transform.childCount; i++)
            {
                Transform obc = DragHeroParent.transform.GetChild(i);
                obc.GetComponent<Collider>().enabled = false;
            }
            Debug.Log("" + LocalizationManager.Instance.GATData.Get("JjcForm.cs_4") + m_name);
        }
        else
        {
            m_heroDragPerfeb = null;
            SetBoxState();
        }
        SetBoxState();
    }
    #endregion

    #region Save the sortie

    /// <summary>
    /// Save the sortie
    /// </summary>
    public void OnSaveFormClick()
    {
        // The defence and enemy views set m_attack to false, so they save through Save. The attack
        // view goes through the count checks below.
        if (!m_attack)
        {
            Save();
        }
        else
        {
            int num = DragHeroParent.transform.childCount;
            if (num != 0)
            {
                // Asks for confirmation only when five or more heroes are owned but fewer than
                // five are placed. With fewer than five owned, the attack goes ahead directly.
                if (HeroGrid.transform.childCount >= 5)
                {
                    if (num < 5)
                    {
                        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();

                        // The confirm dialog shows this text; AckYes continues the attack and
                        // AckNo does nothing.
                        string word = "出陣する武将が５人足りません。出撃しますか？";
                        ui.ShowConfirm(word, AckYes, AckNo);
                    }
                    else
                    {
                        AckYes();
                    }
                }
                else
                {
                    AckYes();
                }

            }
            else
            {
                // With no pieces placed, only a message is shown and nothing is sent.
                GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
                ui.ShowWord("" + LocalizationManager.Instance.GATData.Get("JjcForm.cs_8") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
            }
        }
    }

    /// <summary>
    /// Press "Cancel"
    /// </summary>
    private void AckNo()
    {

    }

    /// <summary>
    /// Press "OK"
    /// </summary>
    private void AckYes()
    {
        // Starts the chain GetTargetForm, OnGetTargetForm, DoAttack, AthleticAttec.
        StartCoroutine(WaitStartAttack());
    }

    /// <summary>
    /// Waiting for their opponents to sortie
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitStartAttack()
    {
        yield return StartCoroutine(GetTargetForm());
    }

    /// <summary>
    /// Obtaining sorties enemy
    /// </summary>
    /// <returns></returns>
    IEnumerator GetTargetForm()
    {
        var net = AppRoot.GetInstance<NetworkManager>();
        // OnGetTargetForm runs as the callback once the rival's formation arrives.
        yield return StartCoroutine(net.ViewRankGeneral(m_targetuid, OnGetTargetForm));
    }

    /// <summary>
    /// Get the enemy's sortie callback
    /// </summary>
    /// <param name="obj"></param>
    void OnGetTargetForm(JjcView obj)
    {
        CacheData cache = AppRoot.GetInstance<CacheData>();
        // Turns off the sortie button's collider so it takes no more clicks after the opponent's
        // formation has arrived.
        Attack.gameObject.GetComponent<Collider>().GetComponent<Collider>().enabled = false;
        // OpponentForm is added to and not cleared here, so it must not already hold these hero
        // ids, or Dictionary.Add throws.
        foreach (var item in obj.info.form)
        {
            CacheData.RoleInformation ri = new CacheData.RoleInformation();
            ri.Point = item.Value;
            if (obj.generalInfo != null)
            {
                // Indexes generalInfo by the same hero id as the form, so every form entry needs a
                // matching general info entry.
                ri.GodID = obj.generalInfo[item.Key].god_general_id;
            }
            cache.OpponentForm.Add(item.Key, ri);
        }
        StartCoroutine(DoAttack());
    }

    /// <summary>
    /// Sortie
    /// </summary>
    /// <returns></returns>
    IEnumerator DoAttack()
    {
        CacheData cache = AppRoot.GetInstance<CacheData>();

        // Clears the cached battle tables before refilling them from the current board.
        cache.MyForm.Clear();
        cache.Model.Clear();
        if (cache.HeroBlood != null)
        {
            cache.HeroBlood.Clear();
        }
        cache.FormHero.Clear();
        m_form = string.Empty;
        int k = 1;
        string modelname = PlayerData.GetPlayerModel();
        foreach (var go in m_vector3S)
        {
            int[] num = new int[2];
            // Reads the digits at string positions 1 and 3 of the slot name, so "[2,1]" gives
            // {2,1}. Only single-digit positions fit this format.
            string num1 = go.Key[1].ToString();
            string num2 = go.Key[3].ToString();
            num[0] = int.Parse(num1);
            num[1] = int.Parse(num2);
            // A placed hero with this exact id also adds the player model under key "A".
            if (go.Value == "4999000")
            {
                cache.Model.Add("A", modelname);
            }

            CacheData.RoleInformation ro = new CacheData.RoleInformation();
            ro.Point = num;
            ro.GodID = PlayerData.GetRedHero(go.Value).God_general_id;
            cache.MyForm.Add(go.Value, ro);
            // A comma follows every entry except the last. Two entries give
            // {"101":[0,1],"102":[2,1]}.
            if (k < m_vector3S.Count)
            {
                m_form += "\"" + go.Value + "\":" + go.Key + ",";
            }
            else
            {
                m_form += "\"" + go.Value + "\":" + go.Key;
            }
            k++;
            GameData.RedHeroData hero = m_hero[go.Value];
            // Stores slot-to-hero pairs in FormHero, which SetAttackForm uses to rebuild this
            // board next time.
            cache.FormHero.Add(go.Key, hero);
        }
        string srt = "{" + m_form + "}";
        // Sends the target rank, target uid and formation string; the reply goes to AthleticAttec.
        yield return StartCoroutine(Network.AthleticAttack(cache.JjcDRank, m_targetuid, srt, AthleticAttec));
    }

    /// <summary>
    /// Sortie返回
    /// </summary>
    /// <param name="jjc"></param>
    void AthleticAttec(ArenaAttckData jjc)
    {
        CacheData cache = AppRoot.GetInstance<CacheData>();
        cache.JjcType = true;
        // If the grade list has no "4999000" key, m_grade keeps its previous value, which starts
        // at 0.
        Dictionary<string, int> gradeList = jjc.result.fightLog.gradeList.B;
        if (gradeList.ContainsKey("4999000"))
        {
            m_grade = gradeList["4999000"];
        }
        string modelname = PlayerData.GetPlayerModel(cache.Sex, m_grade);
        cache.MyWing = jjc.result.wing;
        cache.RivalWing = jjc.result.rival_wing;
        // Adds model "B" next to the "A" entry added in DoAttack; both sit in the table DoAttack
        // cleared.
        cache.Model.Add("B", modelname);
        cache.Arena = jjc.result;
        cache.HeroBlood = jjc.result.fightLog.hpList;
        cache.Name = PlayerData.Name;
        cache.RightName = jjc.result.fightLog.rival_r_name;
        cache.Level = jjc.result.fightLog.rival_level.ToString();
        // Checked before loading the battle. When the opponent's line-up differs, the player is
        // asked to re-enter and no scene loads from here.
        var flag = CheckEnemyFormChanged();
        if (flag)
        {
            GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
            ui.ShowConfirm("" + LocalizationManager.Instance.GATData.Get("JjcForm.cs_9") + "" + LocalizationManager.Instance.GATData.Get("JjcForm.cs_1") + LocalizationManager.Instance.GATData.Get("JjcForm.cs_10") + "", OnReenterJJC, null);
            return;
        }
        if (jjc.result.fightResult == 1)
        {
            // Refreshes the rival list when fightResult is 1; Res ignores the reply.
            StartCoroutine(Network.RefreshRival(Res, "1"));
        }
        GameManager.LoadLevel("Game_Arena", true, false);
    }

    /// <summary>
    /// Re enter the contest
    /// </summary>
    private void OnReenterJJC()
    {
        GameManager.LoadLevel("Game_Jjc", true, true);
    }
    
    /// <summary>
    /// Whether the opponent's sortie was changed
    /// </summary>
    /// <returns></returns>
    private bool CheckEnemyFormChanged()
    {
        CacheData cache = AppRoot.GetInstance<CacheData>();
        Dictionary<string, CacheData.RoleInformation> ri = cache.OpponentForm;
        Dictionary<string, Dictionary<int, int>> dir = cache.HeroBlood;
        foreach (var key in ri.Keys)
        {
            int id;
            if (int.TryParse(key, out id))
            {
                // Every numeric opponent hero id must appear in the "B" hp table of the fight log.
                // A non-numeric id or a missing one counts as changed.
                Dictionary<int, int> destroyedHp = dir["B"];
                if (!destroyedHp.ContainsKey(id)) return true;
            }
            else
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Network error
    /// </summary>
    /// <param name="response"></param>
    public void OnNetRevierError(GameResponseBase response)
    {
        GameManager gm = AppRoot.GetInstance<GameManager>();
        gm.HideCloud();
        LocalizationManager la = AppRoot.GetInstance<LocalizationManager>();
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        // Converts the numeric state to its ErrorMsg enum name and uses that name as the key for
        // the error text.
        string word = la.ErrorData.Get(((ErrorMsg)(response.state)).ToString());
        ui.ShowConfirm(word, OnYes, null);
    }

    /// <summary>
    /// Return to the home
    /// </summary>
    private void OnYes()
    {
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowJjcMain();
    }
    
    /// <summary>
    /// Ranking data
    /// </summary>
    /// <param name="jjc"></param>
    public void Res(JjcRes jjc)
    {
    }

    /// <summary>
    /// Preservation
    /// </summary>
    public void Save()
    {
        // Builds the same JSON object string as DoAttack, but sends it as the saved defence
        // line-up.
        m_form = string.Empty;
        int num = 1;
        int[] num1 = new int[2];
        foreach (var go in m_vector3S)
        {

            string num1s = go.Key[1].ToString();
            string num2s = go.Key[3].ToString();
            // The slot name must have the "[x,y]" single-digit form, or int.Parse throws here.
            num1[0] = int.Parse(num1s);
            num1[1] = int.Parse(num2s);

            if (num < m_vector3S.Count)
            {
                m_form += "\"" + go.Value + "\":" + go.Key + ",";
            }
            else
            {
                m_form += "\"" + go.Value + "\":" + go.Key;
            }
            num++;
        }

        string srt = "{" + m_form + "}";
        // An empty board gives "{}". In that case only a message is shown and nothing is sent.
        if (srt != "{}")
        {
            StartCoroutine(Network.Fight(srt, Fight));
        }
        else
        {
            GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
            ui.ShowWord("" + LocalizationManager.Instance.GATData.Get("JjcForm.cs_11") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
        }
    }

    /// <summary>
    /// network
    /// </summary>
    public NetworkManager Network
    {
        get
        {
            // Looks up the NetworkManager on first use and then reuses the stored one.
            return m_net ?? (m_net = AppRoot.GetInstance<NetworkManager>());
        }

    }

    /// <summary>
    /// Retrieved from
    /// </summary>
    /// <param name="jjc"></param>
    private void Fight(Jjc jjc)
    {
        PlusinUnitySend pu = AppRoot.GetInstance<PlusinUnitySend>();
        
        // Sends m_power to the ranking update, then returns to the arena main view.
        pu.GatUpdateRanking(m_power,"YOUR_LEADERBOARD_ID");
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowJjcMain();
    }

    /// <summary>
    /// Close按钮
    /// </summary>
    public void OnFormColse()
    {
        // Closing discards any unsaved changes and returns to the arena main view.
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowJjcMain();
    }
    #endregion
}
