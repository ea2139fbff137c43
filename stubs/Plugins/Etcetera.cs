// Stand-in for the Etcetera Android plugin: the review prompt is logged.
using UnityEngine;

public static class EtceteraAndroid
{
    public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
    {
        Debug.Log("EtceteraAndroid.askForReviewNow(" + title + ", " + message + ", " + isAmazonAppStore + ")");
    }
}
