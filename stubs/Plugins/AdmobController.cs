// Stand-in for the native Admob plug-in: no advertising identifier is to be had here.
using UnityEngine;

public class AdmobController
{
    static AdmobController adController = new AdmobController();

    public static AdmobController GetAdController()
    {
        return adController;
    }

    public void RequestIDFA(AdCallBack doIDFA)
    {
        Debug.Log("Ad: no advertising identifier here");
        doIDFA();
    }
}
