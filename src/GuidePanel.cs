/*
 * Shows one tutorial step as an overlay. WaitShowGuide waits for the game, asks GuideManager for
 * the current guide and step, loads that guide's data and waits for the step's scene and target
 * objects. It then shows a speech bubble and a pointer arrow at the step's position. A tap on the
 * guide button raycasts under the arrow, forwards OnClick to what it hits and hands the step back
 * to GuideManager. ShowPanelIn draws the same bubble and arrow from a SoftGuideData without
 * advancing any guide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuidePanel : SUIPanel
{
    /// <summary>
    /// Uses the same codes as a guide step: CooType, Anchor (see GetSide), Ori and IsLeft (1 = left
    /// bubble).
    /// </summary>
    public struct SoftGuideData
    {
        public float PosX;
        public float PosY;

        public int CooType;//1是世界坐标，2是UI世界坐标
        public int Anchor;//1.center 2.top-left  3.top 4.top-right 5.left 6.right 7.bottom-left 8.bottom 9.bottom-right
        public int Ori;//箭头朝向1下，2上，3左，4右
        public string Des;
        public int IsLeft;
    }


    /// <summary>
    /// When set, WaitShowGuide exits before waiting on anything.
    /// </summary>
    public bool GuideDisable
    {
        get;
        set;
    }


    private GuideManager m_guide;

    private Camera m_mainCam;
    private Camera m_uiCam;
    private CameraDrag m_drag;

    public Transform Point;

    public GameObject Root;
	
	public GameObject TipEft;
	
    public Collider BgCollider;
    public Collider GuideCollider;

    public GameObject Left;
    public GameObject Right;

    EGuideStepsConfigItem m_step;
    GameObject m_tar;

	/// <summary>
	/// Static, so only the first ShowPanel since start-up, across all GuidePanel instances, applies
	/// a step's GotoID redirect.
	/// </summary>
	public static bool FirstLoad{get;private set;}

    internal override void Awake()
    {
        Debug.Log("Awake");
        base.Awake();

        // Either camera may be null here; ShowPoint waits for and re-reads them later.
        m_uiCam = UICamera.FindCameraForLayer(gameObject.layer).cachedCamera;
        m_mainCam = Camera.main;
		if(m_uiCam==null)
			Debug.LogWarning("m_uiCam is null");
		if(m_mainCam ==null)
			Debug.LogWarning("m_mainCam is null");
    }
    
    protected override void OnStart()
    {
        Debug.Log("OnStart");
        m_guide = AppRoot.GetInstance<GuideManager>();

        Show();
    }

    public void Show()
    {
		StopCoroutine("WaitShowGuide");
		StartCoroutine("WaitShowGuide");
    }
    
    internal IEnumerator WaitShowGuide()
    {
        Debug.Log("WaitShowGuide");
        if (GuideDisable)
            yield break;

        // yield return 1 waits one frame. Outside town the popup wait is skipped.
        while (!GameManager.GameReady)
            yield return 1;
        while (!PlayerData.PopCompleted && GameManager.InTown)
            yield return 1;

        // Runs the nested steps inside this coroutine, so stopping it by name stops them too.
        IEnumerator seq = RunInline(ShowPanel());
        while (seq.MoveNext())
            yield return seq.Current;
    }

    /// <summary>
    /// Walks routine and expands any yielded IEnumerator recursively in place. Every other yielded
    /// value, such as 1, a WaitForSeconds or a Coroutine, is passed out unchanged. For example,
    /// ShowPanel yielding ShowDialog() has ShowDialog's own yields surface one by one here.
    /// </summary>
    private IEnumerator RunInline(IEnumerator routine)
    {
        while (routine.MoveNext())
        {
            IEnumerator nested = routine.Current as IEnumerator;
            if (nested != null)
            {
                IEnumerator inner = RunInline(nested);
                while (inner.MoveNext())
                    yield return inner.Current;
            }
            else
            {
                yield return routine.Current;
            }
        }
    }
    
    private IEnumerator ShowPanel()
    {
        string guide = m_guide.CurGuide;
        string step = m_guide.CurGuideStep;
		
		Debug.Log("ShowPanel guide:"+guide +",step:"+step);
        // No guide, no step or step "0" means there is nothing to show.
        if (string.IsNullOrEmpty(guide) || string.IsNullOrEmpty(step)||step=="0")
        {
			Debug.Log("ShowPanel1");
            yield break;
		}
        GameManager game = AppRoot.GetInstance<GameManager>();
		Debug.Log("gm.Loading");
        while (game.Loading)
            yield return 1;

        Loader load = new Loader(guide, EmResType.Guide, 9999f, ConfigManager.ResKey, false);
        // Yields the Coroutine of the load, so the next line runs after loading ends.
        yield return StartCoroutine(load.Load());

        GuideData data = load.GetContent<GuideData>();
        if (data==null)
        {
			Debug.Log("ShowPanel2");
            yield break;
        }

		
        m_step = data.GetStep(step);
        if (m_step == null)
        {
			Debug.Log("ShowPanel3");
            yield break;
        }
		
		// On that first run, GotoID "0" ends the step. A differing GotoID swaps in that step and
		// reports it to GuideManager. If the swapped step is missing, m_step becomes null and the
		// next check exits.
		if(!FirstLoad)
		{
			FirstLoad =true;
			if(m_step.GotoID == "0")
			{
				Debug.Log("ShowPanel4");
	            yield break;
			}
			if(m_step.GotoID != m_step.StepID)
			{
				m_step = data.GetStep(m_step.GotoID);
				if(m_step!=null)
				{
					m_guide.Guide(m_step.GuideID,m_step.StepID);
				}
			}
		}
	
        
        // Steps whose LvMax is below the player's level are skipped.
        if (m_step == null || m_step.LvMax < PlayerData.Lv)
        {
			Debug.Log("ShowPanel5");
            yield break;
        }
		Debug.Log("ShowPanel guide:" + m_step.GuideID +",step:"+m_step.StepID);
		
		Debug.Log("FindScene:"+m_step.Scene);
        // An empty Scene matches any loaded scene.
        while (m_step.Scene != Application.loadedLevelName && !string.IsNullOrEmpty(m_step.Scene))
        {
            yield return 1;
        }
        
		Debug.Log("FindUI:"+m_step.UI);
        if (!string.IsNullOrEmpty(m_step.UI))
        {
            // Polls every 0.2 s with no time limit. If TargetName is also set, that object
            // replaces m_tar.
            while (true)
            {
                m_tar = GameObject.Find(m_step.UI);
                if (m_tar == null)
                {
                    yield return new WaitForSeconds(0.2f);
                    continue;
                }
                else
                {
                    break;
                }
            }
        }
        
        
        //引导指向游戏物件
		Debug.Log("FindTargetName:"+m_step.TargetName);
        if (!string.IsNullOrEmpty(m_step.TargetName))
        {
            while (true)
            {
                m_tar = GameObject.Find(m_step.TargetName);
                if (m_tar == null)
                {
                    yield return new WaitForSeconds(0.2f);
                    continue;
                }
                else
                {
                    break;
                }
            }
        }
		
		Debug.Log("HideSoftBootPanel");
		// Moves each SoftBootPanel onto the "Water" layer instead of deactivating it.
		HideSoftPanel();
        
		Debug.Log("ShowDialog");
		yield return ShowDialog();
        
		Debug.Log("ShowPoint");
        yield return ShowPoint();
        
    }


	private IEnumerator ShowDialog()
	{
        Root.SetActive(true);
        Guiding = true;
        yield return 1;
		
        Vector3 bgpos = BgCollider.transform.position;
        bgpos.x = bgpos.y = 0;
        BgCollider.transform.position = bgpos;
		
        if (string.IsNullOrEmpty(m_step.Des))
        {
            Left.SetActive(false);
            Right.SetActive(false);
        }
        else
        {
            GameObject dialog;
            if (m_step.IsLeft == 1)
            {
                Left.SetActive(true);
                Right.SetActive(false);
                dialog = Left;
            }
            else
            {
                Left.SetActive(false);
                Right.SetActive(true);
                dialog = Right;
            }
            UILabel lb = ObjectHelp.GetChildComponent<UILabel>(dialog, "anim/pos/lbcontent");
            if (lb != null)
            {
                lb.text = m_step.Des;
            }
            Animation anim = dialog.GetComponentInChildren<Animation>();
            if (anim != null)
            {
                anim.Play();
            }
        }
	}
	
	
	
	
	private IEnumerator ShowPoint()
	{
        if (Point != null)
        {
            Point.gameObject.SetActive(false);
            UIAnchor anchor = Point.parent.GetComponent<UIAnchor>();
            
            anchor.side = GetSide(m_step.Anchor);
            yield return 1;
            
            // A world position first pans the CameraDrag camera so its x is PosX clamped to
            // MinPos.x..MaxPos.x (PosX 50 with a 0..30 range gives 30) and locks dragging. It
            // waits until a UI camera distinct from the main one exists, then maps
            // world→viewport→UI world, keeping the arrow's z.
            if (m_step.CooType == 1)    // 世界坐标转换
            {
                Vector3 pos = new Vector3(m_step.PosX, m_step.PosY);
                
                
                while (m_mainCam == null)
                {
                    yield return 1;
                    m_mainCam = Camera.main;
                }
                
                
                m_drag = m_mainCam.GetComponent<CameraDrag>();
                Vector3 dpos = m_drag.transform.position;
                
                dpos.x = Mathf.Clamp(pos.x, m_drag.MinPos.x, m_drag.MaxPos.x);
                m_drag.transform.position = dpos;
                m_drag.Lock = true;

                yield return 1;
                while (m_uiCam == m_mainCam || m_uiCam == null)
                {
                    m_uiCam = UICamera.currentCamera;

                    yield return 1;
                }

                Vector3 vp = m_mainCam.WorldToViewportPoint(pos);
                Vector3 wpos = m_uiCam.ViewportToWorldPoint(vp);

                wpos.z = Point.position.z;

                Point.position = wpos;
            }
            else                        // UI世界坐标
            {
				
                Vector3 pos = Point.localPosition;
                pos.x = m_step.PosX;
				// NoSocial returns true, so step "4005" always places the arrow at x 0.
				if(m_step.StepID=="4005" && NoSocial())
					pos.x = 0;
                pos.y = m_step.PosY;
				Debug.Log("ShowPanel"+m_step.PosX +":"+ m_step.PosY);
                Point.localPosition = pos;
				Debug.Log("Point.localPosition="+pos);
				Debug.Log("worldpos="+Point.position);
			
            }
			
            // Ori 1 gives 0°, 2 gives 180°, 3 gives 90° and 4 gives -90°. Other values keep the
            // current rotation.
            switch (m_step.Ori)
            {
                case 1:
                {
                    Point.localEulerAngles = new Vector3(0, 0, 0);
                    break;
                }
                case 2:
                {
                    Point.localEulerAngles = new Vector3(0, 0, 180);
                    break;
                }
                case 3:
                {
                    Point.localEulerAngles = new Vector3(0, 0, 90);
                    break;
                }
                case 4:
                {
                    Point.localEulerAngles = new Vector3(0, 0, -90);
                    break;
                }
            }

            yield return new WaitForSeconds(0.5f);
            Point.gameObject.SetActive(true);
        }
	}
	
	private void HideSoftPanel()
	{
		SoftBootPanel[] softps = FindObjectsOfType<SoftBootPanel>();
		if(softps!=null)
		{
			foreach(SoftBootPanel p in softps)
			{
				Debug.Log("HideSoftBootPanel:"+p.gameObject.name);
				ObjectHelp.SetLayer(p.gameObject,"Water");
			}
		}
	}
	
	
	private bool NoSocial()
	{
		return true;
	}
    
    
    /// <summary>
    /// Repeats ShowDialog plus ShowPoint for a SoftGuideData, but leaves Root, Guiding and m_step
    /// untouched and has no 0.5 s delay. The camera pans only when the target x is more than a
    /// quarter of Screen.width from the camera (320 px on a 1280-wide screen). The caller must
    /// start it as a coroutine.
    /// </summary>
    public IEnumerator ShowPanelIn(SoftGuideData data)
    {
        Vector3 bgpos = BgCollider.transform.position;
        bgpos.x = bgpos.y = 0;
        BgCollider.transform.position = bgpos;
        if (string.IsNullOrEmpty(data.Des))
        {
            Left.SetActive(false);
            Right.SetActive(false);
        }
        else
        {
            GameObject dialog;
            if (data.IsLeft == 1)
            {
                Left.SetActive(true);
                Right.SetActive(false);
                dialog = Left;
            }
            else
            {
                Left.SetActive(false);
                Right.SetActive(true);
                dialog = Right;
            }
            UILabel lb = ObjectHelp.GetChildComponent<UILabel>(dialog, "anim/pos/lbcontent");
            if (lb != null)
            {
                lb.text = data.Des;
            }
            Animation anim = dialog.GetComponentInChildren<Animation>();
            if (anim != null)
            {
                anim.Play();
            }
        }
        
        
        
        if (Point != null)
        {
            Point.gameObject.SetActive(false);
            UIAnchor anchor = Point.parent.GetComponent<UIAnchor>();
            anchor.side = GetSide(data.Anchor);
            yield return 1;
            
            if (data.CooType == 1)
            {
                Vector3 pos = new Vector3(data.PosX, data.PosY);
                
                
                Camera cam = Camera.main;
                while (cam == null)
                {
                    yield return 1;
                    cam = Camera.main;
                }
                m_drag = cam.GetComponent<CameraDrag>();
                Vector3 dpos = m_drag.transform.position;
                
                if (Mathf.Abs(pos.x - dpos.x) > Screen.width / 4f)
                {
                    dpos.x = Mathf.Clamp(pos.x, m_drag.MinPos.x, m_drag.MaxPos.x);
                    m_drag.transform.position = dpos;
                }
                m_drag.Lock = true;
                yield return 1;

                Camera uiCam = UICamera.currentCamera;
                while (uiCam == cam || uiCam == null)
                {
                    uiCam = UICamera.currentCamera;
                    yield return 1;
                }
                
                Vector3 vp = cam.WorldToViewportPoint(pos);
                Vector3 wpos = uiCam.ViewportToWorldPoint(vp);
                
                wpos.z = Point.position.z;
                
                Point.position = wpos;
            }
            else
            {
                Vector3 pos = Point.localPosition;
                pos.x = data.PosX;
                pos.y = data.PosY;
                Point.localPosition = pos;
            }
			
            switch (data.Ori)
            {
                case 1:
                {
                    Point.localEulerAngles = new Vector3(0, 0, 0);
                    break;
                }
                case 2:
                {
                    Point.localEulerAngles = new Vector3(0, 0, 180);
                    break;
                }
                case 3:
                {
                    Point.localEulerAngles = new Vector3(0, 0, 90);
                    break;
                }
                case 4:
                {
                    Point.localEulerAngles = new Vector3(0, 0, -90);
                    break;
                }
            }
            
            Point.gameObject.SetActive(true);
        }
    }
    
    /// <summary>
    /// Codes 1–9 map to the sides listed on SoftGuideData.Anchor; any other code gives Center.
    /// </summary>
    private UIAnchor.Side GetSide(int anchor)
    {
        switch (anchor)
        {
            case 1:
                return UIAnchor.Side.Center;
            case 2:
                return UIAnchor.Side.TopLeft;
            case 3:
                return UIAnchor.Side.Top;
            case 4:
                return UIAnchor.Side.TopRight;
            case 5:
                return UIAnchor.Side.Left;
            case 6:
                return UIAnchor.Side.Right;
            case 7:
                return UIAnchor.Side.BottomLeft;
            case 8:
                return UIAnchor.Side.Bottom;
            case 9:
                return UIAnchor.Side.BottomRight;
            default:
                return UIAnchor.Side.Center;

        }
    }
    
    #region UI事件
    void OnGuideBtnClick(GameObject sender)
    {
        Vector3 point = Point.position;
        int layerMask;
        if (m_step.CooType == 1)
        {
            Vector3 vp = UICamera.currentCamera.WorldToViewportPoint(point);
            point = Camera.main.ViewportToWorldPoint(vp);
            layerMask = 1 << LayerMask.NameToLayer("Default");
        }
        else
        {
            layerMask = (1 << LayerMask.NameToLayer("MUI")) | (1 << LayerMask.NameToLayer("UIMask"));
        }
		
        RaycastHit hit;
        if (Physics.Raycast(point, new Vector3(0f,0f,1f), out hit, Mathf.Infinity, layerMask))
        {
			Collider col = hit.collider;
            Debug.Log("OnGuideBtnClick:" + col.name);
            col.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            HideAndNext();
        }
        else
        {
            UnityEngine.Debug.DrawRay(point, transform.TransformDirection(Vector3.forward) * 1000, Color.white);
            Debug.Log("Did not Hit");
        }
    }
    
    void OnBgClick(GameObject sender)
    {
        // Counts objects tagged "guideeft"; with three or more, no effect spawns, but below that
        // each tap spawns a hint at the arrow and shows the hint text.
        GameObject[] ts = GameObject.FindGameObjectsWithTag("guideeft");
        if (ts.Length >= 3)
            return;
        Vector3 point = Point.position;
        GameObject eft = (GameObject)Instantiate(TipEft,point,Quaternion.identity);
        ObjectHelp.SetLayer(eft, gameObject.layer);
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        gui.ShowWord("主君、ヒントの位置をタップしてください");
    }
    #endregion
    
    
    private void HideAndNext()
    {
        Root.SetActive(false);
        Point.gameObject.SetActive(false);
        if (m_drag != null)
        {
            m_drag.Lock = false;
        }

        Guiding = false;
        m_guide.Next(m_step);
    }
    
    
    
    
    /// <summary>
    /// 正在引导，请不要挂起引导界面
    /// </summary>
    public bool Guiding
    {
        get;
        private set;
    }

    internal override void OnDestroy()
    {
        // Also ends a WaitShowGuide chain still waiting on scenes or objects.
        StopAllCoroutines();
    }
}
