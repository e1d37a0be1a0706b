// Stand-in for the NGUI widget kit, which cannot be had here: only the members this project calls.
// A tween puts its end value on its widget or transform at once; a click is sent by the host
// through UIEventListener.OnClick, as NGUI's camera would send it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public int absolute;
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public int width = 100;
    public int height = 100;
    public Color color = Color.white;

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;
    public EventDelegate(Callback callback) { this.callback = callback; }
    internal void Execute() => callback();
}

public class UISlider : MonoBehaviour
{
    float current;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>Kept within 0..1; a change calls every onChange delegate.</summary>
    public float value
    {
        get => current;
        set
        {
            float clamped = Mathf.Clamp01(value);
            if (clamped == current) { return; }
            current = clamped;
            onChange.ToList().ForEach(d => d.Execute());
        }
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 60;

    /// <summary>Lays the active children out in one column.</summary>
    public void Reposition()
    {
        int row = 0;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf) { child.localPosition = new Vector3(0, -cellHeight * row++, 0); }
        }
    }

    public Transform GetChild(int index) => transform.Cast<Transform>().Where(c => c.gameObject.activeSelf).ElementAt(index);
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go) => go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();

    public void OnClick() => onClick?.Invoke(gameObject);
}

public class UIButtonColor : MonoBehaviour
{
    /// <summary>
    /// Only Normal exists here; NGUI's UIButtonColor.State also has Hover, Pressed and Disabled.
    /// </summary>
    public enum State { Normal }
    public State state;
}

public abstract class UITweener : MonoBehaviour
{
    public void PlayForward() => Apply(true);
    public void PlayReverse() => Apply(false);
    protected abstract void Apply(bool forward);
}

public class TweenAlpha : UITweener
{
    public float from = 1;
    public float to = 1;

    protected override void Apply(bool forward)
    {
        UIWidget widget = GetComponent<UIWidget>();
        // Only a UIWidget on the same object is faded, and with none the tween does nothing,
        // whereas NGUI's TweenAlpha also fades a panel.
        if (widget != null) { widget.color.a = forward ? to : from; }
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    protected override void Apply(bool forward) => transform.localPosition = forward ? to : from;
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;
    protected override void Apply(bool forward) => transform.localEulerAngles = forward ? to : from;
}
