/*
 * Plays a zoom on an orthographic camera during a unit's "spskill11" animation. PlayScaleCamera
 * moves this object to the unit and starts two chained iTween value tweens that drive
 * orthographicSize. BigSkillEnd then restores the time scale, hides the camera and pans toward the
 * recorded hit point. iTween finds UpdateHandler and BigSkillEnd by their name strings, so
 * renaming those methods breaks the sequence.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour 
{
	private Vector3 m_hitPos;
    public Camera selfCam;

	public void PlayScaleCamera(GameObject belongObj,Vector3 hitPos)
	{
		if(belongObj)
		{
			BattleNode battle = belongObj.GetComponent<BattleNode>();
			// The zoom only starts when the node's BattleNode has an animation set.
			if(battle.Ani)
			{
			    selfCam.gameObject.SetActive(true);
				m_hitPos = hitPos;
				transform.position = belongObj.transform.position;
				gameObject.SetActive(true);
				// Zooms in from size 4.8 to 2 over the clip length minus 1.3 seconds. For a
				// 3-second clip that is 1.7 seconds.
				iTween.ValueTo(gameObject, iTween.Hash("from",4.8, 
			                                       "to",    2,
			                                       "time",  (battle.Ani["spskill11"].length-1.3f),
			                                       "onupdate","UpdateHandler",
			                                       "easetype","easeOutElastic"
			                                       ));
				
				// The delay equals the first tween's duration, so this 0.1-second return from 2 to
				// 4.8 starts as the zoom ends. BigSkillEnd is called when it finishes.
				iTween.ValueTo(gameObject, iTween.Hash("from",2, 
			                                       "to",    4.8,
			                                       "time",  0.1f,
			                                       "delay", (battle.Ani["spskill11"].length-1.3f),
			                                       "onupdate","UpdateHandler",
			                                       "oncomplete","BigSkillEnd",
			                                       "easetype","easeOutBack"
			                                       ));
			}
		}
	}

	void UpdateHandler(float value)
	{
	    selfCam.orthographicSize=value;
	}
	
	void UpdateHandler(Vector3 value)
	{
		print(value);
	}
	
	void BigSkillEnd() 
	{
		Debug.Log("BigSkillEnd");
		// Restores normal game speed before the pan and shake below start.
		Time.timeScale = 1;
		CamControlEnd();
		// After a one-second delay, moves only along x to the hit point stored by PlayScaleCamera,
		// over 1.5 seconds. The camera shake starts after the same one-second delay.
		iTween.MoveTo(gameObject, iTween.Hash("x",m_hitPos.x,"time",1.5f, "delay",1, "easetype", "easeOutBack"));
		iTween.ShakeRotation(selfCam.gameObject,iTween.Hash("y",1,"x",1, "delay",1, "time",1f));
	}
	
	private void CamControlEnd()
	{
		selfCam.gameObject.SetActive(false);
	}
	
	
}
