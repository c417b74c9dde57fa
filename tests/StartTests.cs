/*
 * Checks what starting ADControlInterface does, and how the splash and parents-center calls depend
 * on the platform. Each check reads the fake Android side's recorded calls after a Host.start.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void startReadsRestTimeAndSendsName()
    {
        // A value set before the start must be replaced: the test expects 300 here, and expects
        // the GameObject's name to go to Android exactly once.
        ADControl.getInstance().TouchTime = 5;
        Host.start(RuntimePlatform.Android);
        Assert.Equal(300, ADControl.getInstance().TouchTime);
        Assert.Equal(new object[] { "ADControl" }, Assert.Single(Host.calls("getADControlName")));

        PlayerPrefs.SetInt(Exchange.PlayerPrefs_restTime, 120);
        Host.start(RuntimePlatform.Android);
        Assert.Equal(120, ADControl.getInstance().TouchTime);
    }

    [Fact]
    public void splashFailsAtOnceOffAndroid()
    {
        Host.start(RuntimePlatform.LinuxPlayer);
        List<ADSTATE> heard = new List<ADSTATE>();
        // Off Android the callback must hear FAILED at once, without any call reaching Android.
        ADControl.getInstance().setGameReady(40, heard.Add);
        Assert.Equal(new[] { ADSTATE.FAILED }, heard);
        Assert.Empty(AndroidJavaObject.Received);
    }

    [Fact]
    public void splashOnAndroidHearsAndroidsAnswers()
    {
        ADControlInterface adi = Host.start(RuntimePlatform.Android);
        List<ADSTATE> heard = new List<ADSTATE>();
        ADControl.getInstance().setGameReady(40, heard.Add);
        Assert.Equal(new object[] { 40, "ADControl" }, Assert.Single(Host.calls("initAD")));
        // On Android no state is heard yet; states arrive later, as strings Android sends to
        // onChangeSplashState.
        Assert.Empty(heard);

        adi.onChangeSplashState("show");
        adi.onChangeSplashState("close");
        Assert.Equal(new[] { ADSTATE.SHOW, ADSTATE.CLOSE }, heard);
    }

    [Fact]
    public void platformPageReachesAndroidOnlyOnAndroid()
    {
        Host.start(RuntimePlatform.Android);
        ADControl.getInstance().ShowParentsCenter();
        Assert.Single(Host.calls("showParentsCenter"));

        Host.start(RuntimePlatform.LinuxPlayer);
        ADControl.getInstance().ShowParentsCenter();
        Assert.Empty(AndroidJavaObject.Received);
    }
}
