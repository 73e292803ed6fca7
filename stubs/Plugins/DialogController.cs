// Stand-in for the native rating dialog: prints the request and answers at once.
using UnityEngine;

public class DialogController
{
    public delegate void OnPopupComplete(int p);

    /// <summary>
    /// The player's answer, 0 for rated. Only a test's own call changes it.
    /// </summary>
    public static int answer;

    public static void ShowPingLun(string appId, OnPopupComplete onComplete)
    {
        Debug.Log("Rating: asked for app " + appId);
        onComplete(answer);
    }
}
