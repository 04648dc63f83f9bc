/*
 * Places one entry of a four-slot vertical list, with its slot kept in M_pos (0 to 3, wrapping)
 * and the slot heights 280, 80, -150 and -350. SetMPos jumps straight to a slot by an offset.
 * SetNextPos snaps to the current slot's height and springs one slot up (1) or down (any other
 * value); slot 0 leaves toward 480 and enters from it. M_spr[0] and M_spr[1] are toggled as the
 * slot changes, and Check applies the same toggling without moving the entry.
 */
using UnityEngine;

/// <summary>
/// 英雄碎片国家列表
/// </summary>
public class HeroPieceLeft : MonoBehaviour {

	public UISprite[] M_spr;

	public int M_pos;

	private int m_strength;		//衰减
	
	public void Awake(){
		m_strength = 15;
	}

	/// <summary>
	/// 设置当前的位置
	/// </summary>
	/// <param name="num">与当前的N坐标.</param>
	public void SetMPos(int num){
		M_pos += num;

		if(M_pos < 0){
			// Wraps by one lap: for example, slot 1 with num -3 gives -2, and 4 + -2 = 2.
			M_pos = 4 + M_pos;
		}else if(M_pos > 3) {
			M_pos -= 4;
		}

		if(M_pos == 0){
			transform.localPosition = new Vector3(0f,280f,-1f);
		}else if(M_pos == 1){
			transform.localPosition = new Vector3(0f,80f,-1f);
		}else if(M_pos == 2){
			transform.localPosition = new Vector3(0f,-150f,-1f);
		}else {
			transform.localPosition = new Vector3(0f,-350f,-1f);
		}
	}

	/// <summary>
	/// 设置下一个位置
	/// </summary>
	public void SetNextPos(int fangxiang){
		if(fangxiang == 1){
			if(M_pos == 0){
				// Going up from slot 0 wraps to slot 3 while the entry springs off toward 480; the
				// next step from slot 3 restarts it at -350.
				M_pos = 3;
				M_spr[0].enabled = true;
				M_spr[1].enabled = false;
				transform.localPosition = new Vector3(0f,280f,-1f);
				SpringPosition.Begin(gameObject,new Vector3(0f,480f,-1f),m_strength);
			}else if(M_pos == 1){
				M_pos = 0;
				transform.localPosition = new Vector3(0f,80f,-1f);
				SpringPosition.Begin(gameObject,new Vector3(0f,280f,-1f),m_strength);
			}else if(M_pos == 2){
				M_pos = 1;
				M_spr[0].enabled = true;
				M_spr[1].enabled = false;
				transform.localPosition = new Vector3(0f,-150f,-1f);
				SpringPosition.Begin(gameObject,new Vector3(0f,80f,-1f),m_strength);
			}else if(M_pos == 3){
				M_pos = 2;
				M_spr[0].enabled = false;
				M_spr[1].enabled = true;
				transform.localPosition = new Vector3(0f,-350f,-1f);
				SpringPosition.Begin(gameObject,new Vector3(0f,-150f,-1f),m_strength);
			}
		}else{
			if(M_pos == 0){
				M_pos = 1;
				M_spr[0].enabled = true;
				M_spr[1].enabled = false;
				transform.localPosition = new Vector3(0f,280f,-1f);
				SpringPosition.Begin(gameObject,new Vector3(0f,80f,-1f),m_strength);
			}else if(M_pos == 1){
				M_pos = 2;
				M_spr[0].enabled = false;
				M_spr[1].enabled = true;
				transform.localPosition = new Vector3(0f,80f,-1f);
				SpringPosition.Begin(gameObject,new Vector3(0f,-150f,-1f),m_strength);
			}else if(M_pos == 2){
				M_pos = 3;
				M_spr[0].enabled = true;
				M_spr[1].enabled = false;
				transform.localPosition = new Vector3(0f,-150f,-1f);
				SpringPosition.Begin(gameObject,new Vector3(0f,-350f,-1f),m_strength);
			}else if(M_pos == 3){
				// Going down from slot 3 wraps to slot 0, and the entry comes in from 480 so the
				// motion keeps going downward.
				M_pos = 0;
				transform.localPosition = new Vector3(0f,480f,-1f);
				SpringPosition.Begin(gameObject,new Vector3(0f,280f,-1f),m_strength);
			}
		}
	}

	public void Check(){
		Debug.Log("Check");
		// Slot 0 has no case, so its sprites keep their last state.
		switch(M_pos){
		case 1:
			M_spr[0].enabled = true;
			M_spr[1].enabled = false;
			break;
		case 2:
			M_spr[0].enabled = false;
			M_spr[1].enabled = true;
			break;
		case 3:
			M_spr[0].enabled = true;
			M_spr[1].enabled = false;
			break;
		}
	}
}
