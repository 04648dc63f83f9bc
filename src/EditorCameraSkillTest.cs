/*
 * Loops the skill close-up as a preview. Start loads a fixed portrait and text texture, records
 * the positions and calls ReStart. ReStart freezes Time.timeScale, slides the three role images
 * in, cycles the background frames and plays a fixed sound. When the frames finish, OverThisAnim
 * hides the panel, restores the positions and calls ReStart again, so the preview repeats. Every
 * tween ignores timescale, so it keeps running while the game is frozen.
 */
using UnityEngine;

public class EditorCameraSkillTest : MonoBehaviour
{
				public UITexture uiTexBg;
				public int count;
				public string strName;
	
				/// <summary>
				/// 人物头像
				/// </summary>
				public GameObject roleImg;
				public GameObject roleImg2;
				public GameObject roleImg3;
	
				public UITexture textImg;
	
				public GameObject effectPanel;
	
				private Vector3 DefRolePos;
				private Vector3 DefRolePos2;
				private Vector3 DefRolePos3;
				

				public Texture[] SkillLst1;
	
				public Camera cam;
				
				void Start ()
				{	
								SetData ("4200006a", "gold_b2");
								// The positions are taken before the first ReStart tweens move the
								// images.
								InitDefPos ();
								ReStart ();
				}
	
				private void InitDefPos ()
				{
								DefRolePos = roleImg.transform.localPosition;
								DefRolePos2 = roleImg2.transform.localPosition;
								DefRolePos3 = roleImg3.transform.localPosition;
				}
	
				/// <summary>
				/// 设置图片
				/// </summary>
				public void SetData (string roleName, string effName)
				{
								Texture tex = (Texture)Resources.Load ("HeroImage/" + roleName);
								UITexture obj = ObjectHelp.GetChildComponent<UITexture> (roleImg, "Img");
								obj.mainTexture = tex;
		

								obj = ObjectHelp.GetChildComponent<UITexture> (roleImg2, "Img");
								obj.mainTexture = tex;
		

								obj = ObjectHelp.GetChildComponent<UITexture> (roleImg3, "Img");
								obj.mainTexture = tex;
		
		
								tex = (Texture)Resources.Load ("bskillAnim/" + effName);
								textImg.mainTexture = tex;
				}				
	
				void ReStart ()
				{		
								effectPanel.SetActive (true);
								roleImg2.SetActive (true);
								roleImg3.SetActive (true);
								textImg.gameObject.SetActive (false);
								// Setting timeScale to 0 stops gameplay, and only tweens with
								// ignoretimescale keep moving. Nothing in this class sets it back.
								Time.timeScale = 0;
								//图片切换
								Texture tex = (Texture)Resources.Load ("bskillAnim/" + strName + "1");
								uiTexBg.mainTexture = tex;
		
								// Background frames cycle from 0 to count over 2.1 s through
								// ChangeBgImg. Completion calls OverThisAnim, which starts the
								// next pass.
								iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", count, "time", 2.1f, "onupdate", "ChangeBgImg", "oncomplete", "OverThisAnim", "ignoretimescale", true));
								// Arrival times of 0.6, 0.8 and 1 s stagger the three images. Only
								// roleImg's completion triggers ImgLogic.
								iTween.MoveTo (roleImg, iTween.Hash ("x", 0, "time", 0.6f, "easetype", "easeOutCirc", "onComplete", "ImgLogic", "onCompleteTarget", gameObject, "ignoretimescale", true));
		
								iTween.MoveTo (roleImg2, iTween.Hash ("name", "roleImg2", "x", 0, "time", 0.8f, "easetype", "easeOutCirc", "ignoretimescale", true));
								iTween.MoveTo (roleImg3, iTween.Hash ("name", "roleImg3", "x", 0, "time", 1, "easetype", "easeOutCirc", "ignoretimescale", true));
								CreateSound ("10008_b");
				}
	
				/// <summary>
				/// 创建特写声音
				/// </summary>
				private void CreateSound (string soundName)
				{
								GameObject go = new GameObject ("sound");
								go.AddComponent<AudioSource> ();
				
								AudioSource source = go.GetComponent<AudioSource> ();		
								source.clip = (AudioClip)Resources.Load ("Sound/" + soundName);		
								source.Play ();
				
								go.AddComponent<SoundDistorySelf> ();
				}
	
				/// <summary>
				/// 伸出背景图，显示角色名字
				/// </summary>
				private void ImgLogic ()
				{
								iTween.MoveTo (roleImg, iTween.Hash ("x", 75 + 35.4f, "time", 1.5f, "easetype", "linear", "ignoretimescale", true));
								// Stops the still-running tweens of the trailing images by the
								// names given in ReStart, before hiding them.
								iTween.StopByName ("roleImg2");
								iTween.StopByName ("roleImg3");
								roleImg2.SetActive (false);
								roleImg3.SetActive (false);
								textImg.gameObject.SetActive (true);
				}
	
				/// <summary>
				/// 控制背景图片变化
				/// </summary>
				private void ChangeBgImg (int index)
				{
								// SkillLst1 is indexed by the tween value, so it needs an entry
								// for every value from 0 through count.
								uiTexBg.mainTexture = SkillLst1 [index];
				}
	
				/// <summary>
				/// 结束特写
				/// </summary>
				private void OverThisAnim ()
				{
								effectPanel.SetActive (false);
				
								roleImg.transform.localPosition = DefRolePos;
								roleImg2.transform.localPosition = DefRolePos2;
								roleImg3.transform.localPosition = DefRolePos3;
				
								// The positions are already reset when this runs, so each pass
								// starts from the same layout. Every pass also spawns a new sound
								// object.
								ReStart ();
				}
}
