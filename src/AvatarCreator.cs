/*
 * Builds and dresses the character model under this object and plays its animations. A model
 * either comes whole from a hero prefab, or is assembled in the AvatarContainer from a bone prefab
 * plus part prefabs that load asynchronously. CreateModel or CreateWingUIModel instantiate and
 * scale the hero prefab, optionally swapping its texture and adding a wing on the spine bone.
 * Model returns the instantiated prefab when there is one and otherwise the container's avatar.
 * Every load goes through Loader coroutines, so the IEnumerator methods must be run with
 * StartCoroutine and waited on before Model is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色类
/// 可以加载整个角色 包括各种mesh 
/// 每次指定加载的骨骼 下次更换模型 部件 动画 都很方便
/// 策划大哥总是隔三差五的搞些花样 你看 光更换模型都给了这么多种方法
/// 有时候不需要换模型 需要换模型部件 这个类都支持
/// 策划大哥 再也不用担心会要求换动画 换模型部件了 因为这个方法很灵活很常用
/// 
/// </summary>
[RequireComponent(typeof(AvatarContainer))]
public class AvatarCreator : MonoBehaviour
{
    private AvatarContainer m_avatar;
    private GameObject m_model;
    private Animation m_ani;
    /// <summary>
    /// Ten tint colours indexed by level; SetColor(int) clamps any index into the range 0 to 9.
    /// </summary>
    private readonly Color[] m_colors = new Color[]{new Color(160/255f,155/255f,150/255f),
            new Color(255/255f, 255/255f, 255/255f),
            new Color(255/255f, 209/255f, 82/255f),
            new Color(75/255f, 202/255f, 90/255f),
            new Color(52/255f, 178/255f, 242/255f),
            new Color(120/255f, 49/255f, 255/255f),
            new Color(67/255f, 97/255f, 255/255f),
            new Color(255/255f, 88/255f, 59/255f),
            new Color(202/255f, 27/255f, 27/255f),
            new Color(52/255f, 63/255f, 76/255f)
        };

    public GameObject Model
    {
        get
        {
            if (m_model != null)
                return m_model;
            // The container's avatar is used only when no prefab model has been created.
            if (m_avatar.Avatar != null && m_avatar.Avatar.transform != null)
                return m_avatar.Avatar;
            return null;
        }
    }
    /// <summary>
    /// Angle and Scale are stored in the AvatarContainer, and the Create methods apply them to each
    /// new model.
    /// </summary>
    public Vector3 Angle
    {
        get
        {
            return m_avatar.Angle;
        }
        set
        {
            m_avatar.Angle = value;
        }
    }
    public Vector3 Scale
    {
        get
        {
            return m_avatar.Scale;
        }
        set
        {
            m_avatar.Scale = value;
        }
    }

    void Awake()
    {
        m_avatar = GetComponent<AvatarContainer>();
    }

    /// <summary>
    /// Drops the avatar's parts before its object is destroyed.
    /// </summary>
    public void Release()
    {
        m_avatar.ClearAllParts();
    }
    void Start()
    {
    }

    /// <summary>
    /// 创建角色
    /// avatarBone包含了角色的骨骼和动画
    /// 这个物体有个Model节点 avatarMesh是包含了这个tran上的物体mesh
    /// </summary>
    public IEnumerator WaitCreate(string modelname)
    {
        yield return StartCoroutine(InitBoneAndAnimation(modelname));
        m_avatar.UpdateAvatar();
    }

    private IEnumerator InitBoneAndAnimation(string modelname)
    {
        Loader loader = new Loader(modelname, EmResType.Avatar);
        //等待资源下载结束
        yield return StartCoroutine(loader.Load());
        GameObject model = loader.GetContent<GameObject>();
        if (model == null)
            throw new Exception(modelname+" is null");
        m_avatar.SetBone(model);
    }
    /// <summary>
    /// 增加角色模型和部件
    /// </summary>
    /// <param name="part">部件类型</param>
    /// <param name="goname">模型名称</param>
    public void AddAvartarPart(string goname, EmAvatarPart part)
    {
        // The part loads in its own coroutine, and the caller has no handle to wait for it.
        StartCoroutine(WaitAddPart(goname, part));
    }

    public IEnumerator AddAvatarAllParts(Dictionary<EmAvatarPart, string> parts)
    {
        // Existing parts are cleared first. Each part then loads in its own coroutine without
        // being awaited, so this returns after one frame while loads may still be running.
        m_avatar.ClearAllParts();
        foreach (var part in parts)
        {
            StartCoroutine(WaitAddPart(part.Value, part.Key));
        }
        yield return 1;
    }

    public IEnumerator WaitAddPart(string goname, EmAvatarPart part)
    {
        yield return StartCoroutine(WaitGetRes(goname, part));
        // A weapon also brings a second weapon named with a "_1" suffix, e.g. "w10" loads "w10_1"
        // as Weapon2, and any old Weapon2 is removed first. Loading Weapon2 does not repeat this
        // step.
        if (part == EmAvatarPart.Weapon)//双武器
        {
            DelAvartarPart(EmAvatarPart.Weapon2);
            StartCoroutine(WaitAddPart(goname + "_1", EmAvatarPart.Weapon2));
        }
        // Each finished part triggers its own UpdateAvatar.
        m_avatar.UpdateAvatar();
    }

    protected virtual IEnumerator WaitGetRes(string goname, EmAvatarPart part)
    {
        Loader loader = new Loader(goname, EmResType.Avatar);
        //等待资源下载结束
        yield return StartCoroutine(loader.Load());
        GameObject model = loader.GetContent<GameObject>();
        // A part whose prefab fails to load is skipped without an error.
        if (model != null)
        {
            m_avatar.AddPart((int)part, model);
        }
    }
    /// <summary>
    /// 删除角色部件
    /// </summary>
    /// <param name="part">部件类型</param>
    /// <param name="ori">衣服、裤子、鞋子、头发删除后换上的模型名称</param>
    public void DelAvartarPart(EmAvatarPart part, string ori = "")
    {
        // Cloth, pants, shoes and head are never left empty: removing one loads the replacement
        // model ori into its slot instead.
        if (part == EmAvatarPart.Cloth)
        {
            StartCoroutine(WaitAddPart(ori, EmAvatarPart.Cloth));
        }
        else if (part == EmAvatarPart.Pants)
        {
            StartCoroutine(WaitAddPart(ori, EmAvatarPart.Pants));
        }
        else if (part == EmAvatarPart.Shoes)
        {
            StartCoroutine(WaitAddPart(ori, EmAvatarPart.Shoes));
        }
        else if (part == EmAvatarPart.Head)
        {
            StartCoroutine(WaitAddPart(ori, EmAvatarPart.Head));
        }
        else
        {
            m_avatar.DelPart((int)part);
            if (part == EmAvatarPart.Weapon)// 删除的武器部分 还要删除单独指定的的左手武器
            {
                m_avatar.DelPart((int)EmAvatarPart.VestWeapon);
            }
            // Only this branch updates the avatar directly; the replacement branches update when
            // WaitAddPart finishes.
            m_avatar.UpdateAvatar();
        }
    }

    public float PlayAni(EmAnimation ani)
    {
        return PlayAni(ani.ToString().ToLower());
    }

    public float PlayAni(string ani)
    {
        // Returns the clip length, or 0 when there is no Animation in the children or no clip of
        // that name.
        if (m_ani == null)
        {
            m_ani = GetComponentInChildren<Animation>();
        }
        if (m_ani != null)
        {
            AnimationClip clip = m_ani.GetClip(ani);
            if (clip != null)
            {
                m_ani.Play(ani);
                return clip.length;
            }
            else
            {
                Debug.Log("clip:" + ani + " not exsit");
            }
        }
        return 0;
    }

    public IEnumerator CreateModel(string modelname, bool samelayer = false, string wingid = null, int godId = 0)
    {
        if (m_model != null)
        {
            GameObject.Destroy(m_model);
        }
        Loader loader = new Loader(modelname, EmResType.Hero, 9999f, ConfigManager.ResKey, false);
        //等待资源下载结束
        yield return StartCoroutine(loader.Load());
        // m_model is checked again after loading, because another call may have created a model
        // while this one waited.
        if (m_model != null)
        {
            GameObject.Destroy(m_model);
        }
        GameObject model = loader.GetContent<GameObject>();
        if (model == null)
            throw new Exception(string.Format("model:{0} is not exist", modelname));
        m_model = (GameObject)GameObject.Instantiate(model);
        m_model.transform.parent = this.transform;
        m_model.transform.localPosition = Vector3.zero;
        m_model.transform.localEulerAngles = Angle;
        // The prefab's own scale is multiplied per axis by Scale. A prefab scale of (1,1,-1) with
        // Scale (2,2,2) gives (2,2,-2), which keeps any mirroring that ArenaNode.LookAt checks
        // for.
        Vector3 axis = m_model.transform.localScale;
        axis.x *= Scale.x;
        axis.y *= Scale.y;
        axis.z *= Scale.z;
        m_model.transform.localScale = axis;

        // For a positive godId, the main texture is swapped for one named after the current
        // texture plus "_". If that texture does not load, the original stays.
        if (godId > 0)
        {
            SkinnedMeshRenderer smr = m_model.GetComponentInChildren<SkinnedMeshRenderer>();
            if (smr != null)
            {
                Material matData = smr.material;
                Loader texLoader = new Loader(matData.mainTexture.name + "_", EmResType.GodTexture, 9999f, ConfigManager.ResKey, false);
                yield return StartCoroutine(texLoader.Load());
                Texture tex = texLoader.GetContent<Texture>();
                if (tex != null)
                {
                    smr.material.mainTexture = tex;
                }
            }
        }

        // Null, empty and "-1" wing ids mean no wing.
        if (!string.IsNullOrEmpty(wingid) && wingid != "-1")
        {
            Loader wingloader = new Loader(wingid, EmResType.Wing, 9999f, ConfigManager.ResKey, false);
            yield return StartCoroutine(wingloader.Load());
            GameObject go = wingloader.GetContent<GameObject>();
            if (go != null)
            {
                GameObject igo = (GameObject)GameObject.Instantiate(go);
                Transform node = ObjectHelp.GetChildComponent<Transform>(m_model, "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1");
                // The wing is attached to the spine bone at a fixed offset and rotation. A model
                // without that bone path gets no wing, and the wing instance is destroyed.
                if (node != null)
                {
                    igo.transform.parent = node;
                    igo.transform.localPosition = new Vector3(0, -0.4f, 0);
                    igo.transform.localEulerAngles = new Vector3(-90, 90, 0);
                    igo.transform.localScale = Vector3.one;
                }
                else
                {
                    GameObject.Destroy(igo);
                }
            }
        }

        // With samelayer, this object's own layer is passed to ObjectHelp.SetLayer.
        if (samelayer)
        {
            ObjectHelp.SetLayer(this, gameObject.layer);
        }
    }
    
    /// <summary>
    /// 创建翅膀UI模型
    /// </summary>
    public IEnumerator CreateWingUIModel(string modelname, bool samelayer = false, string wingid = null, int godid = 0)
    {
        // Loads the hero model the same way as CreateModel; only the wing placement differs.
        if (m_model != null)
        {
            GameObject.Destroy(m_model);
        }
        Loader loader = new Loader(modelname, EmResType.Hero, 9999f, ConfigManager.ResKey, false);
        //等待资源下载结束
        yield return StartCoroutine(loader.Load());
        if (m_model != null)
        {
            GameObject.Destroy(m_model);
        }
        GameObject model = loader.GetContent<GameObject>();
        if (model == null)
            throw new Exception(string.Format("model:{0} is not exist", modelname));
        m_model = (GameObject)GameObject.Instantiate(model);
        m_model.transform.parent = this.transform;
        m_model.transform.localPosition = Vector3.zero;
        m_model.transform.localEulerAngles = Angle;
        Vector3 axis = m_model.transform.localScale;
        axis.x *= Scale.x;
        axis.y *= Scale.y;
        axis.z *= Scale.z;
        m_model.transform.localScale = axis;

        if (godid > 0)
        {
            SkinnedMeshRenderer smr = m_model.GetComponentInChildren<SkinnedMeshRenderer>();
            if (smr != null)
            {
                Material matData = smr.material;
                Loader texLoader = new Loader(matData.mainTexture.name + "_", EmResType.GodTexture, 9999f, ConfigManager.ResKey, false);
                yield return StartCoroutine(texLoader.Load());
                Texture tex = texLoader.GetContent<Texture>();
                if (tex != null)
                {
                    smr.material.mainTexture = tex;
                }
            }
        }

        if (!string.IsNullOrEmpty(wingid) && wingid != "-1")
        {
            Loader wingloader = new Loader(wingid, EmResType.Wing, 9999f, ConfigManager.ResKey, false);
            yield return StartCoroutine(wingloader.Load());
            GameObject go = wingloader.GetContent<GameObject>();
            if (go != null)
            {
                GameObject igo = (GameObject)GameObject.Instantiate(go);
                Transform node = ObjectHelp.GetChildComponent<Transform>(m_model, "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1");
                if (node != null)
                {
                    // The holder is put under the spine bone, offset by that bone's own
                    // localPosition, and then reparented to the model root. Setting
                    // transform.parent keeps the world position, so only its local coordinates
                    // change.
                    GameObject nobj = new GameObject();
                    nobj.transform.parent = node;
                    nobj.transform.localPosition = node.localPosition;
                    nobj.transform.localScale = Vector3.one;

                    nobj.transform.parent = m_model.transform;
                    nobj.transform.localEulerAngles = Vector3.zero;
                    Vector3 tmp = nobj.transform.localPosition;
                    // The holder's rotation is zeroed and its local depth is forced to a fixed z,
                    // while x and y are kept from the bone placement.
                    nobj.transform.localPosition = new Vector3(tmp.x, tmp.y, -6.63f);

                    // The wing sits at the holder's origin with no extra rotation or scale.
                    igo.transform.parent = nobj.transform;

                    igo.transform.localEulerAngles = Vector3.zero;
                    igo.transform.localPosition = Vector3.zero;
                    igo.transform.localScale = Vector3.one;
                }
                else
                {
                    GameObject.Destroy(igo);
                }
            }
        }

        if (samelayer)
        {
            ObjectHelp.SetLayer(this, gameObject.layer);
        }
    }
    /// <summary>
    /// 设置模型颜色
    /// </summary>
    private void SetColor(int index)
    {
        // The index is clamped to the table, so any negative index gets the first colour and any
        // index past the end gets the last.
        index = Mathf.Clamp(index, 0, m_colors.Length - 1);
        Color color = m_colors[index];
        SetColor(color);
    }

    public void SetColorByLevel(int lv)
    {
        // Two levels share a colour. Level 7 gives index 3. Level 30 gives 15, which is past the
        // 10 entries, so the last colour is used. Level 20 gives 10, which SetColor clamps to 9.
        int index = (int)(lv / 2);
        if (index > m_colors.Length)
        {
            SetColor(m_colors.Length - 1);
        }
        else
        {
            SetColor(index);
        }
    }

    /// <summary>
    /// 设置模型颜色
    /// </summary>
    public void SetColor(Color color)
    {
        // Only the first Renderer under Model is tinted, and only if its material has a _Color
        // property.
        Renderer m = Model.GetComponentInChildren<Renderer>();
        if (m == null)
        {
            return;
        }
        if (!m.material.HasProperty("_Color"))
        {
            return;
        }
        m.material.SetColor("_Color", color);
    }

    public IEnumerator AddAI(string modelname)
    {
        Loader loader = new Loader(modelname, EmResType.AI);
        //等待资源下载结束
        yield return StartCoroutine(loader.Load());
        GameObject model = loader.GetContent<GameObject>();
        if (model == null)
            throw new Exception(string.Format("AI:{0} is not exist", modelname));
        // The AI prefab is instantiated under this object with its transform reset and is named
        // after modelname. ArenaNode looks up ArenaNodeAI with GetComponentInChildren, so one
        // carried by this prefab would be found there.
        GameObject ai = (GameObject)GameObject.Instantiate(model);
        ai.transform.parent = this.transform;
        ai.transform.localPosition = Vector3.zero;
        ai.transform.localEulerAngles = Vector3.zero;
        ai.transform.localScale = Vector3.one;
        ai.name = modelname;
    }

}
