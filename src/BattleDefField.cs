using System.Collections.Generic;
using GameData;
using LitJson;
using UnityEngine;

/// <summary>
/// The defence layout editor (root "DefenceManager" of the defence level): the player drops
/// heroes and units onto the defence slots in front of the castle, may leave the wall out, and
/// saves the layout (PlayerData.DefData, posted as "SaveFormation"). Slots are numbered as in a
/// battle's defender line: slot % 3 is the row, slot / 3 the column counted from the middle; slots
/// 0 and 1 stand behind the wall and stay empty without it.
/// </summary>
public class BattleDefField : BattleGame, INetReciver
{
    public const int SlotCount = 15;

    public float FirstX = 8f;
    public float ColumnGap = 2.5f;

    /// <summary>
    /// Whether the wall may be switched off here.
    /// </summary>
    public bool Needguide = true;

    /// <summary>
    /// The guide finger shown over the slots until the first drop.
    /// </summary>
    public GameObject Shouzhi;

    private readonly Dictionary<int, BattleNodeData> m_slots = new Dictionary<int, BattleNodeData>();
    private readonly List<GameObject> m_shadows = new List<GameObject>();

    public bool HaveWall { get; private set; }
    public bool Saved { get; private set; }

    internal void Awake()
    {
        for (int slot = 0; slot < SlotCount; slot++)
        {
            var shadow = new GameObject("shadow" + slot);
            shadow.transform.parent = transform;
            shadow.transform.position = SlotPos(slot);
            shadow.SetActive(false);
            m_shadows.Add(shadow);
        }
        Cancel();
    }

    public Vector3 SlotPos(int slot)
    {
        return new Vector3(FirstX + (slot / 3) * ColumnGap, 0, BattleNode.GetRowPos(slot % 3));
    }

    private int NearestSlot(Vector3 pos)
    {
        int best = -1;
        float dis = float.MaxValue;
        for (int slot = 0; slot < SlotCount; slot++)
        {
            float d = Vector3.Distance(SlotPos(slot), new Vector3(pos.x, 0, pos.z));
            if (d < dis)
            {
                dis = d;
                best = slot;
            }
        }
        return dis <= ColumnGap ? best : -1;
    }

    /// <summary>
    /// Puts the dropped unit on the free slot under it; false when there is none (or the slot is
    /// behind a wall that is left out).
    /// </summary>
    public bool TryAddNode(GameObject go, BattleNodeData data)
    {
        if (go == null || data == null)
        {
            return false;
        }
        int slot = NearestSlot(go.transform.position);
        if (slot < 0 || m_slots.ContainsKey(slot) || (!HaveWall && slot < 2))
        {
            return false;
        }
        m_slots.Add(slot, data);
        go.transform.position = SlotPos(slot);
        Saved = false;
        return true;
    }

    public void ChangeNeedWall()
    {
        HaveWall = !HaveWall;
        if (!HaveWall)
        {
            m_slots.Remove(0);
            m_slots.Remove(1);
        }
        Saved = false;
    }

    /// <summary>
    /// Drops the unsaved changes: the layout is the saved one again.
    /// </summary>
    public void Cancel()
    {
        m_slots.Clear();
        PvPDefData saved = PlayerData.DefData;
        HaveWall = saved == null || saved.WallOff != 1;
        if (saved != null)
        {
            if (saved.redheros != null)
            {
                foreach (RedHeroDefItem red in saved.redheros)
                {
                    RedHeroData hero = PlayerData.GetRedHero(red.ID);
                    if (hero != null && !m_slots.ContainsKey(red.pos))
                    {
                        m_slots.Add(red.pos, BattleNodeGenerater.GetDataFrom(hero));
                    }
                }
            }
            if (saved.blackheros != null)
            {
                foreach (BlackHeroDefItem black in saved.blackheros)
                {
                    BlackHeroData unit = PlayerData.GetBlackHero(black.ID);
                    if (unit != null && !m_slots.ContainsKey(black.pos))
                    {
                        m_slots.Add(black.pos, BattleNodeGenerater.GetDataFrom(unit));
                    }
                }
            }
        }
        Saved = true;
    }

    public void Save()
    {
        var data = new PvPDefData
        {
            WallOff = HaveWall ? 0 : 1,
            redheros = new List<RedHeroDefItem>(),
            blackheros = new List<BlackHeroDefItem>()
        };
        foreach (KeyValuePair<int, BattleNodeData> slot in m_slots)
        {
            if (slot.Value.HeroType == 0)
            {
                data.redheros.Add(new RedHeroDefItem { ID = slot.Value.HeroID, pos = slot.Key });
            }
            else
            {
                data.blackheros.Add(new BlackHeroDefItem { ID = slot.Value.HeroID, pos = slot.Key });
            }
        }
        PlayerData.DefData = data;
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(net.Post<GameResponseBase>("SaveFormation", OnSaved, "formation", JsonMapper.ToJson(data)));
    }

    private void OnSaved(GameResponseBase res)
    {
        Saved = true;
    }

    public void OnNetRevierError(GameResponseBase response)
    {
        Debug.LogWarning("defence layout not saved");
    }

    public void Exit()
    {
        GameManager.LoadLevel(Const.TOWNLEVEL);
    }

    public void ShowShadows()
    {
        SetShadows(true);
    }

    public void HideShadows()
    {
        SetShadows(false);
    }

    private void SetShadows(bool show)
    {
        for (int slot = 0; slot < m_shadows.Count; slot++)
        {
            bool free = !m_slots.ContainsKey(slot) && (HaveWall || slot >= 2);
            m_shadows[slot].SetActive(show && free);
        }
    }

    public void ShowRuanyindao()
    {
        if (Shouzhi != null)
        {
            Shouzhi.SetActive(true);
        }
    }

    public void CloseShouzhi()
    {
        if (Shouzhi != null)
        {
            Shouzhi.SetActive(false);
        }
    }
}
