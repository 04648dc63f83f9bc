/*
 * Tracks which chat channel was picked from a popup list and swaps the channel button's sprite to
 * match.
 */
using UnityEngine;
using System;

public class TownChatPanel : MonoBehaviour
{
    public enum ChatChannel
    {
        World,
        Person,
        Community,
    }
    public ChatChannel Channel { get; private set; }

    private UISprite m_select;
    internal void Awake()
    {
        m_select = transform.Find("leftdown/btnchannel").GetComponent<UISprite>();
    }

    internal void OnPopup(UIPopupListButton sender)
    {
        var name = sender.SelectName;
        if (name.Contains("shijie"))
        {
            Channel = ChatChannel.World;
        }
        else if (name.Contains("siliao"))
        {
            Channel = ChatChannel.Person;
        }
        else if (name.Contains("bangpai"))
        {
            Channel = ChatChannel.Community;
        }
        // The sprite becomes the selected name with every '2' replaced by '3'; unmatched names
        // still change it but keep the old Channel.
        m_select.spriteName = name.Replace('2', '3');
    }
}
