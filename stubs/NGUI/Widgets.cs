// Stand-in for NGUI's widgets, fonts and panels: they hold what the game sets and draw nothing.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UITexture : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
}

public class UIFont : MonoBehaviour
{
    public UIFont replacement;
}

// Plays one frame per Update; Reset restarts it from its first frame.
public class UISpriteAnimation : MonoBehaviour
{
    public int frame;

    void Update() { frame++; }

    public void Reset() { frame = 0; }
}

// A click sends functionName to the target, or to its own object when the target is null, as a Unity message.
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
