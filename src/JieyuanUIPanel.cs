/*
 * Drives the detail panel for one hero's bonding. It shows the current bonding attribute, lets the
 * player roll a new one either with a bag item (type 1) or, from VIP level 8, by spending 200
 * Ingot (type 2), and then apply or remove it. Each action sends a network request whose callback
 * updates the cached YuanInfo fields and redraws through JieYuanUIState. JieYuanType remembers
 * which roll produced refreshyuaninfo, so applying sends the same type. One confirm box serves
 * both the better-roll prompt and the removal prompt, and isjiechuclick tells them apart.
 */
using System;
using UnityEngine;
using GameData;
public class JieyuanUIPanel : SUIMaskPanel {
    public UITexture HeroPic;
    public UISprite HeroName;
    public UISprite JieYuanDan;
    public UISprite JieYuanDanFrame;
    public GameObject DeLYuanGrey;
    public GameObject DeLYuanGreen;
    public GameObject RepYuanGrey;
    public GameObject RepYuanGreen;
    public GameObject NorYuanGrey;
    public GameObject NorYuanGreen;
    public GameObject JingYuanGrey;
    public GameObject JingYuanGreen;

    public UILabel CurYuanBuff;
    public UILabel RepYuanBuff;
    public UILabel CurYuanDes;
    public UILabel RepYuanDes;
    public UILabel NeedPropDes;
    public UILabel ComfirmRefreshWord;
    public UILabel WujiangName;
    public UILabel JieYuanDanNum;
    public UILabel JingYuanDes;
    public GameObject JingYunaVipLim;
    public GameObject CurYuanObj;
	public GameObject RepYuanObj;//生成时的动画GameObject
    bool IsCreat;
    /// <summary>
    /// The hero's current bonding attribute. It is null when the hero is not bonded.
    /// </summary>
    YuanInfo curyuaninfo;
    /// <summary>
    /// The last rolled attribute that has not been applied. It is null until a roll succeeds and
    /// again after an apply or a removal.
    /// </summary>
    YuanInfo refreshyuaninfo;
    /// <summary>
    /// 0 before any roll, 1 after an item roll and 2 after an Ingot roll. It is sent with the apply
    /// request.
    /// </summary>
    byte JieYuanType;
    int hero_genid;
    RedHeroData curherodata;
    public GameObject ComfirmObj;
    private bool isvipenough;
    /// <summary>
    /// Frame numbers of the last Ingot roll and the last item roll. Each one limits its button to
    /// one press per 30 frames.
    /// </summary>
    private int highrefreshdelta = 0;
    private int lowrefreshdelta = 0;
    /// <summary>
    /// True while the confirm box is asking about removal rather than about applying a roll.
    /// </summary>
    private bool isjiechuclick = false;
    private bool hasjieyuan = false;
    private bool HasJieYuanDan = false;
    public void ShowInfo(YuanInfo info, bool isjieyuan, RedHeroData herodata) {
        curyuaninfo = info;
        curherodata = herodata;
        // Hides a confirm box left open from earlier use before drawing the state.
        ComfirmObj.SetActive(false);
        JieYuanUIState(isjieyuan,info);
    }

