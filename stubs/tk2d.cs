// Stand-in for the 2D Toolkit (tk2d): buttons, toggles and UI items that fire their events when the
// host presses them, and sprites and text meshes that keep their name, colour, flip and text.
using System;
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);
    public event ButtonHandlerDelegate ButtonPressedEvent;
    public event ButtonHandlerDelegate ButtonUpEvent;
    public Camera viewCamera;

    /// <summary>A tap: pressed, then released on the button.</summary>
    public void Press()
    {
        ButtonPressedEvent?.Invoke(this);
        ButtonUpEvent?.Invoke(this);
    }
}

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnClick;
    public void Press() { OnClick?.Invoke(); }
}

public class tk2dUIToggleButton : MonoBehaviour
{
    public bool IsOn;
    public event Action<tk2dUIToggleButton> OnToggle;
    public void Press()
    {
        IsOn = !IsOn;
        OnToggle?.Invoke(this);
    }
}

[RequireComponent(typeof(Renderer))]
public class tk2dSprite : MonoBehaviour
{
    public string spriteName = "";
    public Color color = new Color(1, 1, 1, 1);
    public bool FlipX;
    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dTiledSprite : tk2dSprite
{
    public Vector2 dimensions;
}

[RequireComponent(typeof(Renderer))]
public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public string committedText = "";
    public void Commit() { committedText = text; }
}
