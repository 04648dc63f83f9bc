/*
 * Renames the player by spending an item. Show records the current name and the bag index of the
 * rename item. BrtClickConfirm checks the new name and switches to a confirmation view.
 * BrtClickChangeName sends the request, and its reply removes the item, stores the new name and
 * returns to the bag. Show must run before confirming, since m_oldName and m_indix are both set
 * there.
 */
using UnityEngine;

public class ChangeNamePanel : SUIMaskPanel
{
    public UILabel NewName;
    /// <summary>
    /// Scence[0] is the input view and Scence[1] the confirmation view. BrtClickConfirm switches
    /// from the first to the second.
    /// </summary>
    public GameObject[] Scence;
    public UILabel ShowNewName;
    public UILabel ShowOldName;
    public GameObject Bg;

    string m_oldName;
    string m_tmpName;
    /// <summary>
    /// Bag index of the prop with config id 5500101, taken in Show and sent with the rename
    /// request.
    /// </summary>
    int m_indix;
    NetworkManager m_net;
    internal override void Awake()
    {
        base.Awake();
        m_net = AppRoot.GetInstance<NetworkManager>();
    }
    public void Show()
    {
        m_oldName = PlayerData.Name;
        m_indix = PlayerData.GetOnePropByCfgID("5500101").Index;
    }
    public void BrtClickConfirm()
    {
        m_tmpName = NewName.text;
        // An unchanged name is checked before an empty one. Both cases show a localized word and
        // stay on the input view.
        if (m_tmpName == m_oldName)
        {
            GameUIManager cur = AppRoot.GetInstance<GameUIManager>();
            cur.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("ChangeNamePanel.cs_0") + string.Empty);
            return;
        }
        if (m_tmpName == string.Empty)
        {
            GameUIManager cur = AppRoot.GetInstance<GameUIManager>();
            cur.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("ChangeNamePanel.cs_1") + string.Empty);
            return;
        }
        Scence[0].SetActive(false);
        Scence[1].SetActive(true);
        ShowNewName.text = m_tmpName;
        ShowOldName.text = m_oldName;
    }

    public void BrtClickChangeName()
    {
        // Sends the name saved at confirm time, not the current input text.
        StartCoroutine(m_net.CardChangeName(OnChangeNameRes, m_indix.ToString(), m_tmpName));
    }

    void OnChangeNameRes(ChangNameRes res)
    {
        // Counts the rename items before removing one. With 3 held, one is taken from the stack.
        // With 1, the whole entry at m_indix is removed. Both branches then store the name the
        // server returned, show a word, open the bag and close.
        int count = PlayerData.GetCountByCfgID(5500101);
        if (count > 1)
        {
            PlayerData.DelPropByBindex(m_indix,1);
            PlayerData.Name = res.name;
            GameUIManager cur = AppRoot.GetInstance<GameUIManager>();
            cur.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("ChangeNamePanel.cs_2") + string.Empty);
            GameUIManager.Show(EmMainUIBtnFuncType.BagUI);
            Close();
        }
        else
        {
            PlayerData.DelAllPropByIndex(m_indix);
            PlayerData.Name = res.name;
            GameUIManager cur = AppRoot.GetInstance<GameUIManager>();
            cur.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("ChangeNamePanel.cs_3") + string.Empty);
            GameUIManager.Show(EmMainUIBtnFuncType.BagUI);
            Close();
        }
    }

    public void BrtClickClose()
    {
        Close();
    }
    void Update()
    {
        // Hides the background hint once the input has text and shows it again when the input is
        // empty.
        if (NewName.text != string.Empty)
        {
            if (Bg.activeSelf)
            {
                Bg.SetActive(false);
            }
        }
        else
        {
            Bg.SetActive(true);
        }

    }
}
