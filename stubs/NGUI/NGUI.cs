// Replacement for the NGUI interface library: only the members that the scripts call, working on
// the engine stand-in. Written from the scripts' use of it.
using System;
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

/// <summary>A script on the UI camera: raycasts the mouse against the colliders on its own layer
/// and sends OnHover, OnPress, OnClick and OnTooltip to the widget under it.</summary>
public class UICamera : MonoBehaviour
{
    public static bool isOverUI { get; private set; }
    static GameObject hovered;
    GameObject pressed;
    Camera cam;

    public static bool IsHighlighted(GameObject go) { return hovered != null && hovered == go; }

    void Awake() { cam = GetComponent<Camera>(); }

    void OnDisable()
    {
        isOverUI = false;
        hovered = null;
    }

    void Update()
    {
        RaycastHit hit;
        bool over = Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, 1 << gameObject.layer);
        GameObject now = over ? hit.collider.gameObject : null;
        isOverUI = over;
        if (now != hovered)
        {
            if (hovered != null)
            {
                hovered.SendMessage("OnHover", false, SendMessageOptions.DontRequireReceiver);
                hovered.SendMessage("OnTooltip", false, SendMessageOptions.DontRequireReceiver);
            }
            hovered = now;
            if (now != null)
            {
                now.SendMessage("OnHover", true, SendMessageOptions.DontRequireReceiver);
                now.SendMessage("OnTooltip", true, SendMessageOptions.DontRequireReceiver);
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            pressed = hovered;
            if (pressed != null) pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        }
        if (Input.GetMouseButtonUp(0) && pressed != null)
        {
            GameObject released = pressed;
            pressed = null;
            released.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            if (released == hovered) released.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

/// <summary>Runs its tween in Update, forwards or in reverse, and disables itself at the end.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float tweenFactor;
    public Direction direction = Direction.Forward;

    public void PlayForward() { Play(Direction.Forward); }
    public void PlayReverse() { Play(Direction.Reverse); }
    /// <summary>Closes a tween that has run forwards, and opens one that is at its start or going back.</summary>
    public void Toggle() { Play(tweenFactor > 0f && direction == Direction.Forward ? Direction.Reverse : Direction.Forward); }

    void Play(Direction dir)
    {
        direction = dir;
        enabled = true;
    }

    void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        tweenFactor = Mathf.Clamp01(tweenFactor + (int)direction * step);
        OnUpdate(tweenFactor);
        if (tweenFactor == (direction == Direction.Forward ? 1f : 0f)) enabled = false;
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class UIToggle : MonoBehaviour
{
    public bool value;
    public void Set(bool state) { value = state; }
}

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public Pivot pivot = Pivot.Center;
    public int width = 100;
    public int height = 100;
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text;
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;

    /// <summary>Takes the sprite's size from the atlas.</summary>
    public override void MakePixelPerfect()
    {
        UISpriteData sprite = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (sprite == null) return;
        width = sprite.width;
        height = sprite.height;
    }
}

[Serializable]
public class UISpriteData
{
    public string name;
    public int width, height;
}

/// <summary>The sprite names of an atlas with their sizes.</summary>
public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList;
    public UISpriteData GetSprite(string name) { return spriteList.Find(s => s.name == name); }
}

public class UIButton : MonoBehaviour { }

public class UIImageButton : MonoBehaviour { }

public class UISlider : MonoBehaviour
{
    float current;
    /// <summary>The slider's position, 0..1.</summary>
    public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
}

public class UIColorPicker : MonoBehaviour
{
    /// <summary>What the scene wires to a change of value, such as AttachtoCameras.OnVal.</summary>
    public Action onChange;
    Color current = Color.white;

    public Color value
    {
        get { return current; }
        set
        {
            if (current == value) return;
            current = value;
            if (onChange != null) onChange();
        }
    }
}

public static class UITooltip
{
    /// <summary>The text shown now, or null while hidden.</summary>
    public static string shownText;
    public static void ShowText(string text) { shownText = text; }
}

public class BetterList<T>
{
    readonly List<T> items = new List<T>();
    public int size { get { return items.Count; } }
    public T this[int i] { get { return items[i]; } set { items[i] = value; } }
    public void Add(T item) { items.Add(item); }
    public bool Remove(T item) { return items.Remove(item); }
}
