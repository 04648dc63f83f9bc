/*
 * Notice list response. Each Notice can turn its content into a NoticeData, parsing it as JSON
 * when it looks like an object and otherwise wrapping the raw text with the title.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

[Serializable]
public class NoticeRes : GameResponseBase
{
	public NoticeRes()
	{
	}

	public List<Notice> notices { get; set; }
}

[Serializable]
public class Notice
{
	public Notice()
	{
	}

	public int notice_id { get; set; }

	public int time_start { get; set; }

	public int time_end { get; set; }

	public string title { get; set; }

	public string content { get; set; }

	/// <summary>
	/// Content starting with '{' is URL-unescaped, logged and parsed with LitJson; on success Title
	/// comes only from the JSON. If parsing throws, or content is null so StartsWith throws, the
	/// catch falls through to a NoticeData with Content and Title. The unescaped text is written
	/// back to content first, so a failed parse returns the unescaped form, and a later call
	/// unescapes it again.
	/// </summary>
	public NoticeData GetNotice()
	{
		try
		{
			if (content.StartsWith("{"))
			{
				content = WWW.UnEscapeURL(content);
				Debug.Log(content);
				return JsonMapper.ToObject<NoticeData>(content, true);
			}
		}
		catch (Exception)
		{
		}
		var data = new NoticeData();
		data.Content = content;
		data.Title = title;
		return data;
	}
}

[Serializable]
public class NoticeData
{
	public NoticeData()
	{
	}

	public string Title { get; set; }

	public string IconID { get; set; }

	public int IsHot { get; set; }

	public int IsNew { get; set; }

	public double PriceCut { get; set; }

	public string Content { get; set; }

	public string Sign { get; set; }
}
