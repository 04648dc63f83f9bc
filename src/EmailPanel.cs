/*
 * Runs the in-game mailbox panel. When shown, it requests the mail list and builds one list cell
 * per mail on the inbox page; it can then switch to a detail page that lists a mail's attachments
 * as rows. The checkboxes on the list cells drive select-all, the selected-count label, the delete
 * prompt and batch deletion, which joins the checked ids into one request. Opening a cell goes
 * through DakaiMail, and its read reply leads to InitMail, which fills the detail page and
 * remembers the open row in nowEp and nowReadEmail. Collecting goes through ShouquWp, whose reply
 * applies the rewards to PlayerData, trims the remembered row's attachment and returns to the
 * list. Awake must run first, because every path reads the page and grid references it caches.
 */
using SerData;
using System;
using System.Collections.Generic;
using UnityEngine;
public class EmailPanel : PopUIPanel
{
    /// <summary>
    /// Prefab cloned once per mail into the inbox grid by OnGetEmailListRes; each clone must carry
    /// UIForwardEvents and EmailPageOneUi, and a child checkbox at "btn_gou".
    /// </summary>
    public GameObject page0Control; //第一页 cell
    public GameObject page1Control;
    /// <summary>
    /// Prefab cloned for each attachment line that InitReadMail adds to the page-two table.
    /// </summary>
    public GameObject page2Control; //第二页 cell
    private GameObject m_page0; //第一页
    private GameObject m_page2; //第二页
    private UIGrid m_page0Grid;
    private UITable m_page2Grid;
    private NetworkManager m_net;
    /// <summary>
    /// Holds the number of checked mails as text; ClickClearMailBtn parses it back to an int, so it
    /// must always hold a plain integer.
    /// </summary>
    public UILabel Lab_count1;
    /// <summary>
    /// Read only by OpenReadMail, which switches pages just when this equals 1.
    /// </summary>
    public int nowReadType;

    public UILabel Lab_del_Tip;
    /// <summary>
    /// Id of the mail whose detail is shown, or being requested; it is set by DakaiMail and
    /// compared against EmailPageOneUi.Id in the list cells.
    /// </summary>
    public string NowReadId = "-1";
    public string NowReadContent;
    public Attachment m_att;
    /// <summary>
    /// When false, InitReadMail skips the gold, wine, gold_b2 and honor lines and lists only item
    /// lines.
    /// </summary>
    public bool isChangeReadMail;
    public GameObject ShowDel;
    public UIGrid Grid;
    public NetworkManager Network
    {
        // Looks up NetworkManager on first use and caches it in m_net; later calls reuse the
        // cached reference.
        get { return m_net ?? (m_net = AppRoot.GetInstance<NetworkManager>()); }
    }

    ///
    /// UI显示时需要处理的逻辑
    /// 
    /// <param name="args">传递过来的参数列表</param>
    public override void OnUIShow(object[] args)
    {
        base.OnUIShow(args);
        // Opening the panel always asks the server for a fresh list; the reply is built into cells
        // by OnGetEmailListRes.
        Network.GetEmailList(OnGetEmailListRes, 0, false);
    }

    protected override void OnClose()
    {
        // The main UI is restored before the red point check runs, and base.OnClose runs last.
        ShowMainUI();
        RedPointManager red = AppRoot.GetInstance<RedPointManager>();
        red.CheckEmailRed(); //刷新小红点
        base.OnClose();
    }

    internal override void Awake()
    {
        base.Awake();
        // Both pages are found by fixed hierarchy paths; if the prefab's child names change,
        // FindChild returns null and this line throws.
        m_page0 = gameObject.transform.FindChild("obj/anim/page_shoujianxiang").gameObject;
        m_page2 = gameObject.transform.FindChild("obj/anim/xitong").gameObject;
        m_page0Grid = m_page0.GetChildComponent<UIGrid>("list/Grid");
        m_page2Grid = m_page2.GetChildComponent<UITable>("list/Grid");
    }

