using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: the host's part and no more. As Unity would, it makes the ad GameObject, adds
/// ADControlInterface (Awake starts the project) and runs a frame; as the Android side would, it
/// answers the splash.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Application.platform = RuntimePlatform.Android;
        Camera.main = new Camera { orthographicSize = 5, pixelWidth = 600, pixelHeight = 1000 };
        ADControlInterface adi = new GameObject("ADControl").AddComponent<ADControlInterface>();

        ADControl.getInstance().setGameReady(40, state => Console.WriteLine("splash listener heard " + state));
        adi.onChangeSplashState("close");
        Time.deltaTime = 0.02f;
        adi.gameObject.SendMessage("Update");

        foreach (KeyValuePair<string, object[]> call in AndroidJavaObject.Received)
        {
            Console.WriteLine("Android received " + call.Key + "(" + string.Join(", ", call.Value) + ")");
        }
    }
}
