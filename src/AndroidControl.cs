using System;
using UnityEngine;

/// <summary>
/// Calls to the Android side. Each goes to the Android activity, and only when the game runs on
/// Android.
/// </summary>
public static class AndroidControl
{
    private static AndroidJavaObject currentActivity()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            return jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    public static void SafeCall(string method, params object[] args)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        try
        {
            using (AndroidJavaObject jo = currentActivity())
            {
                jo.Call(method, args);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// The activity's answer, or string.Empty when not on Android, on an error or on a null reply.
    /// </summary>
    public static string SafeCall_Return(string method, params object[] args)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return string.Empty;
        }
        try
        {
            using (AndroidJavaObject jo = currentActivity())
            {
                string result = jo.Call<string>(method, args);
                if (result == null)
                {
                    return string.Empty;
                }
                return result;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            return string.Empty;
        }
    }

    /// <summary>
    /// The activity's answer, or false when not on Android or on an error.
    /// </summary>
    public static bool SafeCall_Return_Bool(string method, params object[] args)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return false;
        }
        try
        {
            using (AndroidJavaObject jo = currentActivity())
            {
                return jo.Call<bool>(method, args);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            return false;
        }
    }

    /// <summary>
    /// Starts the ads with the splash's top offset; the answers go to the GameObject goName.
    /// </summary>
    public static void InitAD(int top, string goName)
    {
        SafeCall("initAD", top, goName);
    }

    public static void ShowBanner(string align)
    {
        SafeCall("showBanner", align);
    }

    public static void ShowBanner(string align, int top)
    {
        SafeCall("showBanner", align, top);
    }

    public static void ShowBannerDelegate(string align)
    {
        SafeCall("showBannerDelegate", align);
    }

    public static void ShowBannerDelegate(string align, int top)
    {
        SafeCall("showBannerDelegate", align, top);
    }

    public static void DestroyBanner()
    {
        SafeCall("destroyBanner");
    }

    public static void HideBanner(bool isHide)
    {
        SafeCall("hideBanner", isHide);
    }

    public static void ShowNativeDelegate()
    {
        SafeCall("showNativeDelegate");
    }

    public static void CloseNativeAndroid()
    {
        SafeCall("closeNativeAndroid");
    }

    public static void ClickNativeAdReport(int index)
    {
        SafeCall("clickNativeAdReport", index);
    }

    public static void ShowNativeAdReport(int index)
    {
        SafeCall("showNativeAdReport", index);
    }

    public static void ShowNativeDelegateInter()
    {
        SafeCall("showNativeDelegateInter");
    }

    public static void ClickNativeAdReportInter(int index)
    {
        SafeCall("clickNativeAdReportInter", index);
    }

    public static void ShowNativeAdReportInter(int index)
    {
        SafeCall("showNativeAdReportInter", index);
    }
}
