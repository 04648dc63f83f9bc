//************************************
//聊天界面管理类
//功能：显示聊天界面
//************************************
using UnityEngine;
using System;

public class ChatDataPanel : PopUIPanel
{
	public bool IsMe;
	public UISprite Spr_bg;
	public UIGrid M_grid;
	public UISprite[] Spr_vipLevel;
	public UILabel labName;
	public UILabel labLv;
	public UILabel labTime;
	public UILabel labTalkData;
	public UISprite heroImg;
	public GameObject chatPanel;
	public GameObject RedPoint;

	ChatMessage chatData;

	string uid;

	/// <summary>
	/// Fills one chat entry from a message and stores its uid, message and target panel for
	/// OnClickHeroImg. The VIP badge and bubble style are applied only when the level's VIP config
	/// exists and its Chatui is non-zero.
	/// </summary>
	public void SetChatData ( ChatMessage cm , string lv , string sex , GameObject obj , int vipLevel , bool isRed = false)
	{
		// 聊天拍戏vip等级改变
		VipDataConfigItem config = ConfigManager.GetConfig<VipDataConfigItem>(vipLevel);
		if(config !=null)
		{
			if(config.Chatui != 0)
			{
				M_grid.gameObject.SetActive(true);

			if(vipLevel<10)
			{
				Spr_vipLevel[1].gameObject.SetActive(false);
				Spr_vipLevel[0].spriteName = "VIPIcon_" + vipLevel;
			}
			else
			{
				// Levels of 10 and up use two digit sprites, so level 12 shows VIPIcon_1 followed
				// by VIPIcon_2.
				int decade = Mathf.FloorToInt(vipLevel/10);
				int one = vipLevel%10;
				Spr_vipLevel[0].spriteName = "VIPIcon_" + decade;
				Spr_vipLevel[1].spriteName = "VIPIcon_" + one;
			}
			M_grid.Reposition();
			// 聊天面板
			if(IsMe)
			{
				if(config.Chatui == 1)
				{
					Spr_bg.spriteName = "chat_2";
					Spr_bg.transform.localRotation = new Quaternion(0f,0f,0f,0f);
				}
				else if(config.Chatui == 2)
				{
					Spr_bg.spriteName = "chat_4";
					Spr_bg.transform.localRotation = new Quaternion(0f,0f,0f,0f);
				}
			}
			else
			{
				if(config.Chatui == 1)
				{
					Spr_bg.spriteName = "chat_1";
				}
				else if(config.Chatui == 2)
				{
					Spr_bg.spriteName = "chat_3";
				}
			}
		  }
		}

		labName.text = cm.name;
		labLv.text = lv;
		labTime.text = cm.time;
		labTalkData.text = cm.msg;
		heroImg.spriteName = sex;
		uid = cm.uid;
		chatPanel = obj;
		chatData = cm;

		if(RedPoint)
		{
			RedPoint.SetActive(isRed);
		}
	}
	
	void OnClickHeroImg()
	{
		// Without a uid the tap does nothing. A null league name is passed as empty, and the
		// level, name and portrait are read back from what SetChatData wrote to the labels and
		// sprite.
		if(!String.IsNullOrEmpty(uid))
		{
			var showOther = AppRoot.GetInstance<GameUIManager>();
			var leaguename = string.Empty;
			if(null != chatData.leagueName)
			{
				leaguename = chatData.leagueName;
			}
			showOther.ShowChatTip(labLv.text, labName.text, leaguename, heroImg.spriteName, uid , chatPanel);
		}
	}
}