    /// <summary>
    /// Set by DakaiMail while a read request is in flight and cleared in OndakaiMailRes; while it
    /// is true, further cell opens are ignored.
    /// </summary>
    private bool isQingqiu;
    /// 领取邮件回调
    /// 
    private void OnGetEmailListRes(EmailRes obj)
    {
        // Mails for which RedPointManager.CheckIsShouqu returns true get no cell, but all mails,
        // skipped ones included, are still passed to PlayerData.AddMails below.
        foreach (Mail item in obj.mails)
        {
            if (RedPointManager.CheckIsShouqu(item.mail_id))
            {
                continue;
            }
            GameObject go = GameObject.Instantiate(page0Control) as GameObject;
            go.transform.parent = m_page0Grid.transform as Transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            // Newer mails get smaller names: send_time 1600000000 gives 98400000000, and
            // 1500000000 gives 98500000000. Both have 11 digits, so comparing the names as strings
            // agrees with comparing them as numbers.
            go.name = (100000000000 - item.send_time).ToString(); //时间是从大到小排序 邮箱是从上到下排序
            UIForwardEvents doubleClickForwardEvents = go.GetComponent<UIForwardEvents>();
            // Events forwarded from the cell go to the grid's parent object rather than to the
            // cell itself.
            doubleClickForwardEvents.target = m_page0Grid.transform.parent.gameObject;

            EmailPageOneUi emailPage = go.GetComponent<EmailPageOneUi>();
            Attachment at = item.attachment;
            bool isAttachment = at != null;
            // The content is passed twice, and the fourth argument is the fixed string "7".
            emailPage.SetEmailPageOne(item.is_read, item.content, item.send_time, "7", isAttachment, item.mail_id, item.content, at, item.title, item.expire_time);
        }

        PlayerData.AddMails(obj); //玩家面板添加邮件数据
        m_page0Grid.Reposition();
        // New cells start unchecked, so the selected count is reset to zero.
        Lab_count1.text = "0";
    }

