// Stand-in for NGUI's UIAnchor: while enabled it keeps its object pinned at pixelOffset from its side of the screen, in the UI root's units.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side { Center, Top }

    public Side side = Side.Center;
    public Vector2 pixelOffset;

    void Update()
    {
        Transform root = transform.parent;
        while (root != null && root.GetComponent<UIRoot>() == null) root = root.parent;
        float height = root == null ? Screen.height : root.GetComponent<UIRoot>().activeHeight;
        var point = new Vector3(pixelOffset.x, pixelOffset.y + (side == Side.Top ? height / 2f : 0f), 0f);
        transform.position = root == null ? point : root.position + Vector3.Scale(root.lossyScale, point);
    }
}
