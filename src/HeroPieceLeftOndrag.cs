/*
 * Turns a vertical drag beyond 5 units into one Hpp.CheckLeftPos step (positive y as 1, negative
 * as -1), then ignores drags for 0.3 seconds; IsWushuangji disables it.
 */
using UnityEngine;
using LitJson;

public class HeroPieceLeftOndrag : MonoBehaviour {

	public HeroPiecePanel Hpp;
	
	private bool Is_hd;
	
	//是否是无双集
	public bool IsWushuangji;
	
	void OnDrag(Vector2 delta){
		if (IsWushuangji)
		{
			return;
		}
		if(Is_hd){
			return;
		}
		float s = 0;
		s = delta.y;
		if(s > 5){
			Is_hd = true;
			Hpp.CheckLeftPos(1);
			Invoke("falseHd", 0.3f);
		}else if(s < -5){
			Is_hd = true;
			Hpp.CheckLeftPos(-1);
			Invoke("falseHd", 0.3f);
		}
	}
	void falseHd(){
		Is_hd = false;
	}
}
