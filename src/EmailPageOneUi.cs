/*
 * Binds one mail to its list row. SetEmailPageOne fills the labels and stores the mail's id,
 * content, attachment, title and expiry on the component. It then colours the row as unread or
 * read and sets the red dot. A click hides the dot when there is nothing to collect, then passes
 * the stored id, content and attachment to DakaiMail on the EmailPanel six ancestors up.
 */
using System;
using UnityEngine;

public class EmailPageOneUi : MonoBehaviour
{
	public UISprite Spr_redPoint;

	public UILabel lab_neirong;

	public UILabel lab_fajianren;

	public UILabel lab_gettime;

	public UILabel lab_remainingDays;

	public GameObject spr_wp;

	public string Id;

	private string m_content;

	public int isRead;

	public Attachment m_att;

	public string M_title;

	public int M_expire_time;

	public bool isCollected;

	public void SetEmailPageOne(int isRead, string neirong, int sendtime, string remainingDays, bool wp, string id, string content, Attachment att, string title, int expire_time)
	{
		DateTime now = DateTime.Now;
		// Seconds since 1970 on the local clock: a tick is 100 ns, so dividing by 10,000,000 gives
		// whole seconds.
		int num = (int)((now.Ticks - DateTime.Parse("1970-01-01 00:00:00").Ticks) / 10000000);
		int num2 = expire_time - num;
		if (num2 <= 0)
		{
			lab_remainingDays.text = "0";
		}
		else
		{
			// Partial days round up: 90,000 seconds left gives 90000/86400 ≈ 1.04, which is shown
			// as 2.
			lab_remainingDays.text = Mathf.CeilToInt((float)num2 / 86400f).ToString();
		}
		M_expire_time = expire_time;
		M_title = title;
		this.isRead = isRead;
		lab_neirong.text = string.Empty + LocalizationManager.Instance.GATData.Get("EmailPageOneUi.cs_0") + ":" + title;
		lab_fajianren.text = "システム";
		DateTime time = MathHelp.GetTime(sendtime.ToString());
		lab_gettime.text = time.ToShortDateString() + " " + time.TimeOfDay;
		spr_wp.SetActive(wp);
		Id = id;
		m_content = content;
		m_att = att;
		// An isRead of 0 means unread; any other value is treated as read.
		if (this.isRead == 0)
		{
			Weidu();
		}
		else
		{
			SetIsRead();
		}
		// Must run after isRead and spr_wp are set, because it reads both.
		SetRedPoint();
	}

	private void SetRedPoint()
	{
		Spr_redPoint.enabled = false;
		if (isRead == 0)
		{
			Spr_redPoint.enabled = true;
		}
		else if (spr_wp.activeSelf)
		{
			Spr_redPoint.enabled = true;
		}
	}

	private void Weidu()
	{
		lab_neirong.color = new Color(0.25f, 0.21f, 0.2f, 1f);
		lab_fajianren.color = new Color(0.1f, 0.62f, 0.9f, 1f);
		lab_gettime.color = new Color(0.4f, 0.36f, 0.33f, 1f);
		lab_remainingDays.color = new Color(255f, 255f, 255f, 1f);
	}

	public void SetIsRead()
	{
		lab_neirong.color = new Color(0.4f, 0.36f, 0.33f, 1f);
		lab_fajianren.color = new Color(0.4f, 0.36f, 0.33f, 1f);
		lab_gettime.color = new Color(0.4f, 0.36f, 0.33f, 1f);
		lab_remainingDays.color = new Color(255f, 255f, 255f, 1f);
	}

	private void OnClick()
	{
		// With no attachment, or one with no items and no general_id, there is nothing left to
		// collect.
		if (m_att == null || (m_att.items == null || m_att.items.Count <= 0) && m_att.general_id == null)
		{
			Spr_redPoint.enabled = false;
		}
		EmailPanel component = base.transform.parent.parent.parent.parent.parent.parent.GetComponent<EmailPanel>();
		component.DakaiMail(Id, m_content, m_att);
	}
}
