/*
 * Shows a grid of notice titles and the title and text of the selected notice. Each row is named
 * by its index, so a click turns the row name back into a position in m_notices. If no response
 * has arrived by the first frame after start, the panel asks the network manager for notices and
 * handles them in the same callback. Closing returns to the main UI.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's news: a list of notice titles and the text of the chosen one. Opened with the
/// notices in hand (OnGetNoticeRes) or bare, when it asks the server for them.
/// </summary>
public class NoticePanel : PopUIPanel
{
    public UIGrid TitleGrid;
    public GameObject TitlePrefab;
    public UILabel Lab_title;
    public UILabel Lab_content;

    private readonly List<NoticeData> m_notices = new List<NoticeData>();
    private bool m_got;

    protected override System.Collections.IEnumerator OnWaitStart()
    {
        // Waiting one frame lets a caller that hands over notices right after opening set m_got
        // first, which skips the request.
        yield return null;
        if (!m_got)
        {
            var net = AppRoot.GetInstance<NetworkManager>();
            yield return StartCoroutine(net.GetNotice(OnGetNoticeRes));
        }
    }

    public void OnGetNoticeRes(NoticeRes res)
    {
        m_got = true;
        // Clearing the list and the rows together keeps row i matched to m_notices[i]. A null
        // response leaves both empty.
        m_notices.Clear();
        ObjectHelp.ClearRows(TitleGrid);
        if (res != null && res.notices != null)
        {
            for (int i = 0; i < res.notices.Count; i++)
            {
                var data = res.notices[i].GetNotice();
                m_notices.Add(data);
                GameObject go = ObjectHelp.AddRow(TitleGrid, TitlePrefab, i.ToString(), gameObject, "OnTitleClick");
                // Uses the first label found under the row. If there is none, a label is added to
                // the row's root.
                var label = go.GetComponentInChildren<UILabel>() ?? go.AddComponent<UILabel>();
                label.text = data.Title;
            }
        }
        TitleGrid.Reposition();
        // Shows the first notice. If the list is empty, both labels are blanked.
        ShowNotice(0);
    }

    private void ShowNotice(int index)
    {
        if (index < 0 || index >= m_notices.Count)
        {
            Lab_title.text = string.Empty;
            Lab_content.text = string.Empty;
            return;
        }
        Lab_title.text = m_notices[index].Title;
        // Turns literal backslash-n pairs into line breaks. Null content shows as empty text.
        Lab_content.text = (m_notices[index].Content ?? string.Empty).Replace("\\n", "\n");
    }

    public void OnTitleClick(GameObject sender)
    {
        int index;
        // Rows whose name isn't a number are ignored. Numbers outside the list blank both labels.
        if (int.TryParse(sender.name, out index))
        {
            ShowNotice(index);
        }
    }

    public void OnCloseClick()
    {
        Close();
    }

    protected override void OnClose()
    {
        base.OnClose();
        ShowMainUI();
    }
}
