/*
 * On/off switch made of two sprites. A click greys the other sprite, sets Open and sends
 * "SwitchTo" with itself to Reciver, where SettingPanle acts by this object's name. SetEnable only
 * redraws the greys and leaves Open unchanged.
 */
using UnityEngine;

public class SettingSwitchControl : MonoBehaviour
{
    /// <summary>
    /// 开关开打
    /// </summary>
    public bool Open { get; private set; }

    /// <summary>
    /// 开
    /// </summary>
    public UISprite OnSwitch;
    /// <summary>
    /// 关
    /// </summary>
    public UISprite OffSwitch;
    /// <summary>
    /// 接收者
    /// </summary>
    public GameObject Reciver;

    public void SetEnable(bool tf)
    {
        OnSwitch.Greyed = !tf;
        OffSwitch.Greyed = tf;
    }


    internal void OnSwitchClick(GameObject sender)
    {
        var value = sender.GetComponent<UISprite>();
        // The clicked sprite is ungreyed and the other greyed; a sender that is neither sprite
        // greys both and sets Open to false.
        OnSwitch.Greyed = !(value == OnSwitch);
        OffSwitch.Greyed = !(value == OffSwitch);
        Open = value == OnSwitch;
        if (Reciver != null)
        {
            // SendMessage calls SwitchTo on any component of Reciver that has it.
            Reciver.SendMessage("SwitchTo",this);
        }
    }

    public void OnClickOpenUrl(GameObject sender)
    {
        string url = string.Empty;
        // The link is chosen by the parent's name; any other name leaves url empty.
        if (sender.transform.parent.name == "switch3")
        {
            url = "http://www.publisher.example/en-us/zc/termsofservice.shtml";
        }
        else if (sender.transform.parent.name == "switch4")
        {
            url = "http://www.publisher.example/en-us/zc/privacypolicy.shtml";
        }
        else if (sender.transform.parent.name == "switch5")
        {
            url = "http://game.publisher.example/contract.shtml";
        }
    }
}
