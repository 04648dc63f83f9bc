/*
 * Loops a preview of the battle zoom. Start stores the start position and calls GameTest, which
 * plays "spskill11" on the test object at 0.4 time scale while two iTween value tweens shrink and
 * then restore the camera's orthographic size. When the second tween ends, PlayBigSkill spawns the
 * effect, pans toward testHit and shakes. Its pan then calls PlayAgain, which starts GameTest
 * again, so the sequence repeats for as long as this object keeps running.
 */
using UnityEngine;

public class EditorCameraControl : MonoBehaviour 
{
	public GameObject test;
	public GameObject testHit;
	public GameObject effectPre;
	public Camera cam;
	public EditorCameraSkillTest ecst;
	/// <summary>
	/// Start position, captured once in Start and restored on every loop.
	/// </summary>
	private Vector3 defualPos;
	// Use this for initialization
	void Start () 
	{
		defualPos = transform.position;
		GameTest();
	}
	
	public void GameTest()
	{
		if(test)
		{
			transform.position = defualPos;
			test.GetComponent<Animation>().Play("spskill11");
			// Slows game time while the clip plays; PlayBigSkill sets it back to 1.
			Time.timeScale = 0.4f;
			
			// Zooms from 4.8 to 2 over the clip length minus 1.3 seconds. A 2.5-second clip gives
			// 1.2 seconds.
			iTween.ValueTo(gameObject, iTween.Hash("from",4.8, 
			                                       "to",    2,
			                                       "time",  (test.GetComponent<Animation>()["spskill11"].length-1.3f),
			                                       "onupdate","UpdateHandler",
			                                       "easetype","easeOutElastic"
			                                       ));
			
			// The delay matches the first tween's duration, so this 0.1-second return to 4.8
			// starts as the zoom ends and then triggers PlayBigSkill.
			iTween.ValueTo(gameObject, iTween.Hash("from",2, 
			                                       "to",    4.8,
			                                       "time",  0.1f,
			                                       "delay", (test.GetComponent<Animation>()["spskill11"].length-1.3f),
			                                       "onupdate","UpdateHandler",
			                                       "oncomplete","PlayBigSkill",
			                                       "easetype","easeOutBack"
			                                       ));
		}
	}

	// Update is called once per frame
	void Update () 
	{

	}

	void UpdateHandler(float value)
	{
		cam.orthographicSize=value;
	}
	
	void UpdateHandler(Vector3 value)
	{
		print(value);
	}
	
	void PlayBigSkill() 
	{
		Debug.Log("PlayBigSkill");
		Time.timeScale = 1;
		GameObject effGameObj = (GameObject)GameObject.Instantiate(effectPre);
		// Places the effect at a fixed offset of 4.14 right and 3.12 down from the test object.
		effGameObj.transform.position = test.transform.position+new Vector3(4.14f,-3.12f,0);
		effGameObj.SetActive(true);
		// PlayAgain runs when this pan finishes, that is, after the one-second delay plus the
		// 1.5-second move.
		iTween.MoveTo(gameObject, iTween.Hash("x",testHit.transform.position.x,"time",1.5f,
		                                      "delay",1, "easetype", "easeOutBack",
		                                      "oncomplete","PlayAgain"));
		iTween.ShakeRotation(gameObject,iTween.Hash("y",1,"x",1,
		                                            "delay",1, "time",1f));
	}

	void PlayAgain()
	{
		GameTest();
		// Resets the position after GameTest too, so the loop starts from the stored position even
		// when no test object is set.
		transform.position = defualPos;
	}
}