    /// <summary>
    /// 结缘界面状态
    /// </summary>
    /// <param name="hasjie">结缘与否</param>
    private void JieYuanUIState(bool hasjie,YuanInfo info) {
        hasjieyuan = hasjie;
        curyuaninfo = info;
        // Reads curherodata, so ShowInfo must assign it before this call.
        Texture herotex = Resources.Load("HeroImage/" + curherodata.ModelName) as Texture;
        HeroPic.mainTexture = herotex;
        WujiangName.text = curherodata.ModelData.Name;
        // When the hero is not bonded, curyuaninfo is cleared even if info was passed, so
        // IsBuffTips applies its unbonded rule.
        if (hasjie) {
            CurYuanDes.text = LocalizationManager.Instance.GATData.Get("JieyuanUIPanel.cs_0") + PlayerData.GetProText(info.pro);
            CurYuanBuff.text = PlayerData.ConverColerText(info.color) + "+" + info.value + "%";
            DeLYuanGrey.SetActive(false);
            DeLYuanGreen.SetActive(true);
        } else {
            curyuaninfo = null;
            CurYuanDes.text = "  " + LocalizationManager.Instance.GATData.Get("JieyuanUIPanel.cs_1");
            CurYuanBuff.text = " ";
            DeLYuanGrey.SetActive(true);
            DeLYuanGreen.SetActive(false);          
        }
        // The apply button shows as active only while an unapplied roll exists.
        if (refreshyuaninfo != null) {
            RepYuanGrey.SetActive(false);
            RepYuanGreen.SetActive(true);
        } else {
            RepYuanGrey.SetActive(true);
            RepYuanGreen.SetActive(false);          
        }
        // The roll preview goes back to its placeholder text even when refreshyuaninfo is kept.
        RepYuanDes.text = "[c7b593]" + LocalizationManager.Instance.GATData.Get("JieyuanUIPanel.cs_2");
        RepYuanBuff.text = " ";
        NorYuanGrey.SetActive(false);
        NorYuanGreen.SetActive(true);
        // The Ingot roll is offered only from VIP level 8.
        isvipenough = PlayerData.VipLevel >= 8;
        if (isvipenough) {
            JingYuanDes.text = "[502d18]" + LocalizationManager.Instance.GATData.Get("JieyuanUIPanel.cs_3") + "\n"
                + PlayerData.ConverColerText(5)
                + LocalizationManager.Instance.GATData.Get("JieyuanUIPanel.cs_4")
                + "[502d18]" + LocalizationManager.Instance.GATData.Get("JieyuanUIPanel.cs_5");
            JingYunaVipLim.SetActive(false);
        } else {
            JingYunaVipLim.SetActive(true);
            JingYuanDes.text = "";
        }

        JingYuanGrey.SetActive(!isvipenough);
        JingYuanGreen.SetActive(isvipenough);
        // This call also sets HasJieYuanDan and the item-roll buttons. It runs last, so it
        // overrides the NorYuan states set above.
        JieYuanDanNum.text = GetJieYuanDanNumText();


    }
    /// <summary>
    /// 新缘分属性是否优于当前属性
    /// </summary>
    /// <returns></returns>
    private bool IsBuffTips() {
        // With no current bonding, a roll counts as better only if its color exceeds 4. Otherwise
        // a higher color wins, and when the color is not higher, the same pro with a larger value
        // also counts. For example, a current bonding of color 3 with value 5 and a roll of color
        // 2 with the same pro and value 8 returns true.
        if (refreshyuaninfo != null) {
            if (curyuaninfo == null) {
                if (refreshyuaninfo.color > 4)
                    return true;
            }else {
                if (refreshyuaninfo.color > curyuaninfo.color)
                    return true;
                else if (refreshyuaninfo.pro == curyuaninfo.pro && refreshyuaninfo.value > curyuaninfo.value)
                    return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the bag index of the first item with the hard-coded RealID, or 0 when there is none.
    /// It is used to remove one item after an item roll.
    /// </summary>
    private int GetJieYuanDan() {
        foreach (BagPropData cur in PlayerData.GetBagProps()) {
            if (cur.RealID == "5500201") {
                return cur.Index;
            }
        }
        return 0;
    }
    /// <summary>
    /// 返回缘分丹数量
    /// </summary>
    private string GetJieYuanDanNumText() {
        // Takes the count of the last bag entry with that ID. The count is shown in green with the
        // item-roll button active when above zero, and in red with the button greyed at zero.
        int num = 0;
        foreach (BagPropData cur in PlayerData.GetBagProps()) {
            if (cur.RealID == "5500201") {
                num = cur.Count;
            }
        }
        if (num > 0) {
            HasJieYuanDan = true;
            NorYuanGrey.SetActive(false);
            NorYuanGreen.SetActive(true);
            return "[00ff00]" + num;
        } else {
            HasJieYuanDan = false;
            NorYuanGrey.SetActive(true);
            NorYuanGreen.SetActive(false);
            return "[ff0000]" + num;
        }
    }
    /// <summary>
    /// 刷新成功返回
    /// </summary>
    /// <param name="obj"></param>
    private void OnRefreshYuanSuccess(YuanFlushRes obj) {
        // The cost is charged locally only after the server responds: one item for type 1, or 200
        // Ingot for type 2.
        if (JieYuanType == 1) {
            GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
            gui.ShowWord("結縁丹を１個消費して更新ました");
            PlayerData.DelPropByBindex(GetJieYuanDan(), 1);
        }
        if (JieYuanType == 2) {
            GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
            gui.ShowWord(LocalizationManager.Instance.GATData.Get("JieyuanUIPanel.cs_10")
                + LocalizationManager.Instance.GATData.Get("JieyuanUIPanel.cs_1")
                + LocalizationManager.Instance.GATData.Get("JieyuanUIPanel.cs_11") + "x200");
            PlayerCost cost = new PlayerCost();
            cost.Ingot = 200;
            PlayerData.Cost(cost);
        }
        YuanInfo newyuaninfo = obj.love;
        refreshyuaninfo = newyuaninfo;

        // Recounts the items after the deduction, so the item button greys out when the last one
        // is used.
        JieYuanDanNum.text = GetJieYuanDanNumText();
		// The preview is shrunk to zero and then tweened back to full size over 0.5 seconds.
		RepYuanObj.transform.localScale = new Vector3(0,0,1);//GameObject 缩小到0后。在播放缩放动画
		
	    RepYuanDes.text = LocalizationManager.Instance.GATData.Get("JieyuanUIPanel.cs_12") + PlayerData.GetProText(obj.love.pro);
	    RepYuanBuff.text = PlayerData.ConverColerText(obj.love.color) + "+" + obj.love.value + "%";
        TweenScale.Begin(RepYuanObj,  0.5f , new Vector3(1, 1, 1));

		RepYuanGrey.SetActive(false);            
        RepYuanGreen.SetActive(true);
        // The confirm box opens only for a better roll. Its text also lists the current attribute
        // when there is one.
        if (IsBuffTips())
        {
            ComfirmObj.SetActive(true);
            if (curyuaninfo == null)
                ComfirmRefreshWord.text = "[ffffff]主君殿、優れた縁故属性が出ました！\n効果：" + PlayerData.GetProText(obj.love.pro) + PlayerData.ConverColerText(refreshyuaninfo.color) + " + " + refreshyuaninfo.value + "%[ffffff] \n今すぐ入れ替えますか。";
            else
                ComfirmRefreshWord.text = "[ffffff]主君殿、優れた縁故属性が出ました！\n効果：" + PlayerData.GetProText(obj.love.pro) + " " + PlayerData.ConverColerText(refreshyuaninfo.color) + " + " + refreshyuaninfo.value +
                    "%\n[ffffff]元来の属性：" + PlayerData.GetProText(curyuaninfo.pro) + PlayerData.ConverColerText(curyuaninfo.color) + "  + " + curyuaninfo.value + "%\n[ffffff]を入れ替えますか。";
        }
        // Both throttles restart from the response frame, so neither roll button works again for
        // 30 frames.
        highrefreshdelta = Time.frameCount;
        lowrefreshdelta = Time.frameCount;
    }

    public void OnYuanComfirmClick(GameObject obj) {
        // Confirm either removes the bonding or applies the pending roll with the type that
        // produced it.
        if (isjiechuclick) {
            DelJieYuan(curherodata.Data.GeneralID);
            isjiechuclick = false;
        } else
            JieYuan(curherodata.Data.GeneralID, JieYuanType);
        ComfirmObj.SetActive(false);
    }
    public void ONYuanCancelClick(GameObject obj) {
        isjiechuclick = false;
        ComfirmObj.SetActive(false);
    }
    public void OnNorYuanClick(GameObject sender) {
        // The throttle is checked before the item count, so a press within 30 frames shows no
        // message.
        if (Time.frameCount - lowrefreshdelta < 30) return;
        if (!HasJieYuanDan) {
            GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
            gui.ShowWord("結縁丹が足りないので縁故属性を更新できません。");
            return;
        }
        lowrefreshdelta = Time.frameCount;
        JieYuanType = 1;
        hero_genid = curherodata.Data.GeneralID;
        RefreshYuan(curherodata.Data.GeneralID, JieYuanType);

    }
    public void OnJingYuanClick(GameObject sender) {
        if (!isvipenough) return;
        if (Time.frameCount - highrefreshdelta < 30) return;
        highrefreshdelta = Time.frameCount;
        JieYuanType = 2;
        hero_genid = curherodata.Data.GeneralID;
        RefreshYuan(curherodata.Data.GeneralID, JieYuanType);
    }
    public void OnRelYuanClick(GameObject sender) {
        // Applying is possible only while a roll is pending.
        if (refreshyuaninfo == null)  return;   
        JieYuan(curherodata.Data.GeneralID, JieYuanType);
        
        
    }

    /// <summary>
    /// 结缘
    /// </summary>
    /// <param name="heroid"></param>
    /// <param name="type"></param>
    private void JieYuan(int heroid, byte type) {
        // Nothing is sent when no roll has set JieYuanType or the general ID is not positive.
        if (heroid > 0 && type > 0) {
            NetworkManager network = AppRoot.GetInstance<NetworkManager>();
            StartCoroutine(network.JieYuan(OnJieYuanSuccess, heroid, type));
        }
    }
    /// <summary>
    /// 结缘成功返回
    /// </summary>
    /// <param name="obj"></param>
    private void OnJieYuanSuccess(YuanFlushRes obj) {

		// After an apply, no roll is pending and the type is reset, so JieYuan ignores further
		// confirms until the next roll.
		JieYuanType = 0;
        curyuaninfo = obj.love;
        refreshyuaninfo = null;
        JieYuanUIState(true, obj.love);
		// The same grow-in effect as the roll preview, but over 0.3 seconds.
		CurYuanObj.transform.localScale = new Vector3(0,0,1);//先缩放到0
        CurYuanDes.text = LocalizationManager.Instance.GATData.Get("JieyuanUIPanel.cs_21") + PlayerData.GetProText(obj.love.pro);
        CurYuanBuff.text = PlayerData.ConverColerText(obj.love.color) + "+" + obj.love.value + "%";
        TweenScale.Begin(CurYuanObj,  0.3f , new Vector3(1, 1, 1));
    }
    public void OnDelYuanClick(GameObject sender) {
        // Removal is offered only when the hero is bonded. Setting isjiechuclick makes the confirm
        // button call DelJieYuan.
        if (!hasjieyuan) return;
        isjiechuclick = true;
        ComfirmObj.SetActive(true);
        string str = "[ffffff]XX[ffffff]との縁故を解除しますか？解除すると現在の縁故属性はクリアされます。";
        // The XX placeholder is replaced with the hero's name.
        ComfirmRefreshWord.text = str.Replace("XX", "[69f7d0]" + curherodata.ModelData.Name);

    }
    /// <summary>
    /// 删除结缘
    /// </summary>
    private void DelJieYuan(int heroid) {
        NetworkManager network = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(network.DelYuan(OnDelYuanSuccess, heroid));

    }
    /// <summary>
    /// 这里要删除结缘后界面变化
    /// </summary>
    /// <param name="obj"></param>
    private void OnDelYuanSuccess(GameResponseBase obj) {
        //更新属性显示 缘分丹显示
        refreshyuaninfo = null;
        // Redraws the panel as unbonded, which also clears curyuaninfo.
        JieYuanUIState(false,null);
    }
    /// <summary>
    /// 刷新缘分信息
    /// </summary>
    /// <param name="heroid">武将id</param>
    /// <param name="type">品质更新类型</param>
    private void RefreshYuan(int heroid, byte type) {
        NetworkManager network = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(network.RefreshYuanInfo(OnRefreshYuanSuccess, heroid, type));
    }
    protected override void OnClose() {
        // Clearing the cache makes HeroYuanUIPanel.ShowInfo request fresh data instead of reusing
        // the old data.
        PlayerData.RoleYuanInfo = null;
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        StartCoroutine(ui.BackHeroYuanUI());
    }

}
