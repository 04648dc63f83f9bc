using UnityEngine;

/// <summary>
/// 获取sdk平台数据类，发送消息或者监听sdk平台动作
/// </summary>
public class PlusinUnitySend : MonoBehaviour
{
    
    //静态的安卓平台类
    AndroidJavaObject m_jo;
    /// <summary>
    /// Assigned in Start; adding or removing any event below before Start has run, or with no
    /// GatMSDKCallBack child, throws NullReferenceException.
    /// </summary>
    private GatMSDKCallBack m_callBack;

    //列表的已回调方式返回
    public event GatMSDKCallBack.LoginCallback OnLoginInfo
    {
        // Subscribers are stored on the child callback component, not on this object.
        add { m_callBack.OnLoginInfo += value; }
        remove { m_callBack.OnLoginInfo -= value; }
    }
    public event GatMSDKCallBack.QueryShopListCallback OnQueryShopListInfo
    {
        add { m_callBack.OnQueryShopListInfo += value; }
        remove { m_callBack.OnQueryShopListInfo -= value; }
    }
    public event GatMSDKCallBack.NullShopListCallback OnNullShopListInfo
    {
        add { m_callBack.OnNullShopListInfo += value; }
        remove { m_callBack.OnNullShopListInfo -= value; }
    }
    public event GatMSDKCallBack.MelvofenDidPayCallback OnMelvofenDidPayInfo
    {
        add { m_callBack.OnMelvofenDidPayInfo += value; }
        remove { m_callBack.OnMelvofenDidPayInfo -= value; }
    }

    internal void Start()
    {
        m_callBack = GetComponentInChildren<GatMSDKCallBack>();
    }

    public void Init()
    {
        // AndroidJavaClass works only in an Android player.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//引入类文件
        // Init must run before any Gat call, or m_jo is null. Each call invokes a method by name
        // on the current activity, which must define it.
        m_jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//静态对象
    }

    /// <summary>
    /// 登录方法
    /// </summary>
    public void GatLogin()
    {
        m_jo.Call("ApiLogin");//调用方法
    }
    //登出
    public void GatSignOut()
    {
        m_jo.Call("ApiSignOut");
    }

    /// <summary>
    /// 查询商品列表
    /// </summary>
    /// <param name="svrId">服务器id</param>
    /// <param name="strShopId">商店id</param>
    public void GatQueryShopList(string svrId, string strShopId,string mark)
    {
        m_jo.Call("ApiQueryShopList",svrId,strShopId,mark);
    }

    /// <summary>
    /// 购买那个物品
    /// </summary>
    /// <param name="productId">要购买的商品id</param>
    /// <param name="svrId">取到的区间id</param>
    /// <param name="mark">随机串</param>
    /// <param name="level">等级</param>
    public void GatBuyShop(string productId, string svrId, string mark,int level)
    {
        // AndroidJavaObject.Call picks the Java method by argument types, so level must stay an
        // int to match a Java int parameter.
        m_jo.Call("ApiBuyShop", productId,  svrId, mark,level);
    }

    /// <summary>
    /// 显示排行榜
    /// </summary>
    /// <param name="request"></param>
    /// <param name="LEADERBOARD_ID">排行榜ID,编辑上传后得到</param>
    public void GatShowRanking(int request, string LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER")
    {
    }

    /// <summary>
    /// 更新排行榜
    /// </summary>
    /// <param name="power"></param>
    /// <param name="LEADERBOARD_ID">将要更新的排行榜的ID</param>
    public void GatUpdateRanking(int power,string LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER")
    {
    }

    /// <summary>
    /// 显示成就
    /// </summary>
    /// <param name="REQUEST"></param>
    public void GatShowAchievement(int REQUEST)
    {
    }

    /// <summary>
    /// 更新成就
    /// </summary>
    /// <param name="my_achievementID"></param>
    public void GatUpdateAchievement(string my_achievement_id)
    {
    }

    /// <summary>
    /// 游戏BUG反馈
    /// </summary>
	/// <param name="svrID">服务器</param>
    /// <param name="nickname">用户姓名</param>
	/// <param name="version">游戏版本</param>
    public void GatBugReport(string svrID, string nickname, string version)
    {
        m_jo.Call("ApiBugReport",svrID, nickname, version);
    }

    /// <summary>
    /// star评价
    /// </summary>
	/// <param name="svrID">服务器</param>
	/// <param name="nickname">用户姓名</param>
    public void GatPraise(string svrID,string nickname)
    {
        m_jo.Call("ApiPraise", svrID,nickname);
    }



}
