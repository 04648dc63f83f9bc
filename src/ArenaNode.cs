/*
 * Drives one fighter in the arena. It holds combat stats read from a model config, fills a rage
 * meter once a second after the battle starts, turns and animates the model that AvatarCreator
 * provides, and plays sounds through a MusicPlayer on the same object. SetData must come first: it
 * stores the battle and the data record that IconID, AtkRate, ID and the sound lookup read, and it
 * starts loading the sound clips. Playback coroutines wait for the clip length, and sound requests
 * wait until loading finishes, so callers can chain them with StartCoroutine.
 */
using LitJson;
using LinKingLib;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArenaNode : MonoBehaviour
{
	public float AtkAreaX;
	public float AtkAreaY;
	public int Row;
	public bool IsLeft = true;
	public int Hp = 1000;
	public int HpMax = 1000;
	public float MoveSpeed = 2f;
	public int GodId;
    /// <summary>
    /// Backing value for Angry; the setter stores any value, and only the getter caps what callers
    /// read.
    /// </summary>
    private int angry;
	public bool isSkilling;
	/// <summary>
	/// The last animation requested through PlayAni or PlaySkill.
	/// </summary>
	private EmAnimation m_curAni = EmAnimation.Idle11;
	private BattleNodeData bnData;
	public int Dizziness;
	public int Dance;
	public int DeadDelay = 5;

	private ArenaNodeAI m_stateManager;
    private MusicPlayer m_musicPlayer;
    private Animation m_ani;
    public SoundConfigItem Sound;
    /// <summary>
    /// Set once every configured clip has loaded, or at once when the model has no sound config;
    /// PlaySound waits on it.
    /// </summary>
    private bool m_soundready;

    public int Angry
    {
        get
        {
            // Reads are capped at 100. AddAngry adds through this getter, so the stored value
            // settles at 101 instead of growing: the getter returns 100, and adding one stores 101
            // again.
            return angry > 100 ? 100 : angry;
        }
        set
        {
            angry = value;
        }
    }

    public string IconID
    {
        get
        {
            return bnData.ModelID;
        }
    }
    public ArenaField Battle
    {
        get;
        set;
    }

    public bool IsPasue
    {
        get;
        set;
    }

    public void Init(float attRate, BattleGame bg, bool isLeft)
    {

	}

    // Awake: SetData starts loading the sounds into the player in the frame the node is made, before its Start.
    void Awake()
    {
        m_musicPlayer = GetComponent<MusicPlayer>();
    }

    public void SetData(ArenaField am, BattleNodeData data)
    {
        this.Battle = am;
        this.bnData = data;
        // Attack area sizes come from the model config keyed by CfgID, while sounds are keyed by
        // ModelID (see InitSound).
        ModelConfigItem ci = ConfigManager.GetConfig<ModelConfigItem>(data.CfgID);

        AtkAreaY = ci.AtkY;
        AtkAreaX = ci.AtkX;
        InitSound();

        // Calls AddAngry every second from now on. It only counts while Battle.GameStart is true,
        // so rage starts filling when the battle starts.
        InvokeRepeating("AddAngry", 0, 1.0f);
    }

    private void AddAngry()
    {
        if (Battle.GameStart)
        {
            Angry += 1;
        }
    }

    public float AtkRate
    {
        get
        {
            return bnData.AtkRate;
        }
    }

    public string ID
    {
        get
        {
            return bnData.CfgID;
        }
    }

    private ArenaNodeAI StateManager
    {
        get
        {
            // Found lazily among the children and cached, so the AI object may be attached after
            // this node is created.
            if (m_stateManager == null)
            {
                m_stateManager = GetComponentInChildren<ArenaNodeAI>();
            }
            return m_stateManager;
        }
    }

    public T SetState<T>() where T : ArenaNodeAction
    {
        if (StateManager != null)
        {
            // The action component must sit on the same object as the state manager, and the
            // result of StateManager.SetState is cast back to T. Returns null when there is no
            // manager or no such component.
            T soldir = StateManager.GetComponent<T>();
            if ((soldir != null) && (StateManager != null))
            {
                return (T)StateManager.SetState(soldir);
            }
        }
        return null;
    }

    public ArenaNodeAction CurState
    {
        get
        {
            return StateManager.CurState;
        }
    }
    private void InitStates()
    {
        if (StateManager != null)
        {
            // Hands this node to the state manager; InitArenaStates is the public way to reach
            // this.
            m_stateManager.Init(this);
        }
    }

    //朝向某个目标
    public void LookAt(ArenaNode node)
    {
        Vector3 pos = node.transform.position;
        LookAt(pos);
    }

    void LookAt(Vector3 tar)
    {
        AvatarCreator ac = GetComponent<AvatarCreator>();
        GameObject model = ac.Model;
        if (model != null)
        {
            // A negative z scale mirrors the model, so it is aimed at the target reflected through
            // this node's position: at (0,0,0) with a target at (3,0,1) it looks at (-3,0,-1).
            if (model.transform.localScale.z < 0)
            {
                Vector3 newVec = 2 * transform.position - tar;
                model.transform.LookAt(newVec);
            }
            else
            {
                model.transform.LookAt(tar);
            }
            Vector3 angle = model.transform.localEulerAngles;
            // Only the yaw is kept, so the model turns on the ground plane without tilting toward
            // a target above or below it.
            angle.x = 0;
            angle.z = 0;
            model.transform.localEulerAngles = angle;
        }
    }

    void SetAngle(Vector3 angle)
    {
        AvatarCreator ac = GetComponent<AvatarCreator>();
        GameObject model = ac.Model;
        if (model != null)
        {
            model.transform.localEulerAngles = angle;
        }
    }

    public float CurAniTime { get; private set; }

    public IEnumerator PlaySkill(string aniname)
    {
        // Records SpSkill11 as the current animation, restarts the named clip from its beginning
        // and waits for its full length.
        m_curAni = EmAnimation.SpSkill11;
        if (Ani != null && Ani[aniname] != null)
        {
            Ani.Stop();
            Ani[aniname].time = 0;
            CurAniTime = Ani[aniname].length;
            Ani.Play(aniname);
        }
        yield return new WaitForSeconds(CurAniTime);
    }

    public Animation Ani
    {
        get
        {
            if (m_ani == null)
            {
                m_ani = GetComponentInChildren<Animation>();
            }
            return m_ani;
        }
    }

    public EmAnimationType AniType { get; private set; }
    public void PlayVictory()
    {
        AniType = EmAnimationType.VictoryDancing;
        StartCoroutine(PlayAni(EmAnimation.Victory11));
    }
    public void PlayIdleAni()
    {
        AniType = EmAnimationType.Idle;
        StartCoroutine(PlayAni(EmAnimation.Idle11));
    }
    public void PlayMoveAni()
    {
        AniType = EmAnimationType.Running;
        // Running uses a fixed yaw of 90 degrees instead of facing a target.
        SetAngle(new Vector3(0, 90, 0));
        StartCoroutine(PlayAni(EmAnimation.Run11));
    }

    /// <summary>
    /// With the default maxtime of -1 the clip plays at normal speed for its full length (see
    /// PlayAni).
    /// </summary>
    public void PlayAttackAni(bool isRand = true, float maxtime = -1)
    {
        AniType = EmAnimationType.Atking;
        EmAnimation ani;
        if (isRand)
        {
            ani = (EmAnimation)(BattleRandom.Range(0, 2) == 0 ? 0 : 1);
        }
        else
        {
            ani = EmAnimation.Atk11;
        }
        StartCoroutine(PlayAni(ani, maxtime));
    }

    public IEnumerator PlayAni(EmAnimation ani, float maxtime = 0)
    {
        // The action sound starts before the clip check, so it plays even when the model has no
        // clip of that name.
        PlayActionSound(ani);
        CurAniTime = 0;
        m_curAni = ani;
        // Clip names are the enum name in lower case, e.g. Run11 becomes "run11".
        string aniname = ani.ToString().ToLower();
        if (Ani != null)
        {
            if (Ani.GetClip(aniname) == null)
                yield break;
            if (Ani[aniname] != null)
            {
                Ani[aniname].speed = 1;
                float len = Ani[aniname].length;
                // A positive maxtime shorter than the clip speeds the clip up to fit: a 2 s clip
                // with maxtime 0.5 plays at speed 4 and CurAniTime is 0.5. Otherwise the clip
                // plays at speed 1 for its own length.
                if (maxtime <= 0 || maxtime > len)
                {
                    CurAniTime = len;
                }
                else
                {
                    if (len > 0)
                    {
                        Ani[aniname].speed = len / maxtime;
                    }
                    CurAniTime = maxtime;
                }
                Ani[aniname].time = 0;
                Ani.Play(aniname);
            }
        }
        // When no clip was played, CurAniTime stays 0 and the coroutine ends without waiting.
        if (CurAniTime > 0)
            yield return new WaitForSeconds(CurAniTime);
    }
    #region 音效

    private void InitSound()
    {
        // Sound config is keyed by ModelID. Without one, sounds count as ready at once and every
        // lookup returns an empty string.
        Sound = ConfigManager.GetConfig<SoundConfigItem>(bnData.ModelID);
        if (Sound != null)
        {
            StartCoroutine(AddSounds(Sound));
        }
        else
        {
            m_soundready = true;
        }
    }

    private IEnumerator AddSounds(SoundConfigItem sd)
    {
        // The four clips load one after another and are added to the player's clip list;
        // m_soundready is set only after all of them finish.
        yield return StartCoroutine(AddSound(sd.Prepare));
        yield return StartCoroutine(AddSound(sd.AtkDefault));
        yield return StartCoroutine(AddSound(sd.Dange));
        yield return StartCoroutine(AddSound(sd.Dead));
        m_soundready = true;
    }
    private IEnumerator AddSound(string sound)
    {
        // "0" and empty names mean no sound, and a clip that fails to load is skipped silently.
        if (sound == "0" || string.IsNullOrEmpty(sound))
            yield break;
        Loader resm = new Loader(sound, EmResType.Sound);
        yield return StartCoroutine(resm.Load());
        AudioClip res = resm.GetContent<AudioClip>();
        if (res != null)
        {
            m_musicPlayer.AudioClips.Add(res);
        }
    }

    private void PlayActionSound(EmAnimation ani)
    {
        string ssound = GetSound(ani);
        StartCoroutine(PlaySound(ssound));
    }

    public void PlayDangeSound()
    {
        if (Sound != null)
        {
            StartCoroutine(PlaySound(Sound.Dange));
        }
    }
    /// <summary>
    /// 播放战前音效（登场）
    /// </summary>
    public void PlayPrepareSound()
    {
        if (Sound != null)
        {
            StartCoroutine(PlaySound(Sound.Prepare));
        }
    }
    private IEnumerator PlaySound(string sound)
    {
        if (m_musicPlayer == null)
            yield break;
        // Holds the request one frame at a time until loading has finished, so sounds asked for
        // early still play.
        while (!m_soundready)
            yield return 1;
        m_musicPlayer.Play(sound, false);
    }
    private string GetSound(EmAnimation ani)
    {
        SoundConfigItem  ci= Sound;
        if(ci == null)
        {
            return string.Empty;
        }
        // Idle, run, victory and walk have no sound and end at the empty string, as does any
        // animation not listed.
        switch(ani)
        {
            case EmAnimation.Atk11:
            case EmAnimation.Atk12:
                return ci.AtkDefault;
            case EmAnimation.Dead11:
                return ci.Dead;
            case EmAnimation.Idle11:
                break;
            case EmAnimation.Run11:
                break;
            case EmAnimation.Skill11:
                return ci.Skill;
            case EmAnimation.SpSkill11:
                return ci.SpSkill;
            case EmAnimation.Victory11:
                break;
            case EmAnimation.Walk11:
                break;                     
        }
        return string.Empty;
    }
    #endregion

    public void InitArenaStates()
    {
        InitStates();
    }
}
