/*
 * Keeps the client's chat state. It logs the socket in, registers itself as the listener for Chat
 * opcodes, and turns incoming world, guild and private chat messages into stored messages plus
 * dirty flags. NetworkManager delivers messages through OnReciveMsg, which routes Chat codes to
 * OnReciveChatMsg. Each of those branches replaces or prepends the stored data and sets its
 * matching isDirty flag. LineServer marks the player online only on its first call; later calls
 * just set isDirtyCMS.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime;

using UnityEngine;

using GameData;

using LitJson;

	
public class ChatManager : MonoBehaviour, IReciver
{
	private NetworkManager m_net;
	/// <summary>
	/// Set by the first LineServer call and never cleared here. ReConnected logs in again only once
	/// this is true.
	/// </summary>
	private bool m_isLine;

	public ChatMessage chatMessage = new ChatMessage ();


	public ChatMessages chatMessages = new ChatMessages ();


	public ChatMessage chatMessageP = new ChatMessage ();

	public ChatMessage chatMessageG = new ChatMessage ();



	public ChatMessages chatMessageGs =new ChatMessages ();

	public Dictionary<string, List<ChatMessage>> pchatDic = new Dictionary<string, List<ChatMessage>>();

	public ChatMessage ChatMessageF = new ChatMessage();

	public bool isDirtyCM{ get; set; }
	public bool isDirtyCMS{ get; set; }

	public bool isDirtyP{ get; set; }

	public bool isDirtyG{ get; set; }

	public bool isDirtyGs{ get; set; }

	void Awake ()
	{
		this.m_net = AppRoot.GetInstance<NetworkManager>();
	}

	public IEnumerator Connect()
	{
	    // The Chat listener is registered only after a fresh login. If the socket is already
	    // connected, nothing is done.
	    if (this.m_net != null && !this.m_net.SocketConnected)
	    {
	        yield return StartCoroutine(m_net.SocketLogin());
	        this.m_net.AddListenner(EmOpCode.Chat, this);
	    }
	}

    public bool CheckConnected()
    {
        return this.m_net.SocketConnected;
    }

    public IEnumerator ReConnected()
    {
        if (this.m_isLine && !this.m_net.SocketConnected)
        {
            yield return StartCoroutine(m_net.SocketLogin());
        }
        yield return 1;
    }

	public IEnumerator LineServer()
	{
		if (!m_isLine)
		{
			m_isLine = true;
			if (this.m_net != null)
			{
				if (!this.m_net.SocketConnected)
				{
					yield return StartCoroutine(m_net.SocketLogin());
					this.m_net.AddListenner(EmOpCode.Chat, this);
				}
				
				// The online notice is sent on the first LineServer call even when the socket was
				// already connected. The friend list is fetched only when CacheData has no list
				// yet.
				m_net.NetSendMsg(new ChatSendMsg { code = EMChatNetCode.RoleOnline, msg = string.Empty }, true);
				
				CacheData cd =AppRoot.GetInstance<CacheData>();
				if (cd.FriendUidDatas.list == null)
				{
					StartCoroutine(m_net.GetFriendList(OnGetFriendRes));					
				}

	            // The social-state message goes out 1.5 seconds after the online notice. The
	            // friend request runs as its own coroutine, so it may still be pending at that
	            // point.
	            yield return new WaitForSeconds(1.5f);
                m_net.NetSendMsg(new ChatSendMsg { code = EMChatNetCode.PlayerSocialStateIsChange, msg = string.Empty }, true);
			}
		}
		else
		{
			isDirtyCMS = true;
		}
		
	}	

	public void OnReciveMsg (NetMsg msg)
	{
		switch(msg.Code)
		{
		case EmOpCode.Login:
		{
			OnReciveLoginMsg(msg);
		}
			break;
			
		case EmOpCode.Ins:
		{
	
		}
			break;
		case EmOpCode.Friend:
		{
			
		}
			break;
		case EmOpCode.Chat:
		{
			OnReciveChatMsg(msg);
		}
			break;
		case EmOpCode.Heart:
		break;
		// Opcodes other than the five listed throw ArgumentOutOfRangeException. Ins and Friend are
		// accepted and ignored.
		default: throw new ArgumentOutOfRangeException ();
		}
	}
	
	private void OnReciveLoginMsg(NetMsg msg)
	{
        NetReciveMsg login = msg.GetMsg<NetReciveMsg>();
		CheckError (login);
	}

	private void CheckError (NetReciveMsg mm)
	{
		// A tip is shown only for state -19 with a liftBan map holding a "tip" key. Any other
		// reply passes silently.
		if (mm.state == -19 && mm.liftBan != null && mm.liftBan.ContainsKey("tip"))
		{
			AppRoot.GetInstance<GameUIManager>().ShowConfirm(mm.liftBan["tip"]);
		}
	}
	
	private void OnReciveChatMsg(NetMsg msg)
	{
		switch((EmChatCode)msg.SecondCode)
		{
		case EmChatCode.SendChatWorld:
		{
            chatMessage = msg.GetMsg<ChatMessage>();
			CheckError (chatMessage);
			if (chatMessages.message == null) 
			{
				chatMessages.message = new List<ChatMessage> ();
			}
			// The newest message sits at index 0, and the list is trimmed before inserting. At 21
			// entries the one at index 20 is dropped and the new one is inserted, so the list
			// stays at 21.
			if( chatMessages.message.Count >20)  
			{
				chatMessages.message.RemoveAt (20);
			}
			chatMessages.message.Insert (0, chatMessage);			

			isDirtyCM = true;
		}
			break;
		case EmChatCode.SendChatPrivate:
		{
           chatMessageP = msg.GetMsg<ChatMessage>();
			CheckError (chatMessageP);
			
			// Private messages are not stored here. Only the sender's name goes to
			// PlayerData.AddChat, and then the chat red point is rechecked.
			PlayerData.AddChat(chatMessageP.name);

			AppRoot.GetInstance<RedPointManager>().CheckChatRed();
			isDirtyP = true;
		}
			break;
		case EmChatCode.SendChatGuild:
		{
            chatMessageG = msg.GetMsg<ChatMessage>();
			CheckError (chatMessageG);

            if (chatMessageGs.message == null) 
			{
				chatMessageGs.message = new List<ChatMessage> ();
			}
			
			if( chatMessageGs.message.Count >20) 
			{
				chatMessageGs.message.RemoveAt (20);
			}
			chatMessageGs.message.Insert (0, chatMessageG);
			
			isDirtyG = true;
		}
			break;
		case EmChatCode.GetChatWorld:
		{
            // Get replies replace the whole stored list instead of merging with messages already
            // received.
            chatMessages = msg.GetMsg<ChatMessages>();
			CheckError (chatMessages);
			
			isDirtyCMS = true;
		}
			break;
		case EmChatCode.GetChatGuild:
		{
            chatMessageGs = msg.GetMsg<ChatMessages>();
			CheckError (chatMessageGs);

			isDirtyGs = true;
		}
			break;
		case EmChatCode.GetChatPrivate:
		{
			
		}
			break;


		default:
			break;
		}
	}

	private void OnGetFriendRes(FriendRes obj)
	{	
		CacheData cd =AppRoot.GetInstance<CacheData>();
		cd.FriendUidDatas = obj;
	}
		
}
