/*
 * Plays a skill close-up. SetData loads the hero portrait into three role images and a text
 * texture. The Play coroutine then slides the images in while it cycles background frames. iTween
 * callbacks drive the rest: when roleImg arrives, ImgLogic swaps the trailing copies for the text.
 * When the frames finish, OverThisAnim hides the panel, resets the positions and lets Play end.
 * Every tween ignores timescale, so the close-up still runs when Time.timeScale is 0.
 */
using UnityEngine;
using System.Collections;

public class CameraSkillUI : MonoBehaviour 
{
	public UITexture uiTexBg;
	public int count;
	public string strName;
	
	/// <summary>
	/// 特写背景相机
	/// </summary>
	public Camera uiCam;
	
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
	
	private bool m_playing = false;
	
	void Start () 
	{	
		// The positions are captured once at start, so OverThisAnim can return the images to them
		// after each play.
		InitDefPos();
	}
	
	private void InitDefPos()
	{
		DefRolePos = roleImg.transform.localPosition;
		DefRolePos2 = roleImg2.transform.localPosition;
		DefRolePos3 = roleImg3.transform.localPosition;
	}
	
	/// <summary>
	/// 设置图片
	/// </summary>
	public void SetData(string roleName, string effName)
	{
		Texture tex = (Texture)Resources.Load("HeroImage/" + roleName);
		UITexture obj = ObjectHelp.GetChildComponent<UITexture>(roleImg,"Img");
		obj.mainTexture = tex;
		

		obj = ObjectHelp.GetChildComponent<UITexture>(roleImg2,"Img");
		obj.mainTexture = tex;
		

		obj = ObjectHelp.GetChildComponent<UITexture>(roleImg3,"Img");
		obj.mainTexture = tex;
		
		
		tex = (Texture)Resources.Load("bskillAnim/" +effName);
		textImg.mainTexture = tex;
	}
	
	/// <summary>
	/// 播放入口
	/// </summary>
	public IEnumerator Play( string soundName )
	{		
		effectPanel.SetActive(true);
		roleImg2.SetActive(true);
		roleImg3.SetActive(true);
		textImg.gameObject.SetActive(false);
		
		//图片切换
		Texture tex = (Texture)Resources.Load("bskillAnim/" +strName+"1");
		uiTexBg.mainTexture = tex;
		
		// Tweens from 0 to count over 0.7 s, calling ChangeBgImg on each update to pick a
		// SkillLst1 frame, then calls OverThisAnim when done.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", count, "time", 0.7f, "onupdate", "ChangeBgImg",  "oncomplete", "OverThisAnim","ignoretimescale",true));
		// Times of 0.4, 0.6 and 0.8 s make the three copies arrive one after another. Only
		// roleImg's completion triggers ImgLogic.
		iTween.MoveTo(roleImg, iTween.Hash("x", 0, "time", 0.4f, "easetype", "easeOutCirc", "onComplete", "ImgLogic", "onCompleteTarget", gameObject, "ignoretimescale", true ));
		
		iTween.MoveTo(roleImg2, iTween.Hash("name","roleImg2","x", 0, "time", 0.6f, "easetype", "easeOutCirc", "ignoretimescale",true));
		iTween.MoveTo(roleImg3, iTween.Hash("name","roleImg3","x", 0, "time", 0.8f, "easetype", "easeOutCirc", "ignoretimescale",true));
		
		m_playing = true;
		// Yields every frame until OverThisAnim clears m_playing, so a caller can yield on Play to
		// wait for the close-up to end.
		while(m_playing)
		{
			yield return 1;
		}
	}
	
	/// <summary>
	/// 创建特写声音
	/// </summary>
	public void CreateSound( string soundName )
	{
		GameObject go = new GameObject("sound");
		go.AddComponent<AudioSource>();
		
		AudioSource source = go.GetComponent<AudioSource>();		
		source.clip =(AudioClip)Resources.Load("Sound/" + soundName);		
		source.Play();
		
		go.AddComponent<SoundDistorySelf>();
	}
	
	/// <summary>
	/// 伸出背景图，显示角色名字
	/// </summary>
	private void ImgLogic()
	{
		// Slides the portrait on to x = 75 + 35.4 = 110.4 over 1.5 s while the text image replaces
		// the trailing copies.
		iTween.MoveTo(roleImg, iTween.Hash("x", 75+35.4f, "time", 1.5f, "easetype", "linear","ignoretimescale",true) );
		roleImg2.SetActive(false);
		roleImg3.SetActive(false);
		textImg.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// 控制背景图片变化
	/// </summary>
	private void ChangeBgImg(int index)
	{
		uiTexBg.mainTexture = SkillLst1[index];
	}
	
	/// <summary>
	/// 结束特写
	/// </summary>
	private void OverThisAnim()
	{
		effectPanel.SetActive(false);
		uiCam.gameObject.SetActive(true);

		roleImg.transform.localPosition = DefRolePos;
		roleImg2.transform.localPosition = DefRolePos2;
		roleImg3.transform.localPosition = DefRolePos3;
		
		m_playing = false;
	}
}
