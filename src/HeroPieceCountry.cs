/*
 * Keeps a row of ChildCount items laid out around a selected index, Now_page: the selected child
 * springs to (0,20,0), and every other child springs to an x offset of 100 per step from it.
 * CheckChildPos moves the selection one step, moves the selection sprite between HeroPieceRight
 * children whose names are their indices, and hands the new item's Data and Spr_icon to Hpp.
 * ClickChild splits a jump of several steps into staggered one-step coroutines, and Is_huadong
 * ignores clicks until the last step has run.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 英雄碎片国家
/// </summary>
public class HeroPieceCountry : MonoBehaviour {

	public HeroPiecePanel Hpp;

	public int ChildCount;			//孩子的数量

	public int Now_page;

	private float m_strength;		//衰减

	private bool Is_huadong;
	
	public void Awake(){
		m_strength = 15f;
	}

	/// <summary>
	/// 检查所有孩子的位置
	/// </summary>
	/// <param name="fangxiang">中心的方向.-1,左.1右</param>
	public void CheckChildPos(int fangxiang){
		if(fangxiang == -1){
			//向左切
			if(Now_page - 1 < 0){
				return;
			}else{
				for(int i = 0;i < ChildCount; i++){
					if(i == Now_page - 1){
						SpringPosition.Begin(transform.GetChild(i).gameObject,new Vector3(0f,20f,0f),m_strength);
					}else{
						// Offsets are relative to the new centre: with Now_page 3 moving left,
						// child 0 targets x = (0-3+1)*100 = -200.
						SpringPosition.Begin(transform.GetChild(i).gameObject,new Vector3((i - Now_page + 1 ) * 100,0f,0f),m_strength);
					}
				}

				//选中标志去掉
				ObjectHelp.GetChildComponent<HeroPieceRight>(transform,Now_page.ToString()).Spr_select.enabled = false;

				// The marker is cleared before the index changes, so the lookup finds the previous
				// selection.
				Now_page -= 1;

				//选中标志加上
				HeroPieceRight hpe = ObjectHelp.GetChildComponent<HeroPieceRight>(transform,Now_page.ToString());
				hpe.Spr_select.enabled = true;

				Hpp.ShuaxinHeroInfo(hpe.Data,hpe.Spr_icon,1);

			}
		}else{
			//向右切
			if(Now_page + 1 > ChildCount -1){
				return;
			}else{
				for(int i = 0;i < ChildCount; i++){
					if(i == Now_page + 1){
						SpringPosition.Begin(transform.GetChild(i).gameObject,new Vector3(0f,20f,0f),m_strength);
					}else{
						SpringPosition.Begin(transform.GetChild(i).gameObject,new Vector3((i - Now_page - 1 ) * 100,0f,0f),m_strength);
					}

				}

				//选中标志去掉
				ObjectHelp.GetChildComponent<HeroPieceRight>(transform,Now_page.ToString()).Spr_select.enabled = false;

				Now_page += 1;

				//选中标志加上
				HeroPieceRight hpe = ObjectHelp.GetChildComponent<HeroPieceRight>(transform,Now_page.ToString());
				hpe.Spr_select.enabled = true;
				
				Hpp.ShuaxinHeroInfo(hpe.Data,hpe.Spr_icon,-1);
			}
		}
	}

	/// <summary>
	/// 点击某个按钮
	/// </summary>
	/// <param name="now_click">点击的页数</param>
	public void ClickChild(int now_click){
		if(Is_huadong){
			return;
		}
		if(now_click == Now_page){
			return;
		}
		Is_huadong = true;
		//获得到偏离轴心的个数
		int hdnum = now_click - Now_page;

		//等待时间
		float waitTime = 0;

		//等待时间的阶梯
		float waitTimeLadder = 0.4f / Mathf.Abs(hdnum);

		if(hdnum < 0){
			int huadong = 0;
			while(hdnum < 0){
				hdnum += 1;
				huadong = hdnum;
				StartCoroutine(Huadong(waitTime,-1,huadong));
				waitTime += waitTimeLadder;
			}
		}else{
			int huadong = 0;
			while(hdnum > 0){
				hdnum -= 1;
				huadong = hdnum;
				StartCoroutine(Huadong(waitTime,1,huadong));
				waitTime += waitTimeLadder;
			}
		}
	}

	private IEnumerator Huadong(float waitTime,int fangxiang,int huadong){
		yield return new WaitForSeconds(waitTime);
		CheckChildPos(fangxiang);
		// Only the last scheduled step has huadong 0, so it alone releases the lock.
		if(huadong == 0){
			Is_huadong = false;
		}
	}
}
