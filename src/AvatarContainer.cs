using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a character made of a bone model (skeleton and animations) and parts (cloth, weapon,
/// hair ...) keyed by EmAvatarPart. UpdateAvatar builds the character: one instance of the
/// bone model under this object, turned by Angle and sized by Scale, with an instance of every
/// part under it.
/// </summary>
public class AvatarContainer : MonoBehaviour
{
    private GameObject m_bone;
    private GameObject m_avatar;
    private readonly Dictionary<int, GameObject> m_parts = new Dictionary<int, GameObject>();
    private readonly Dictionary<int, GameObject> m_partObjects = new Dictionary<int, GameObject>();
    private Vector3 m_angle = Vector3.zero;
    private Vector3 m_scale = Vector3.one;

    /// <summary>
    /// The built character, or null before the first UpdateAvatar with a bone.
    /// </summary>
    public GameObject Avatar
    {
        get { return m_avatar; }
    }

    public Vector3 Angle
    {
        get { return m_angle; }
        set
        {
            m_angle = value;
            if (m_avatar != null)
            {
                m_avatar.transform.localEulerAngles = value;
            }
        }
    }

    public Vector3 Scale
    {
        get { return m_scale; }
        set
        {
            m_scale = value;
            if (m_avatar != null)
            {
                m_avatar.transform.localScale = value;
            }
        }
    }

    /// <summary>
    /// A new bone model replaces the built character at the next UpdateAvatar.
    /// </summary>
    public void SetBone(GameObject bone)
    {
        if (m_bone == bone)
        {
            return;
        }
        m_bone = bone;
        if (m_avatar != null)
        {
            Destroy(m_avatar);
            m_avatar = null;
            m_partObjects.Clear();
        }
    }

    public void AddPart(int part, GameObject model)
    {
        DelPart(part);
        m_parts[part] = model;
    }

    public void DelPart(int part)
    {
        m_parts.Remove(part);
        GameObject go;
        if (m_partObjects.TryGetValue(part, out go))
        {
            if (go != null)
            {
                Destroy(go);
            }
            m_partObjects.Remove(part);
        }
    }

    public void ClearAllParts()
    {
        foreach (var go in m_partObjects.Values)
        {
            if (go != null)
            {
                Destroy(go);
            }
        }
        m_partObjects.Clear();
        m_parts.Clear();
    }

    public void UpdateAvatar()
    {
        if (m_bone == null)
        {
            return;
        }
        if (m_avatar == null)
        {
            m_avatar = (GameObject)Instantiate(m_bone);
            m_avatar.name = m_bone.name;
            m_avatar.transform.parent = transform;
            m_avatar.transform.localPosition = Vector3.zero;
            m_avatar.transform.localEulerAngles = m_angle;
            m_avatar.transform.localScale = m_scale;
        }
        foreach (var part in m_parts)
        {
            if (m_partObjects.ContainsKey(part.Key) && m_partObjects[part.Key] != null)
            {
                continue;
            }
            var go = (GameObject)Instantiate(part.Value);
            go.name = part.Value.name;
            go.transform.parent = m_avatar.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            m_partObjects[part.Key] = go;
        }
    }
}
