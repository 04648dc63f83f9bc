/*
 * Turns incoming string messages into typed data and hands them to subscribed handlers.
 * OnLoginCallback cleans the text and maps it as JSON to GatLoginInfo, OnQueryShopListCallback
 * splits a delimited list into SkuDetails records, and the other two handlers pass their string on
 * unchanged. Each handler raises its event only when a subscriber exists, so a message that
 * arrives with no subscriber goes nowhere.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GatLoginInfo
{

    public int uid;
    public string uname;
    public string sid;
    public int isGuest;
}

[Serializable]
public class GatQueryShopListInfo
{
    public List<SkuDetails> ShopList;
}
public class SkuDetails
{
    public SkuDetails()
    {
    }
    public string productId { get; set; }//贩卖的产品id
    public string type { get; set; }//售卖类型
    public string price { get; set; }//价格 格式（$3.34 or ￥33.21）
    public int price_amount_micros { get; set; }//这个8位单位价格
    public string price_currency_code { get; set; }//金额符合ISO 4217标准名称
    public string title { get; set; }//贩卖的产品名称
    public string description { get; set; }//贩卖产品描述
}

/// <summary>
/// 平台sdk回调界面
/// </summary>
public class GatMSDKCallBack : MonoBehaviour
{
    //登录的监听类型
    public delegate void LoginCallback(GatLoginInfo info);
    public event LoginCallback OnLoginInfo;
    //购买列表监听类型
    public delegate void QueryShopListCallback(GatQueryShopListInfo info);
    public event QueryShopListCallback OnQueryShopListInfo;
    //购买列表监听类型
    public delegate void NullShopListCallback(string info);
    public event NullShopListCallback OnNullShopListInfo;
    //支付回调监听类型
    public delegate void MelvofenDidPayCallback(string info);
    public event MelvofenDidPayCallback OnMelvofenDidPayInfo;


    /// <summary>
    /// 回调登录信息
    /// </summary>
    /// <param name="msg"></param>
    public void OnLoginCallback(string msg)
    {
        // Removing every backslash unescapes JSON that arrived as an escaped string, and the next
        // two lines unwrap objects quoted as strings, e.g. "{\"uid\":1}" becomes {"uid":1};
        // backslashes inside any string value are stripped too.
        msg = msg.Replace("\\",string.Empty);
        msg = msg.Replace("\"{", "{");
        msg = msg.Replace("}\"", "}");
        GatLoginInfo info = LitJson.JsonMapper.ToObject<GatLoginInfo>(msg, true);
        Debug.Log("OnLoginCallback:" + info.isGuest);
        if (OnLoginInfo!=null)
        {
            OnLoginInfo(info);
        }
    }
    /// <summary>
    /// 返回获取购买信息列表
    /// </summary>
    /// <param name="msg"></param>
    public void OnQueryShopListCallback(string msg)
    {
        Debug.Log("OnQueryShopListCallback:" + msg);
        // Records are split on '_' and fields on ':', in the order
        // productId:type:price:micros:currency:title:description. A record with fewer than seven
        // fields throws IndexOutOfRangeException, and an empty msg still yields one empty record
        // and throws.
        string[] shopinfolist = msg.Split('_');
        int listcount = shopinfolist.Length;
        GatQueryShopListInfo result = new GatQueryShopListInfo();
        result.ShopList = new List<SkuDetails>();
        for (int i = 0; i < listcount; i++)
        {
            string[] shopinfo = shopinfolist[i].Split(':');
            SkuDetails sk = new SkuDetails();
            sk.productId = shopinfo[0];
            sk.type = shopinfo[1];
            sk.price = shopinfo[2];
            // int.Parse throws FormatException on non-numeric text and OverflowException above
            // 2147483647.
            sk.price_amount_micros = int.Parse(shopinfo[3]);
            sk.price_currency_code = shopinfo[4];
            sk.title = shopinfo[5];
            sk.description = shopinfo[6];
            result.ShopList.Add(sk);
        }
        if (OnQueryShopListInfo != null)
        {
            OnQueryShopListInfo(result);
        }
    }

    /// <summary>
    /// Passes msg on without parsing it.
    /// </summary>
    public void OnNullShopListCallback(string msg)
    {
        if(OnNullShopListInfo != null)
        {
            OnNullShopListInfo(msg);
        }
    }

    public void OnMelvofenDidPayCallback(string msg)
    {
        if (OnMelvofenDidPayInfo != null)
        {
            OnMelvofenDidPayInfo(msg);
        }
    }
}
