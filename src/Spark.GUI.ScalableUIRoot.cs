using UnityEngine;

[ExecuteInEditMode]
public class NGUIUtilScalableUIRoot : MonoBehaviour
{
    private UIRoot uiRoot_;
    public int manualWidth = 640;
    public int manualHeight = 1024;

    void Awake()
    {
        uiRoot_ = GetComponent<UIRoot>();
    }

    void Update()
    {
        // A zero manualHeight would make the divisor zero.
        if (!uiRoot_ || manualWidth <= 0 || manualHeight <= 0) return;

        // Work out the height the UI root needs so that the manual width still fits the screen.

        var uiManualHeight = manualHeight;

        // Example: a 640x2048 screen against 640x1024 gives 2, so the height becomes 2048.
        var aspectRatio = (float)(Screen.height * manualWidth) / (Screen.width * manualHeight);

        // Relatively wider screens keep manualHeight unchanged.
        if (aspectRatio > 1f)
        {
            // Calculate the adjusted height of the uiRoot.
            uiManualHeight = (int)(uiManualHeight * aspectRatio);
        }

        // Adjust the UI settings so it all behaves properly....
        if (uiRoot_.automatic)
            uiRoot_.automatic = false;

        if (uiRoot_.manualHeight != uiManualHeight)
            uiRoot_.manualHeight = uiManualHeight;
    }
}
