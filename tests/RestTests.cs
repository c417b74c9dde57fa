/*
 * Checks the rest countdown, the exit flag and the answers Android sends back. Each test first
 * calls Host.start, which clears the fake Android side's recorded calls and answers. It then sets
 * ADControl fields directly and drives Update through SendMessage, or calls the ADControlInterface
 * receivers with the strings Android would pass.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RestTests
{
    /// <summary>
    /// Counts raises of the rest panel; restReady sets it back to zero for each test.
    /// </summary>
    private static int restShown;

    /// <summary>
    /// Puts ADControl where the countdown may run (rest allowed, nothing shown, not temp-closed)
    /// with a frame time of 0.4 s.
    /// </summary>
    private static ADControl restReady(float touchTime)
    {
        ADControl adc = ADControl.getInstance();
        adc.IsCanShowRest = true;
        adc.IsShow = false;
        adc.IsTempClose = false;
        adc.TouchTime = touchTime;
        restShown = 0;
        adc.PanelRestShowCallBack = () => restShown++;
        Time.deltaTime = 0.4f;
        return adc;
    }

    [Fact]
    public void countdownRaisesRestPanelOnce()
    {
        GameObject go = Host.start(RuntimePlatform.Android).gameObject;
        ADControl adc = restReady(1);
        go.SendMessage("Update");
        go.SendMessage("Update");
        // Two frames of 0.4 s take TouchTime from 1 to 0.2, which has not reached zero, so the
        // test expects no panel yet.
        Assert.Equal(0, restShown);
        Assert.Equal(0.2f, adc.TouchTime, 3);

        go.SendMessage("Update");
        go.SendMessage("Update");
        // The third frame takes TouchTime from 0.2 to -0.2. Across the third and fourth frames the
        // test expects a single raise, with IsShow left true.
        Assert.Equal(1, restShown);
        Assert.True(adc.IsShow);
    }

    [Fact]
    public void noCountdownWhileTempClosedOrNotAllowed()
    {
        GameObject go = Host.start(RuntimePlatform.Android).gameObject;
        ADControl adc = restReady(1);
        adc.IsTempClose = true;
        go.SendMessage("Update");
        adc.IsTempClose = false;
        adc.IsCanShowRest = false;
        go.SendMessage("Update");
        // Neither frame may lower TouchTime: one runs temp-closed, the other with rest not
        // allowed.
        Assert.Equal(1, adc.TouchTime);
    }

    [Fact]
    public void canShowExitFollowsAndroid()
    {
        Host.start(RuntimePlatform.Android);
        AndroidJavaObject.Answers["isShowRelax"] = true;
        Assert.True(ADControl.getInstance().IsCanShowExit);

        // The same true answer must give false off Android.
        Host.start(RuntimePlatform.LinuxPlayer);
        AndroidJavaObject.Answers["isShowRelax"] = true;
        Assert.False(ADControl.getInstance().IsCanShowExit);
    }

    [Fact]
    public void exchangeAnswersReachListeners()
    {
        ADControlInterface adi = Host.start(RuntimePlatform.Android);
        ADControl adc = ADControl.getInstance();
        List<string> heard = new List<string>();
        adc.FavouriteCallBack = (id, f) => heard.Add("favourite " + id + " " + f);
        adc.DownloadshowCallBack = (id, s) => heard.Add("show " + id + " " + s);
        adc.DownloadsuccessCallBack = id => heard.Add("success " + id);
        // Each receiver gets its values in one comma-joined string, and the flag reaches the
        // listener as a bool, which string concatenation prints as True or False.
        adi.onFavourite("7,true");
        adi.onDownloadShow("8,false");
        adi.onDownloadSuccess("9");
        Assert.Equal(new[] { "favourite 7 True", "show 8 False", "success 9" }, heard);

        adc.sendShare("title", "icon", "link");
        Assert.Equal(new object[] { "title", "icon", "link" }, Assert.Single(Host.calls("sendShare")));
    }

    [Fact]
    public void filesDirIsAndroidsAnswerOrEmpty()
    {
        Host.start(RuntimePlatform.Android);
        AndroidJavaObject.Answers["getFilesDir"] = "/data/files";
        Assert.Equal("/data/files", ADControl.getInstance().getFilesDir());
        AndroidJavaObject.Answers["getFilesDir"] = null;
        Assert.Equal(string.Empty, ADControl.getInstance().getFilesDir());
        // An answer of the wrong type fails the call.
        AndroidJavaObject.Answers["getFilesDir"] = 3;
        Assert.Equal(string.Empty, ADControl.getInstance().getFilesDir());
    }

    [Fact]
    public void miniGameAnswerReachesListener()
    {
        ADControlInterface adi = Host.start(RuntimePlatform.Android);
        string heard = null;
        ADControl.getInstance().MiniGameCallBack = state => heard = state;
        adi.onMiniGame("loaded");
        Assert.Equal("loaded", heard);
    }
}
