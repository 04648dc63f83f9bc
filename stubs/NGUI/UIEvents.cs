// NGUI's stand-in: event delivery (UICamera.Notify, UIEventListener, UIButtonMessage, UIForwardEvents) as NGUI 2.x does it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// NGUI's event camera. Nothing is rendered or raycast here: whoever plays the user's part calls
/// Notify(go, "OnClick", null), which SendMessages to go's components as NGUI does for a touch.
/// </summary>
public class UICamera : MonoBehaviour
{
    private static readonly List<UICamera> s_list = new List<UICamera>();

    /// <summary>Camera of the UICamera that handled the last event.</summary>
    public static Camera currentCamera;

    public static GameObject genericEventHandler;

    public Camera cachedCamera
    {
        get { return GetComponent<Camera>(); }
    }

    /// <summary>Camera of the first UICamera.</summary>
    public static Camera mainCamera
    {
        get { return s_list.Count > 0 ? s_list[0].cachedCamera : null; }
    }

    protected virtual void OnEnable()
    {
        s_list.Add(this);
    }

    protected virtual void OnDisable()
    {
        s_list.Remove(this);
    }

    /// <summary>NGUI raycasts through its cameras every frame, which leaves currentCamera set.</summary>
    protected virtual void Update()
    {
        if (s_list.Count > 0 && s_list[0] == this && currentCamera == null)
        {
            currentCamera = cachedCamera;
        }
    }

    /// <summary>
    /// The UICamera for objects on this layer: the one whose object is on it (the stand-in keeps no
    /// culling masks), else the first; null when there is none.
    /// </summary>
    public static UICamera FindCameraForLayer(int layer)
    {
        foreach (UICamera c in s_list)
        {
            if (c.gameObject.layer == layer)
            {
                return c;
            }
        }
        return s_list.Count > 0 ? s_list[0] : null;
    }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null)
        {
            return;
        }
        UICamera uc = FindCameraForLayer(go.layer);
        if (uc != null)
        {
            currentCamera = uc.cachedCamera;
        }
        else if (currentCamera == null)
        {
            currentCamera = mainCamera;
        }
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        if (genericEventHandler != null && genericEventHandler != go)
        {
            genericEventHandler.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Sends to receiver, or when it is null to the nearest of go and its parents that has a method
    /// named func (the place a prefab wires its eventReceiver to).
    /// </summary>
    internal static void SendTo(GameObject receiver, GameObject go, string func, object arg)
    {
        if (string.IsNullOrEmpty(func))
        {
            return;
        }
        if (receiver == null)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (HasMethod(t.gameObject, func))
                {
                    receiver = t.gameObject;
                    break;
                }
            }
        }
        if (receiver != null)
        {
            receiver.SendMessage(func, arg, SendMessageOptions.DontRequireReceiver);
        }
    }

    private static bool HasMethod(GameObject go, string func)
    {
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            for (Type t = mb == null ? null : mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                if (t.GetMethod(func, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) != null)
                {
                    return true;
                }
            }
        }
        return false;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public VoidDelegate onSubmit;
    public BoolDelegate onHover;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;
    public VectorDelegate onDrag;

    protected virtual void OnClick() { if (onClick != null) onClick(gameObject); }
    protected virtual void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    protected virtual void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
    protected virtual void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
    protected virtual void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    protected virtual void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }
    protected virtual void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}

/// <summary>On its trigger, calls functionName(gameObject) on target (itself when target is null).</summary>
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
        OnDoubleClick,
    }

    /// <summary>Null sends to this object (NGUI). HideInInspector: stand-in placeholders leave it unwired.</summary>
    [HideInInspector] public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren;

    protected virtual void OnHover(bool isOver)
    {
        if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))) Send();
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
    }

    protected virtual void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick) Send();
    }

    protected virtual void OnDoubleClick()
    {
        if (enabled && trigger == Trigger.OnDoubleClick) Send();
    }

    private void Send()
    {
        if (string.IsNullOrEmpty(functionName))
        {
            return;
        }
        if (target == null)
        {
            target = gameObject;
        }
        if (includeChildren)
        {
            foreach (Transform t in target.GetComponentsInChildren<Transform>())
            {
                t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>Passes the events whose flag is set on to target (NGUI: all flags start off).</summary>
public class UIForwardEvents : MonoBehaviour
{
    [HideInInspector] public GameObject target;
    public bool onHover;
    public bool onPress;
    public bool onClick;
    public bool onDoubleClick;
    public bool onSelect;
    public bool onDrag;
    public bool onSubmit;

    private bool Forwards(bool flag)
    {
        return flag && target != null && enabled && gameObject.activeInHierarchy;
    }

    protected virtual void OnHover(bool isOver) { if (Forwards(onHover)) target.SendMessage("OnHover", isOver, SendMessageOptions.DontRequireReceiver); }
    protected virtual void OnPress(bool pressed) { if (Forwards(onPress)) target.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver); }
    protected virtual void OnClick() { if (Forwards(onClick)) target.SendMessage("OnClick", gameObject, SendMessageOptions.DontRequireReceiver); }
    protected virtual void OnDoubleClick() { if (Forwards(onDoubleClick)) target.SendMessage("OnDoubleClick", gameObject, SendMessageOptions.DontRequireReceiver); }
    protected virtual void OnSelect(bool selected) { if (Forwards(onSelect)) target.SendMessage("OnSelect", selected, SendMessageOptions.DontRequireReceiver); }
    protected virtual void OnDrag(Vector2 delta) { if (Forwards(onDrag)) target.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver); }
    protected virtual void OnSubmit() { if (Forwards(onSubmit)) target.SendMessage("OnSubmit", gameObject, SendMessageOptions.DontRequireReceiver); }
}
