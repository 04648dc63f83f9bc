// Stand-in for the iTween tweening plug-in: MoveTo/ScaleTo/ScaleFrom/ValueTo/ShakeRotation/Stop as src calls
// them, played linearly over frames with delay, onupdate and oncomplete messages (easing types are not shaped).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private enum Kind { Move, Scale, Value, Shake }

    private Kind m_kind;
    private Hashtable m_args;
    private float m_time, m_delay, m_elapsed;
    private Vector3 m_from, m_to;
    private Vector3[] m_path;
    private float m_valueFrom, m_valueTo;
    private bool m_intValue;
    private string m_name;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i].ToString()] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Move, args);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, Kind.Scale, Hash("scale", scale, "time", time));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Scale, args);
    }

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        args = Copy(args);
        Vector3 end = target.transform.localScale;
        target.transform.localScale = (Vector3)args["scale"];
        args["scale"] = end;
        Launch(target, Kind.Scale, args);
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Value, args);
    }

    public static void ShakeRotation(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Shake, args);
    }

    public static void Stop()
    {
        foreach (iTween tween in FindObjectsOfType<iTween>())
        {
            Destroy(tween);
        }
    }

    public static void StopByName(string name)
    {
        foreach (iTween tween in FindObjectsOfType<iTween>())
        {
            if (tween.m_name == name)
            {
                Destroy(tween);
            }
        }
    }

    private static Hashtable Copy(Hashtable args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry entry in args)
        {
            table[entry.Key.ToString()] = entry.Value;
        }
        return table;
    }

    private static float Float(Hashtable args, string key, float def)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : def;
    }

    private static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        args = Copy(args);
        iTween tween = target.AddComponent<iTween>();
        tween.m_kind = kind;
        tween.m_args = args;
        // Only a time is read here; a speed key, which iTween accepts in place of time, is
        // ignored.
        tween.m_time = Float(args, "time", 1f);
        tween.m_delay = Float(args, "delay", 0f);
        tween.m_name = args["name"] as string;
        Transform tr = target.transform;
        bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
        switch (kind)
        {
            case Kind.Move:
                tween.m_from = local ? tr.localPosition : tr.position;
                // The target position is read only as a Vector3 (a Transform fails the cast),
                // whereas iTween also accepts a Transform here.
                tween.m_to = args.ContainsKey("position") ? (Vector3)args["position"] : tween.m_from;
                if (args.ContainsKey("x")) tween.m_to.x = Float(args, "x", 0f);
                if (args.ContainsKey("y")) tween.m_to.y = Float(args, "y", 0f);
                if (args.ContainsKey("z")) tween.m_to.z = Float(args, "z", 0f);
                tween.m_path = PathOf(args["path"]);
                break;
            case Kind.Scale:
                tween.m_from = tr.localScale;
                tween.m_to = (Vector3)args["scale"];
                break;
            case Kind.Value:
                tween.m_intValue = args["from"] is int && args["to"] is int;
                tween.m_valueFrom = Float(args, "from", 0f);
                tween.m_valueTo = Float(args, "to", 0f);
                break;
            case Kind.Shake:
                tween.m_from = tr.localEulerAngles;
                break;
        }
    }

    private static Vector3[] PathOf(object path)
    {
        if (path is Vector3[])
        {
            return (Vector3[])path;
        }
        var list = new List<Vector3>();
        if (path is Transform[])
        {
            foreach (Transform t in (Transform[])path) list.Add(t.position);
            return list.ToArray();
        }
        if (path is GameObject[])
        {
            foreach (GameObject go in (GameObject[])path) list.Add(go.transform.position);
            return list.ToArray();
        }
        return null;
    }

    private void Update()
    {
        bool unscaled = m_args.ContainsKey("ignoretimescale") && (bool)m_args["ignoretimescale"];
        float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        if (m_delay > 0f)
        {
            m_delay -= dt;
            return;
        }
        m_elapsed += dt;
        float t = m_time <= 0f ? 1f : Mathf.Clamp(m_elapsed / m_time, 0f, 1f);
        Apply(t);
        if (t >= 1f)
        {
            Destroy(this);
            Message("oncomplete", "oncompletetarget", m_args["oncompleteparams"]);
        }
    }

    private void Apply(float t)
    {
        Transform tr = transform;
        switch (m_kind)
        {
            case Kind.Move:
                // In this stub a path is followed along straight segments, each pair of points
                // getting an equal share of t; iTween moves along a curve through the points.
                Vector3 pos = m_path != null && m_path.Length > 0 ? OnPath(t) : Vector3.Lerp(m_from, m_to, t);
                if (m_args.ContainsKey("islocal") && (bool)m_args["islocal"]) tr.localPosition = pos; else tr.position = pos;
                break;
            case Kind.Scale:
                tr.localScale = Vector3.Lerp(m_from, m_to, t);
                break;
            case Kind.Value:
                float value = m_valueFrom + (m_valueTo - m_valueFrom) * t;
                Message("onupdate", "onupdatetarget", m_intValue ? (object)Mathf.RoundToInt(value) : value);
                break;
            case Kind.Shake:
                // The shake only holds the starting angles every frame, so nothing shakes, unlike
                // iTween's ShakeRotation.
                tr.localEulerAngles = m_from;
                break;
        }
    }

    private Vector3 OnPath(float t)
    {
        if (m_path.Length == 1)
        {
            return m_path[0];
        }
        float f = t * (m_path.Length - 1);
        int i = Mathf.Min((int)f, m_path.Length - 2);
        return Vector3.Lerp(m_path[i], m_path[i + 1], f - i);
    }

    private void Message(string methodKey, string targetKey, object value)
    {
        string method = m_args[methodKey] as string;
        if (string.IsNullOrEmpty(method))
        {
            return;
        }
        GameObject target = m_args[targetKey] as GameObject ?? gameObject;
        target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }
}
