using UnityEngine;

/// <summary>
/// Flies each star in turn to the bottom centre of the screen, hides it on arrival and triggers
/// MapUI's LightChange once per star.
/// </summary>
public class MoveEffStar : MonoBehaviour {
	public GameObject[] MoveStar;
	public void PlayMoveEff()
	{
		if(MoveStar.Length >0)
		{
			// y is 30 pixels above the bottom, and z 100 is the distance from the camera.
			Vector3  nguisPos= new Vector3(Screen.width/ 2,30,100);
			Vector3  ScreenPos=Camera.main.ScreenToWorldPoint(nguisPos);
			Vector3[] vector = new Vector3[2];
			vector[1] = ScreenPos;

			int num = 0;
			
			foreach(GameObject star in MoveStar)
			{
				// The waypoint lies halfway up between the star and the target, which bends the
				// path.
				vector[0] = new Vector3(star.transform.position.x,(star.transform.position.y+ vector[1].y)/2,star.transform.position.z);
				
				// The delay step equals the 0.7 s flight time, so the stars arrive one after
				// another.
				iTween.MoveTo(star,iTween.Hash("delay",num*.7f,"x",ScreenPos.x,"y",ScreenPos.y,"path",vector,"time",.7f,"easetype","easeOutQuad","oncomplete","HideStar","oncompleteparams",star,"oncompletetarget",this.gameObject));
				num +=1;
			}
		}
	}
	
	void HideStar(GameObject obj)
	{   //播放星星飞到杯子内
		obj.SetActive(false);
		GameObject mapuiObj = GameObject.Find("UI/Camera/Panel/mapUI");
		if (mapuiObj)
		{
			MapUI map = mapuiObj.GetComponent<MapUI>();
			map.LightChange();
		}
	}
}