    /// 清理UIGrid下的小邮件
    /// 
    public void ClearLstData(UIGrid grid)
    {
        // Unity's Destroy removes objects only at the end of the frame, so childCount and
        // GetChild(i) stay valid while this forward loop runs.
        int childCount = grid.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform trans = grid.transform.GetChild(i); Destroy(trans.gameObject);
        }
    }

    /// 全选邮件
    /// 
    public void TottleAllMails()
    {
        UICheckbox check = m_page0.GetChildComponent<UICheckbox>("Spr/btn_clearGou");
        // The select-all checkbox's current state is copied onto every row below.
        bool isChoose = check.isChecked;
        int childCount = m_page0Grid.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform trans = m_page0Grid.transform.GetChild(i);
            UICheckbox checkBox = trans.GetChildComponent<UICheckbox>("btn_gou");
            checkBox.isChecked = isChoose;
        }
        if (isChoose)
        {
            // Counts every child of the grid, including rows that OneClickShouquEmails has
            // deactivated.
            Lab_count1.text = childCount.ToString();
        }
        else
        {
            Lab_count1.text = "0";
        }
    }

    public void OpenReadMail()
    {
        // nowReadType is never set in this class, so unless outside code sets it to 1 this method
        // does nothing.
        if (nowReadType == 1)
        {
            m_page0.SetActive(false);
            m_page2.SetActive(true);
            IsOPenAnother();
        }
    }

    public void CheckReadMail()
    {
        int childCount = m_page0Grid.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            EmailPageOneUi emailPage = m_page0Grid.transform.GetChild(i).GetComponent<EmailPageOneUi>();
            if (emailPage.Id == NowReadId)
            {
                // Setting i to childCount ends the loop after the first cell whose id matches.
                i = childCount;
                // A mail that is already read switches pages at once; an unread one first sends a
                // read request and waits for OnGetReadMailRes.
                if (emailPage.isRead == 1)
                {
                    m_page2.SetActive(true);
                    m_page0.SetActive(false);

                    IsOPenAnother();
                }
                else
                {
                    StartCoroutine(Network.GetReadMail(OnGetReadMailRes, NowReadId));
                }
            }
        }
    }

    private void InitReadMail()
    {
        // The content label is looked up directly under the page-two table; InitMail looks it up
        // under "0/lab_neirong" instead.
        m_page2Grid.transform.GetChildComponent<UILabel>("lab_neirong").text = NowReadContent; //面板添加内容
        if (m_att != null)
        {
            if (isChangeReadMail)
            {
                // Each currency line is added only when its nullable amount is present. The line
                // is named "gold", "wine", "gold_b2" or "tokens", and its text is built from
                // localized prefix and suffix strings around the amount.
                if (m_att.gold != null)   //附件里加内容
                {
                    GameObject go = Instantiate(page2Control) as GameObject;
                    go.transform.parent = m_page2Grid.transform as Transform;
                    go.transform.localScale = Vector3.one;
                    m_page2Grid.Reposition();

                    go.GetChildComponent<UILabel>("lab_name").text = "[FFFFFF]" + LocalizationManager.Instance.GATData.Get("EmailPanel.cs_0") + "[-]" + m_att.gold + "[FFFFFF]" + LocalizationManager.Instance.GATData.Get("EmailPanel.cs_1") + "[-]";
                    go.name = "gold";
                }
                if (m_att.wine != null)
                {
                    GameObject go = Instantiate(page2Control) as GameObject;
                    go.transform.parent = m_page2Grid.transform as Transform;
                    go.transform.localScale = Vector3.one;
                    m_page2Grid.Reposition();

                    go.GetChildComponent<UILabel>("lab_name").text = "[FFFFFF]" + LocalizationManager.Instance.GATData.Get("EmailPanel.cs_2") + "[-]" + m_att.wine + "[FFFFFF]" + LocalizationManager.Instance.GATData.Get("EmailPanel.cs_3") + "[-]";
                    go.name = "wine";
                }
                if (m_att.gold_b2 != null)
                {
                    GameObject go = Instantiate(page2Control) as GameObject;
                    go.transform.parent = m_page2Grid.transform as Transform;
                    go.transform.localScale = Vector3.one;
                    m_page2Grid.Reposition();
                    go.GetChildComponent<UILabel>("lab_name").text = "[FFFFFF]" + LocalizationManager.Instance.GATData.Get("EmailPanel.cs_4") + "[-]" + m_att.gold_b2 + "[FFFFFF]" + LocalizationManager.Instance.GATData.Get("EmailPanel.cs_5") + "[-]";
                    go.name = "gold_b2";
                }
                if (m_att.honor != null)
                {
                    GameObject go = Instantiate(page2Control) as GameObject;
                    go.transform.parent = m_page2Grid.transform as Transform;
                    go.transform.localScale = Vector3.one;
                    m_page2Grid.Reposition();
                    go.GetChildComponent<UILabel>("lab_name").text = "[FFFFFF]" + LocalizationManager.Instance.GATData.Get("EmailPanel.cs_6") + "[-]" + m_att.honor + "[FFFFFF]" + LocalizationManager.Instance.GATData.Get("EmailPanel.cs_7") + "[-]";
                    go.name = "tokens";
                }
            }
            // Item lines are added whether or not isChangeReadMail is set. Each line is named by
            // item_id, and if no PropConfigItem exists for the id, the cloned prefab keeps its
            // default label and icon.
            if (m_att.items != null)
            {
                int childCount = m_att.items.Count;
                for (int i = 0; i < childCount; i++)
                {
                    GameObject go = Instantiate(page2Control) as GameObject;
                    go.transform.parent = m_page2Grid.transform as Transform;
                    go.transform.localScale = Vector3.one;
                    m_page2Grid.Reposition();
                    go.name = m_att.items[i].item_id;
                    PropConfigItem prop = ConfigManager.GetConfig<PropConfigItem>(m_att.items[i].item_id);
                    if (prop != null)
                    {
                        go.GetChildComponent<UILabel>("lab_name").text = prop.Name + "*" + m_att.items[i].count + "[FFFFFF]" + LocalizationManager.Instance.GATData.Get("EmailPanel.cs_8") + "[-]";
                        go.GetChildComponent<UISprite>("spr_icon").spriteName = prop.Icon;
                    }
                }
            }
        }
    }

    private void IsOPenAnother()
    {
        // The loop stops before index 0, so the table's first child is kept and every later child
        // is destroyed.
        int childCount = m_page2Grid.transform.childCount;
        for (int i = childCount - 1; i > 0; i--)
        {
            Transform trans = m_page2Grid.transform.GetChild(i);
            Destroy(trans.gameObject);
        }
        // Invoke looks up InitReadMail by its name as a string, so renaming that method stops this
        // call from finding it. The page is filled one second later, not at once.
        Invoke("InitReadMail", 1);
    }

    private void OnGetReadMailRes(GameResponseBase obj)
    {
        // State 0 counts as success; any other state leaves both the page and the cell unchanged.
        if (obj.state == 0)
        {
            OpenReadMail();
            int childCount = m_page0Grid.transform.childCount; // 父对象的子对象 数量
            for (int i = 0; i < childCount; i++) //找某个子对象
            {
                EmailPageOneUi emailPage = m_page0Grid.transform.GetChild(i).GetComponent<EmailPageOneUi>(); // 如果是当前 父对象下的 某个子对象的脚本相对父对象下的脚本。
                if (emailPage.Id == NowReadId) //判断子对象的脚本下的Id是否和NowReadId相等
                {
                    // Marks only the first cell whose Id matches NowReadId, then returns.
                    emailPage.SetIsRead();
                    return;
                }
            }
        }
    }
    /// <summary>
    /// //一键收邮件
    /// </summary>

    public void CollectMailsWp()
    {
        // Sends NowReadId as the mail whose attachments are collected; the reply goes to
        // OnGetCollectWpRes.
        StartCoroutine(Network.CollectAllWp(OnGetCollectWpRes, NowReadId));
    }

    private void OnGetCollectWpRes(CollectWpRes obj)
    {
        PlayerCost pc = new PlayerCost();
        // PlayerData.Cost is given the received amounts with their signs flipped.
        pc.Gold = -obj.gold;
        pc.Food = -obj.food;
        pc.Ingot = -obj.gold_bond2;
        PlayerData.Cost(pc);
        Transform gold = m_page2Grid.transform.FindChild("gold");
        Transform food = m_page2Grid.transform.FindChild("food");
        Transform gold_bond2 = m_page2Grid.transform.FindChild("gold_bond2");
        if (gold != null)
        {
            Destroy(gold.gameObject);
        }
        if (food != null)
        {
            Destroy(food.gameObject);
        }
        if (gold_bond2 != null)
        {
            Destroy(gold_bond2.gameObject);
        }
        int childCount = m_page2Grid.transform.childCount;
        int itemCount = obj.items != null ? obj.items.Count : 0;
        // Walks backwards through the children and destroys each one whose name equals an item_id
        // in the reply; the inner break stops after the first match for that child.
        for (int i = childCount - 1; i >= 0; i--)
        {
            for (int n = 0; n < itemCount; n++)
            {
                if (m_page2Grid.transform.GetChild(i).name == obj.items[n].item_id)
                {
                    Destroy(m_page2Grid.transform.GetChild(i).gameObject);
                    break;
                }
            }
        }
        if (obj.items != null)
        {
            foreach (var item in obj.items)
            {
                PlayerData.AddProp(item);
            }
        }

        // Asks the table to lay itself out again, since the lines removed above leave gaps.
        m_page2Grid.repositionNow = true;
        Invoke("test", 0.1f);
    }
    /// <summary>
    /// //点击邮箱大按钮，显示清除界面
    /// </summary>
    public void OnClickClearMailsBtn()
    {
        // isAnyOpen records whether any visible row is checked. isAnyWp and isAnyNoRead record
        // whether such a row still shows its btn_wp child or is unread.
        bool isAnyOpen = false;
        bool isAnyWp = false;
        bool isAnyNoRead = false;
        int childCount = m_page0Grid.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform trans = m_page0Grid.transform.GetChild(i);
            UICheckbox gou = trans.GetChildComponent<UICheckbox>("btn_gou");
            // Rows deactivated by OneClickShouquEmails are left out of the scan.
            if (trans.gameObject.activeSelf)
            {
                if (gou.isChecked)
                {
                    isAnyOpen = true;
                    if (gou.transform.parent.FindChild("btn_wp").gameObject.activeSelf)
                    {
                        isAnyWp = true;
                        // Each break leaves as soon as one checked row needs the extra warning, so
                        // later rows are not scanned.
                        break;
                    }
                    else
                    {
                        if (gou.transform.parent.GetComponent<EmailPageOneUi>().isRead == 0)
                        {
                            isAnyNoRead = true;
                            break;
                        }
                    }
                }
                else
                {
                    continue;
                }
            }
        }

        // The delete prompt appears only when at least one visible row is checked. Its lab_des2
        // line is shown just when one of those rows still has btn_wp visible or is unread.
        if (isAnyOpen)
        {
            ShowDel.SetActive(true);
            Transform m_text = ShowDel.transform.FindChild("obj/lab_des2");
            m_text.gameObject.SetActive(isAnyWp || isAnyNoRead);
        }
    }
    /// <summary>
    /// //一键收取
    /// </summary>
    public void OneClickShouquEmails()
    {
        int childCount = m_page0Grid.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform trans = m_page0Grid.transform.GetChild(i);
            UICheckbox gou = trans.GetChildComponent<UICheckbox>("btn_gou");
            if (gou.isChecked)
            {
                Transform parent = m_page0Grid.transform.GetChild(i);
                EmailPageOneUi emailPage = parent.GetComponent<EmailPageOneUi>();
                // A checked row is hidden and its id recorded only if its spr_wp object is active;
                // checked rows without it stay visible.
                if (emailPage.spr_wp.activeSelf)
                {
                    RedPointManager.AddEmailId(emailPage.Id);
                    parent.gameObject.SetActive(false);
                }
            }
            else
            {
                continue;
            }
        }

        RedPointManager red = AppRoot.GetInstance<RedPointManager>();
        if (red != null)
        {
            // This runs once, after all checked rows have been processed, and is skipped if no
            // RedPointManager instance is found.
            red.ShouquEmailList();
        }
    }
    private void BrtClose()
    {
        ShowDel.SetActive(false);
    }
    /// <summary>
    /// //删除按钮
    /// </summary>
    private void BrtDel()
    {
        string removeNeedIds = string.Empty;
        // needAdd stays true until the first checked row is found, which decides whether a
        // separator goes before the next id.
        bool needAdd = true;
        int childCount = m_page0Grid.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform trans = m_page0Grid.transform.GetChild(i);
            UICheckbox gou = trans.GetChildComponent<UICheckbox>("btn_gou");
            if (gou.isChecked)
            {
                if (needAdd)
                {
                    needAdd = false;
                    removeNeedIds = removeNeedIds + m_page0Grid.transform.GetChild(i).GetComponent<EmailPageOneUi>().Id;
                }
                else
                {
                    // Ids are joined with the "、" character, so checked ids 12 and 34 become
                    // "12、34".
                    removeNeedIds = removeNeedIds + "、" + m_page0Grid.transform.GetChild(i).GetComponent<EmailPageOneUi>().Id;
                }
            }
        }

        // If no row was checked, needAdd is still true and no request is sent.
        if (!needAdd)
        {
            StartCoroutine(Network.DeleteMails(OnGetDeleteMailsRes, removeNeedIds));
        }
    }
    /// <summary>
    /// //删除回调
    /// </summary>
    /// <param name="obj"></param>
    private void OnGetDeleteMailsRes(GameResponseBase obj)
    {
        if (obj.state == 0)
        {
            // The select-all box is cleared because the rows it covered are being removed.
            UICheckbox check = m_page0.GetChildComponent<UICheckbox>("Spr/btn_clearGou");
            check.isChecked = false;
            int childCount = m_page0Grid.transform.childCount;
            for (int i = childCount - 1; i >= 0; i--)
            {
                Transform trans = m_page0Grid.transform.GetChild(i);
                UICheckbox gou = trans.GetChildComponent<UICheckbox>("btn_gou");
                // Uses the checkboxes as they are when the reply arrives, so rows checked or
                // unchecked after BrtDel ran are handled by their current state.
                if (gou.isChecked)
                {
                    Transform parent = m_page0Grid.transform.GetChild(i);
                    string id = parent.GetComponent<EmailPageOneUi>().Id;
                    // Each deleted mail is removed from PlayerData by id as well as from the grid.
                    PlayerData.RemoveMail(id);//删除玩家数据中的邮件
                    parent.gameObject.SetActive(false);
                    Destroy(parent.gameObject);
                }
            }
            ShowDel.SetActive(false);
            // Lays out the UIGrid held in the public Grid field, not m_page0Grid.
            Grid.Reposition();
        }
        // Runs whatever the reply state is, so the counter reads 0 even when deletion fails.
        Lab_count1.text = "0";
    }

    public void ClickClearMailBtn(bool isChoose)
    {
        // Unchecking one row also clears the select-all box. The count label is then lowered or
        // raised by one, for example "3" becomes "2" or "4".
        if (!isChoose)
        {
            UICheckbox check = m_page0.GetChildComponent<UICheckbox>("Spr/btn_clearGou");
            check.isChecked = false;
            Lab_count1.text = (int.Parse(Lab_count1.text) - 1).ToString();
        }
        else
        {
            Lab_count1.text = (int.Parse(Lab_count1.text) + 1).ToString();
        }
    }
    /// <summary>
    /// //小cell打开
    /// </summary>
    /// <param name="id"></param>
    /// <param name="m_content"></param>
    /// <param name="att"></param>
    public void DakaiMail(string id, string m_content, Attachment att)
    {
        if (isQingqiu)
        {
            return;
        }
        isQingqiu = true;
        NowReadId = id;
        NowReadContent = m_content;
        // The id, content and attachment are stored on the panel before the request, because
        // OndakaiMailRes and InitMail read them from these fields.
        m_att = att;
        StartCoroutine(Network.GetReadMail(OndakaiMailRes, NowReadId));
    }

    private void OndakaiMailRes(GameResponseBase obj)
    {
        // The in-flight flag is cleared before the state check, so a failed read still lets the
        // user open another cell.
        isQingqiu = false;
        if (obj.state == 0)
        {
            InitMail();
            // PlayerData is marked read only after the server reports success.
            PlayerData.SetEmailIsRead(NowReadId);//玩家面板设置数据
        }
    }

    #region 皮影
    public UIGrid Table_sjx;
    public GameObject Prefab_page2Control;
    /// <summary>
    /// Tracks every attachment row InitMail adds to Table_sjx so that ClearGridTwo can destroy
    /// exactly those rows; it is created on first use.
    /// </summary>
    List<GameObject> Temp_prefab;
    public UISprite Btn_lingqu;
    public UILabel Lab_title;
    public UISprite Spr_sjxBg;
    public UILabel Lab_zengsong;
    /// <summary>
    /// The list cell of the mail last opened by InitMail; UpdateMailAtt trims its attachment after
    /// a collect.
    /// </summary>
    public EmailPageOneUi nowEp;
    public Transform nowReadEmail;
    private void InitMail()
    {
        m_page0.SetActive(false);
        m_page2.SetActive(true);
        if (Temp_prefab == null)
        {
            Temp_prefab = new List<GameObject>();
        }
        UILabel m_label = m_page2Grid.transform.GetChildComponent<UILabel>("0/lab_neirong");
        m_label.text = NowReadContent; //面板添加内容
        // Turns the two-character sequence backslash-n in the mail text into real line breaks.
        m_label.text = m_label.text.Replace("\\n", "\n");
        int childCount = m_page0Grid.transform.childCount; // 父对象的子对象 数量
        // Scans every cell from last to first with no break, so each cell whose Id equals
        // NowReadId adds its own set of attachment rows.
        for (int i = childCount - 1; i >= 0; i--) //找某个子对象
        {
            EmailPageOneUi emailPage = m_page0Grid.transform.GetChild(i).GetComponent<EmailPageOneUi>(); // 如果是当前 父对象下的 某个子对象的脚本相对父对象下的脚本。
            if (emailPage.Id == NowReadId) //判断子对象的脚本下的Id是否和NowReadId相等
            {
                Lab_title.text = emailPage.M_title;
                nowEp = emailPage;
                emailPage.SetIsRead();
                nowReadEmail = m_page0Grid.transform.GetChild(i).transform;
                // With an attachment the collect button uses sprite "19_email"; without one it
                // uses "7_email".
                if (emailPage.m_att != null)
                {
                    Btn_lingqu.spriteName = "19_email";
                    if (emailPage.m_att.gold != null)   //附件里加内容
                    {
                        GameObject go = Instantiate(Prefab_page2Control) as GameObject;
                        go.transform.parent = Table_sjx.transform as Transform;
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero + new Vector3(0, 0, -1);
                        // Which row to add is decided by the cell's attachment fields being
                        // non-null, but the shown amount is read from the panel's m_att set in
                        // DakaiMail.
                        go.GetComponent<EmailPrefab>().Show("5500003", "frame1", m_att.gold.ToString());
                        // The name is taken after parenting, so it counts the new row itself: the
                        // first row added to an empty table is named "1".
                        go.name = Table_sjx.transform.childCount.ToString();
                        go.SetActive(true);
                        Temp_prefab.Add(go);
                    }
                    if (emailPage.m_att.wine != null)
                    {
                        GameObject go = Instantiate(Prefab_page2Control) as GameObject;
                        go.transform.parent = Table_sjx.transform as Transform;
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero + new Vector3(0, 0, -1);
                        go.GetComponent<EmailPrefab>().Show("5500002", "frame1", m_att.wine.ToString());
                        go.name = Table_sjx.transform.childCount.ToString();
                        go.SetActive(true);
                        Temp_prefab.Add(go);
                    }
                    if (emailPage.m_att.gold_b2 != null)
                    {
                        GameObject go = Instantiate(Prefab_page2Control) as GameObject;
                        go.transform.parent = Table_sjx.transform as Transform;
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero + new Vector3(0, 0, -1);
                        go.GetComponent<EmailPrefab>().Show("5500001", "frame1", m_att.gold_b2.ToString());
                        go.name = Table_sjx.transform.childCount.ToString();
                        go.SetActive(true);
                        Temp_prefab.Add(go);
                    }
                    if (emailPage.m_att.honor != null)
                    {
                        GameObject go = Instantiate(Prefab_page2Control) as GameObject;
                        go.transform.parent = Table_sjx.transform as Transform;
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero + new Vector3(0, 0, -1);
                        go.GetComponent<EmailPrefab>().Show("5500030", "frame1", m_att.honor.ToString());
                        go.name = Table_sjx.transform.childCount.ToString();
                        go.SetActive(true);
                        Temp_prefab.Add(go);
                    }
                    if (emailPage.m_att.items != null)
                    {
                        // The loop count comes from the cell's attachment, while each id and count
                        // is read from the panel's m_att.items at the same index.
                        int childCount2 = emailPage.m_att.items.Count;
                        for (int n = 0; n < childCount2; n++)
                        {
                            GameObject go = Instantiate(Prefab_page2Control) as GameObject;
                            go.transform.parent = Table_sjx.transform as Transform;
                            go.transform.localScale = Vector3.one;
                            go.transform.localPosition = Vector3.zero + new Vector3(0, 0, -1);
                            PropConfigItem prop = ConfigManager.GetConfig<PropConfigItem>(m_att.items[n].item_id);
                            if (prop != null)
                            {
                                // Items whose id begins with the four characters "4200" use the
                                // "framepis" frame; all others use "frame" followed by the item's
                                // Grade.
                                if (m_att.items[n].item_id.Substring(0, 4) == "4200")
                                {
                                    go.GetComponent<EmailPrefab>().Show(prop.Icon, "framepis", m_att.items[n].count.ToString());
                                }
                                else
                                {
                                    go.GetComponent<EmailPrefab>().Show(prop.Icon, "frame" + prop.Grade, m_att.items[n].count.ToString());
                                }
                            }
                            go.name = Table_sjx.transform.childCount.ToString();
                            go.SetActive(true);
                            Temp_prefab.Add(go);
                        }
                    }
                    // The general is shown with a fixed "frame6" frame and a count of 1, and it is
                    // looked up as a PropConfigItem.
                    if (emailPage.m_att.general_id != null)
                    {
                        GameObject go = Instantiate(Prefab_page2Control) as GameObject;
                        go.transform.parent = Table_sjx.transform as Transform;
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero + new Vector3(0, 0, -1);
                        PropConfigItem model = ConfigManager.GetConfig<PropConfigItem>(emailPage.m_att.general_id);
                        if (model != null)
                        {
                            go.GetComponent<EmailPrefab>().Show(model.Icon, "frame6", "1");
                        }
                        go.name = Table_sjx.transform.childCount.ToString();
                        go.SetActive(true);
                        Temp_prefab.Add(go);
                    }
                }
                else
                {
                    Btn_lingqu.spriteName = "7_email";
                }
            }
        }
        // The table is laid out once after every row has been added, and then PgOneTOpgTwo sizes
        // the background for it.
        Table_sjx.Reposition();
        PgOneTOpgTwo();
    }
    /// <summary>
    ///第一页 返回第二页
    /// </summary>
    private void PgOneTOpgTwo()
    {
        m_page2Grid.Reposition();
        int num = Table_sjx.transform.childCount;
        // With fewer than two rows, the background sprite and Lab_zengsong are hidden. With more
        // than five rows, the background is scaled to height 260; otherwise it is scaled to 150.
        if (num < 2)
        {
            Spr_sjxBg.gameObject.SetActive(false);
            Lab_zengsong.enabled = false;
        }
        else
        {
            Spr_sjxBg.gameObject.SetActive(true);
            Lab_zengsong.enabled = true;
            if (num > 5)
            {
                Spr_sjxBg.transform.localScale = new Vector3(477, 260, 1);
            }
            else
            {
                Spr_sjxBg.transform.localScale = new Vector3(477, 150, 1);
            }
        }
        m_page2Grid.Reposition();
    }
    /// <summary>
    ///第2页 返回第1页
    /// </summary>
    private void PgTwoTOpgOne()
    {
        // Puts the page-two table back at a fixed local position before the pages are swapped, so
        // the next opened mail starts from that position.
        m_page2Grid.transform.localPosition = new Vector3(-239, 191.5f, 0);
        m_page0.SetActive(true);
        m_page2.SetActive(false);
    }
    /// <summary>
    ///邮件一键收取
    /// </summary>
    public void ShouquWp()
    {
        // Uses the same request as CollectMailsWp, but the reply goes to OnshouquwpRes.
        StartCoroutine(Network.CollectAllWp(OnshouquwpRes, NowReadId));
    }

    private void OnshouquwpRes(CollectWpRes obj)
    {
        if (obj.general != null)
        {
            GameData.RedHeroData m_hero = PlayerData.GetRedHero(obj.general.general_id);
            // The general from the reply is added to PlayerData only if no RedHeroData with its id
            // exists yet. The get-hero panel is shown in either case, as long as a ModelConfigItem
            // is found.
            if (m_hero == null)
            {
                GameData.RedHeroBattleData m_h = new GameData.RedHeroBattleData(obj.general);
                PlayerData.AddHero(new GameData.RedHeroBattleData[] { m_h });
            }
            ModelConfigItem m_m = ConfigManager.GetConfig<ModelConfigItem>(obj.general.general_id);
            if (m_m != null)
            {
                GameUIManager guiManager = AppRoot.GetInstance<GameUIManager>();
                guiManager.ShowGetHeroPanel(m_m.DefaultModel, null, obj.general.general_id, null, false);
            }
        }
        Debug.Log(PlayerData.RoleData.tokens);
        PlayerCost pc = new PlayerCost();
        pc.Gold = -obj.gold;
        pc.Food = -obj.food;
        // This handler reads gold_bond from the reply, while OnGetCollectWpRes reads gold_bond2.
        pc.Ingot = -obj.gold_bond;
        PlayerData.Cost(pc);
        // The attachment rows are destroyed before UpdateMailAtt and PgTwoTOpgOne run, so the
        // detail page is empty when the list page comes back.
        ClearGridTwo();//清空附件
        if (obj.items != null)//这是添加物品到玩家面板里
        {
            foreach (var item in obj.items)
            {
                PlayerData.AddProp(item);
            }
        }
        UpdateMailAtt(obj);
        PgTwoTOpgOne();
        // The reply is passed to PlayerData under the current mail's id after the list cell has
        // been updated.
        PlayerData.SetEmailAttachment(NowReadId, obj);//这是收取到玩家面板
        #region 卡牌
        // When is_general is 1, the first item whose id begins with "4200" opens a get-hero panel,
        // and the break stops after that one item. The id is also parsed as an int, so it must be
        // numeric.
        if (obj.is_general == 1 && obj.items != null)
        {
            foreach (var item in obj.items)
            {
                if (item.item_id.Substring(0, 4) == "4200")
                {
                    ModelConfigItem model = ConfigManager.GetConfig<ModelConfigItem>(item.item_id);
                    if (model != null)
                    {
                        AppRoot.GetInstance<GameUIManager>().ShowGetHeroPanel(model.DefaultModel, null, int.Parse(item.item_id), null, true);
                    }
                    break;
                }
            }
        }
        #endregion
    }

    private void UpdateMailAtt(CollectWpRes obj)
    {
        // Every path through this method ends with the remembered row's btn_wp hidden and its red
        // point off, except when items remain in the attachment after trimming.
        if (nowEp != null)
        {
            nowEp.isRead = 1;
            if (nowEp.m_att != null)
            {
                // Clearing general_id stops InitMail from adding the general row when this cell is
                // opened again.
                if (nowEp.m_att.general_id != null)
                {
                    nowEp.m_att.general_id = null;
                }
                bool isShowWord = false;
                // The amounts are nullable, so a null amount compares as not greater than 0; only
                // a positive amount shows the cs_10 message.
                if (nowEp.m_att.gold > 0 || nowEp.m_att.wine > 0 || nowEp.m_att.gold_b2 > 0 || nowEp.m_att.honor > 0)
                {
                    isShowWord = true;
                    AppRoot.GetInstance<GameUIManager>().ShowWord("[FFFFFF]" + LocalizationManager.Instance.GATData.Get("EmailPanel.cs_10") + "[-]");
                }
                // All four currency amounts are cleared, whatever values were shown.
                nowEp.m_att.gold = null;
                nowEp.m_att.wine = null;
                nowEp.m_att.gold_b2 = null;
                nowEp.m_att.honor = null;
                if (nowEp.m_att.items != null)
                {

                    int nowAttCount = nowEp.m_att.items.Count;

                    if (obj.items != null)
                    {
                        int objCount = obj.items.Count;
                        // Removes from the cell's attachment each item whose item_id appears in
                        // the reply, scanning backwards so that RemoveAt does not shift entries
                        // not yet checked.
                        for (int i = nowAttCount - 1; i >= 0; i--)
                        {
                            for (int k = objCount - 1; k >= 0; k--)
                            {
                                if (nowEp.m_att.items[i].item_id == obj.items[k].item_id)
                                {
                                    nowEp.m_att.items.RemoveAt(i);
                                    break;
                                }
                            }
                        }
                        // Once no items remain, the row is treated as fully collected. The cs_11
                        // message is shown only if the cs_10 message was not already shown above.
                        if (nowEp.m_att.items.Count == 0)
                        {
                            nowReadEmail.FindChild("btn_wp").gameObject.SetActive(false);
                            nowReadEmail.GetComponent<EmailPageOneUi>().Spr_redPoint.enabled = false;
                            if (!isShowWord)
                            {
                                AppRoot.GetInstance<GameUIManager>().ShowWord("[FFFFFF]" + LocalizationManager.Instance.GATData.Get("EmailPanel.cs_11") + "[-]");
                            }
                        }
                    }
                }
                else
                {
                    nowReadEmail.FindChild("btn_wp").gameObject.SetActive(false);
                    nowReadEmail.GetComponent<EmailPageOneUi>().Spr_redPoint.enabled = false;
                }
            }
            else
            {
                nowReadEmail.FindChild("btn_wp").gameObject.SetActive(false);
                nowReadEmail.GetComponent<EmailPageOneUi>().Spr_redPoint.enabled = false;
            }
        }
        else
        {
            nowReadEmail.FindChild("btn_wp").gameObject.SetActive(false);
            nowReadEmail.GetComponent<EmailPageOneUi>().Spr_redPoint.enabled = false;
        }
    }

    private void ClearGridTwo()
    {
        if (Temp_prefab != null)
        {
            int num = Temp_prefab.Count;
            for (int i = num - 1; i >= 0; i--)
            {
                // Only the rows recorded in Temp_prefab are destroyed; other children of Table_sjx
                // are left alone. The list is then emptied so the next InitMail starts with no
                // recorded rows.
                Destroy(Temp_prefab[i].gameObject);
            }
            Temp_prefab.Clear();
        }
    }
    public void CloseGridTwo()
    {
        // Clears the attachment rows first and then returns to the list page, the same order
        // OnshouquwpRes uses.
        ClearGridTwo();
        PgTwoTOpgOne();
    }
    #endregion
}
