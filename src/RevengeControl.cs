/*
 * A list row for a HateData entry: Awake caches its child widgets once, and ShowData fills them
 * and keeps the entry's attack_uid. When the button named btn_fc is pressed, OnBtnDown starts a
 * network coroutine with that Uid. OnGetRevengeInfo then passes the returned search result to the
 * plunder UI in Revenge mode. ShowData must run after Awake, because it writes to the widgets that
 * Awake cached.
 */
using UnityEngine;

public class RevengeControl : MonoBehaviour {

    private UISprite m_spheadframe;
    private UISprite m_sphead;
    private UISprite m_splistbg;
    private GameObject m_bad;
    private UIImageLabel m_lbkill;
    private UILabel m_lbgold;
    private UILabel m_lbfood;
    private UILabel m_lblv;
    private UILabel m_lbname;
    private UILabel m_lbpower;
    private UILabel m_lb1;
    private UILabel m_lb2;
    private UILabel m_lb3;
    private UILabel m_lb4;
    private UILabel m_lb5;
    bool m_isBad;
    /// <summary>
    /// Holds the attacker uid from the last ShowData call and is null until then; it is the value
    /// sent with the revenge request.
    /// </summary>
    public string Uid { get; private set; } 

    internal void Awake()
    {
        m_spheadframe = ObjectHelp.GetChildComponent<UISprite>(gameObject, "btn_head");
        m_sphead = ObjectHelp.GetChildComponent<UISprite>(gameObject, "headicon");
        m_splistbg = ObjectHelp.GetChildComponent<UISprite>(gameObject, "listBg");
        // The prefab must have a direct child named bad, because Transform.Find returns null
        // otherwise and reading gameObject from that null throws.
        m_bad = transform.Find("bad").gameObject;
        m_lbkill = ObjectHelp.GetChildComponent<UIImageLabel>(gameObject, "killnum/num");
        m_lbgold = ObjectHelp.GetChildComponent<UILabel>(gameObject, "lbgold");
    	m_lbfood = ObjectHelp.GetChildComponent<UILabel>(gameObject, "lbfood");
    	m_lblv = ObjectHelp.GetChildComponent<UILabel>(gameObject, "lblv");
    	m_lbname = ObjectHelp.GetChildComponent<UILabel>(gameObject, "lbname");
    	m_lbpower = ObjectHelp.GetChildComponent<UILabel>(gameObject, "lbpower");
    	m_lb1 = ObjectHelp.GetChildComponent<UILabel>(gameObject, "lb1");
    	m_lb2 = ObjectHelp.GetChildComponent<UILabel>(gameObject, "lb2");
    	m_lb3 = ObjectHelp.GetChildComponent<UILabel>(gameObject, "lb3");
    	m_lb4 = ObjectHelp.GetChildComponent<UILabel>(gameObject, "lb4");
    	m_lb5 = ObjectHelp.GetChildComponent<UILabel>(gameObject, "lb5");
    }

    public void ShowData(HateData hateData, bool isbad)
    {
        m_isBad = isbad;
        Uid = hateData.attack_uid;
        m_bad.SetActive(isbad);
        // A true flag picks the variant-1 frame and list background; false picks variant 2.
        m_spheadframe.spriteName = !isbad ? "headicon2" : "headicon1";
        m_splistbg.spriteName = !isbad ? "fuchoulist2" : "fuchoulist1";
        // The head sprite name is built from the sex value, so sex 2 gives p2.
        m_sphead.spriteName ="p"+ hateData.attack_sex;
        // The kill count is written through UIImageLabel's Text property rather than the UILabel
        // text field used for the other values.
        m_lbkill.Text = hateData.re_attack_count.ToString();
        m_lbgold.text = hateData.golds.ToString();
        m_lbfood.text = hateData.foods.ToString();
        m_lblv.text = hateData.attack_level.ToString();
        m_lbname.text = hateData.attack_name;
        m_lbpower.text = hateData.attack_fight_power.ToString();
    }



    internal void OnBtnDown(GameObject sender)
    {

        NetworkManager network = AppRoot.GetInstance<NetworkManager>();
        // The switch dispatches on the pressed GameObject's name, and any name other than btn_fc
        // does nothing.
        switch (sender.name)
        {
            case "btn_fc":
                // The request runs as a coroutine on this component, so it stops if this row's
                // GameObject is deactivated or destroyed first.
                StartCoroutine(network.GetRoleBattleDataRequire(Uid, OnGetRevengeInfo));
                break;
        }
    }

    private void OnGetRevengeInfo(SerData.PvPSearchRes obj)
    {
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        gui.ShowPlunder(obj,EmPVPType.Revenge,null);
    }
}
