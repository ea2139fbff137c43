// Stand-in for NGUI's UIRoot: scales its object to 2 over the active height, the screen height when automatic, else manualHeight.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public bool automatic = true;
    public int manualHeight = 720;

    public int activeHeight { get { return automatic ? Screen.height : manualHeight; } }

    void Update()
    {
        float scale = 2f / activeHeight;
        transform.localScale = new Vector3(scale, scale, scale);
    }
}
