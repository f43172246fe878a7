// Stand-in for the NGUI interface kit's widgets, panels and layout: UIWidget, UILabel, UISprite,
// UIButtonColor, UIButton, UIPanel, UIGrid, UICenterOnChild and UIAnchor. Nothing is drawn: they
// keep what the game sets, which the host prints.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public Color defaultColor = Color.white;
    public Color hover = Color.white;
    public Color pressed = Color.white;
    public Color disabledColor = Color.white;

    /// <summary>Nothing is drawn, so the state's colour is not applied.</summary>
    public void SetState(State newState, bool instant) { }
}

public class UIButton : UIButtonColor
{
    public string normalSprite = string.Empty;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>Sent by a click on the button's collider.</summary>
    private void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}

public class UIPanel : MonoBehaviour
{
    public Vector4 baseClipRegion;
    public float width { get { return baseClipRegion.z; } }
    public float height { get { return baseClipRegion.w; } }
}

public class UIGrid : MonoBehaviour
{
    public enum Sorting { None, Alphabetic }

    public Sorting sorting;
    public float cellWidth = 720;

    /// <summary>Lays the active children out in a row, sorted by name when asked.</summary>
    public void Reposition()
    {
        var children = new List<Transform>();
        for (var i = 0; i < transform.childCount; i++)
            if (transform.GetChild(i).gameObject.activeSelf) children.Add(transform.GetChild(i));
        if (sorting == Sorting.Alphabetic) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        for (var i = 0; i < children.Count; i++) children[i].localPosition = new Vector3(i * cellWidth, 0, 0);
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;
    public GameObject centeredObject { get; private set; }

    public void CenterOn(Transform target)
    {
        centeredObject = target.gameObject;
        if (onCenter != null) onCenter(centeredObject);
    }
}

public class UIAnchor : MonoBehaviour
{
    public Vector2 relativeOffset;
}
