/*
 * Checks how ADControl turns Android's getHomeButton JSON reply into one report per corner button,
 * sent to HomeButtonCallBack. The leftBottom icon is loaded from the getIconSrc address and cached
 * in IconSprites. Further tests cover CanShowVideo, the arguments of playVideo and role2k
 * decryption. The heard and icons records are static, so setHomeButton clears them before each
 * round.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

public class HomeButtonTests
{
    private static List<string> heard = new List<string>();
    private static List<object> icons = new List<object>();

    private static void listener(string buttonName, params object[] obs)
    {
        // A null state comes as a null array.
        object state = obs == null ? null : obs[0];
        heard.Add(buttonName + "=" + state);
        if (buttonName == "leftBottom")
        {
            icons.Add(state);
        }
    }

    /// <summary>
    /// Assigning HomeButtonCallBack is what makes the reports arrive, as the assertions right after
    /// each call show.
    /// </summary>
    private static void setHomeButton(object reply)
    {
        heard.Clear();
        icons.Clear();
        AndroidJavaObject.Answers["getHomeButton"] = reply;
        ADControl.getInstance().HomeButtonCallBack = listener;
    }

    [Fact]
    public void homeButtonsWithIconLoadedOnceThenCached()
    {
        Host.start(RuntimePlatform.Android);
        string url = Host.writePng(16, 16);
        AndroidJavaObject.Answers["getIconSrc"] = url;
        setHomeButton("{\"lefttop\":\"1\",\"righttop\":\"0\",\"rightbottom\":\"1\",\"leftbottom\":\"1\"}");
        // leftbottom "1" is reported with the loaded Sprite itself; its ToString gives the type
        // name.
        Assert.Equal(new[] { "leftTop=1", "rightTop=0", "rightBottom=1", "leftBottom=UnityEngine.Sprite" }, heard);
        Sprite icon = Assert.IsType<Sprite>(Assert.Single(icons));
        Assert.Same(icon, ADControl.getInstance().IconSprites[url]);

        // With the file deleted, the second round still gets the same Sprite, so it comes from the
        // IconSprites cache and not from a new load.
        File.Delete(new Uri(url).LocalPath);
        setHomeButton("{\"lefttop\":\"1\",\"righttop\":\"0\",\"rightbottom\":\"1\",\"leftbottom\":\"1\"}");
        Assert.Same(icon, Assert.Single(icons));
    }

    [Fact]
    public void homeButtonsHiddenWithoutIconOrData()
    {
        Host.start(RuntimePlatform.Android);
        setHomeButton("{\"lefttop\":\"0\",\"righttop\":\"1\",\"rightbottom\":\"0\",\"leftbottom\":\"0\"}");
        // leftBottom "0" reports a null state, which prints as nothing.
        Assert.Equal(new[] { "leftTop=0", "rightTop=1", "rightBottom=0", "leftBottom=" }, heard);

        // An empty reply or one that fails to parse reports every button as "0" and leftBottom
        // with a null state.
        foreach (string reply in new[] { string.Empty, "not json" })
        {
            setHomeButton(reply);
            Assert.Equal(new[] { "leftTop=0", "rightTop=0", "rightBottom=0", "leftBottom=" }, heard);
        }
    }

    [Fact]
    public void videoShownOnlyForRightBottomOne()
    {
        Host.start(RuntimePlatform.Android);
        AndroidJavaObject.Answers["getHomeButton"] = "{\"rightbottom\":\"1\"}";
        Assert.True(ADControl.getInstance().CanShowVideo());
        AndroidJavaObject.Answers["getHomeButton"] = "{\"rightbottom\":\"0\"}";
        Assert.False(ADControl.getInstance().CanShowVideo());
    }

    [Fact]
    public void playVideoSendsStrAndTwoArguments()
    {
        Host.start(RuntimePlatform.Android);
        ADControl.getInstance().playVideo("reward");
        // The name goes first, followed by two empty strings.
        Assert.Equal(new object[] { "reward", string.Empty, string.Empty }, Assert.Single(Host.calls("playVideo")));
    }

    [Fact]
    public void role2kDecryptsWithItsKeyOnly()
    {
        // Eight characters, because a DES key is 8 bytes; the text is encrypted with ECB and PKCS7
        // padding, then Base64-encoded.
        string key = "k3y8abcd";
        string encrypted;
        using (DES des = DES.Create())
        {
            des.Key = Encoding.UTF8.GetBytes(key);
            byte[] plain = Encoding.UTF8.GetBytes("hello, rest");
            encrypted = Convert.ToBase64String(des.EncryptEcb(plain, PaddingMode.PKCS7));
        }
        ADControl adc = ADControl.getInstance();
        Assert.Equal("hello, rest", adc.role2k(encrypted, key));
        // A wrong key or input that is not Base64 yields string.Empty instead of an exception.
        Assert.Equal(string.Empty, adc.role2k(encrypted, "other8ky"));
        Assert.Equal(string.Empty, adc.role2k("not base64!", key));
    }
}
