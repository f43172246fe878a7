// Stand-in for the NGUI interface kit's tweens and EventDelegate: a tween moves its value from
// one end to the other over its duration, frame by frame, then runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback _callback;

    public EventDelegate(Callback call) { _callback = call; }

    /// <summary>Runs every delegate of the list; a delegate may change the list while it runs.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        foreach (var d in list.ToArray()) d._callback();
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 0.3f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    /// <summary>0 at the start value, 1 at the end value.</summary>
    private float _factor;
    private int _direction;

    public void PlayForward() { _direction = 1; }
    public void PlayReverse() { _direction = -1; }

    /// <summary>Stops the tween at its start value.</summary>
    public void ResetToBeginning() { _direction = 0; _factor = 0; Sample(0); }

    private void Update()
    {
        if (_direction == 0) return;
        _factor = Mathf.Clamp(_factor + _direction * Time.deltaTime / duration, 0, 1);
        Sample(_factor);
        if (_factor > 0 && _factor < 1) return;
        _direction = 0;
        EventDelegate.Execute(onFinished);
    }

    protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener
{
    public float from, to = 1;

    protected override void Sample(float factor)
    {
        var widget = GetComponent<UIWidget>();
        widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, from + (to - from) * factor);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.zero, to = Vector3.one;

    protected override void Sample(float factor)
    {
        transform.localScale = from + (to - from) * factor;
    }
}
