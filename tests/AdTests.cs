/*
 * Drives ADControl through the Android answers that ADControlInterface receives, then checks what
 * the registered listeners hear and which calls reach the Android side. ADControl is one shared
 * instance, so its state carries from one test to the next. Tests therefore reset fields such as
 * BannerHeight, NativeState and NativeStateInter before they rely on them, and close their
 * listeners at the end. Image loads read PNG files that the tests write. Those coroutines run to
 * completion inside the answer call, so each result can be asserted on the very next line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdTests
{
    [Fact]
    public void bannerListenerHearsAndroidsHeight()
    {
        ADControlInterface adi = Host.start(RuntimePlatform.Android);
        ADControl adc = ADControl.getInstance();
        // With the shared height at 0, registering the listener makes it hear CLOSE at once; that
        // is the first entry checked below.
        adc.BannerHeight = 0;
        List<Tuple<ADSTATE, float>> heard = new List<Tuple<ADSTATE, float>>();
        ADControl.bannerDelegate listener = (s, h) => heard.Add(Tuple.Create(s, h));
        adc.showBannerDelegate(ADALIGN.BOTTOM, listener, false);
        Assert.Equal(new object[] { "BOTTOM" }, Assert.Single(Host.calls("showBannerDelegate")));

        // 100 px of 1000 on a camera showing 10 world units is 1 world unit.
        adi.onChangeBannerState("100");
        Assert.True(adc.hasBanner());
        adi.onChangeBannerState("0");
        adi.onChangeBannerState("-2");
        Assert.False(adc.hasBanner());
        // The order is CLOSE on registration, then one state for each answer: 100 gives SHOW, 0
        // gives CLOSE and -2 gives FAILED.
        Assert.Equal(new[] { ADSTATE.CLOSE, ADSTATE.SHOW, ADSTATE.CLOSE, ADSTATE.FAILED }, heard.Select(t => t.Item1));
        Assert.Equal(1f, heard[1].Item2, 3);

        // Once closed, the listener hears nothing more, so the count stays at 4.
        adc.closeBannerDelegate(listener);
        adi.onChangeBannerState("100");
        Assert.Equal(4, heard.Count);
    }

    [Fact]
    public void bannerCoverOtherAbandonsAndCachedHeightReachesNewListener()
    {
        ADControlInterface adi = Host.start(RuntimePlatform.Android);
        ADControl adc = ADControl.getInstance();
        List<ADSTATE> first = new List<ADSTATE>();
        List<float> second = new List<float>();
        ADControl.bannerDelegate firstListener = (s, h) => first.Add(s);
        ADControl.bannerDelegate secondListener = (s, h) => second.Add(h);
        adc.showBannerDelegate(ADALIGN.TOP, firstListener, false);
        adi.onChangeBannerState("200");

        // The last argument true makes the new listener take the banner over: the first listener
        // hears ABANDON. The second listener at once hears the cached 200 px, which is 2 world
        // units. The top offset 30 goes to Android as the second argument.
        adc.showBannerDelegate(ADALIGN.TOP, 30, secondListener, true);
        Assert.Contains(ADSTATE.ABANDON, first);
        Assert.Equal(2f, Assert.Single(second), 3);
        Assert.Equal(new object[] { "TOP", 30 }, Host.calls("showBannerDelegate").Last());
        adc.closeBannerDelegate(firstListener);
        adc.closeBannerDelegate(secondListener);
    }

    [Fact]
    public void nativeListLoadsImagesExpiresAndFails()
    {
        ADControlInterface adi = Host.start(RuntimePlatform.Android);
        ADControl adc = ADControl.getInstance();
        // With the state reset to "none", registering asks Android for a list and the listener
        // hears LOADING straight away.
        adc.NativeState = "none";
        Time.time = 100;
        List<ADSTATE> heard = new List<ADSTATE>();
        List<NativeInfoBlock> shown = null;
        // Keeps the last non-null list, since some states may carry no list.
        ADControl.nativeDelegate listener = (s, nibs) => { heard.Add(s); shown = nibs ?? shown; };
        adc.showNativeDelegate(listener, false);
        Assert.Equal(new[] { ADSTATE.LOADING }, heard);
        Assert.Single(Host.calls("showNativeDelegate"));

        // Two images of 64x32 and 8x8 pixels. SHOW arrives before onNativeJson returns, with the
        // blocks in JSON order.
        adi.onNativeJson("{\"natives\":[{\"index\":3,\"imgUrl\":\"" + Host.writePng(64, 32) + "\"},{\"index\":5,\"imgUrl\":\"" + Host.writePng(8, 8) + "\"}]}");
        Assert.Equal(ADSTATE.SHOW, heard.Last());
        Assert.Equal(new[] { 3, 5 }, shown.Select(b => b.index));
        Assert.Equal(64, shown[0].sprite.texture.width);
        Assert.Equal(2, adc.NativeCount);

        // Index 5 is the second block: it is marked shown and its index is reported to Android.
        adc.showNativeAdReport(5);
        Assert.True(shown[1].isShow);
        Assert.Equal(new object[] { 5 }, Assert.Single(Host.calls("showNativeAdReport")));

        // At 20 s after the load at 100, the list is still current: SHOW is heard again and
        // Android is not asked again.
        Time.time = 120;
        adc.refleshNative();
        Assert.Equal(ADSTATE.SHOW, heard.Last());
        Assert.Single(Host.calls("showNativeDelegate"));

        NativeInfoBlock block = shown[0];
        // At 30 s the list has expired. Its sprites are disposed, the list is emptied, LOADING is
        // heard and Android is asked again.
        Time.time = 130;
        adc.refleshNative();
        Assert.Equal(ADSTATE.LOADING, heard.Last());
        Assert.Null(block.sprite);
        Assert.Empty(adc.Natives);
        Assert.Equal(2, Host.calls("showNativeDelegate").Count);

        // A new GUID file name in the temp folder that nobody wrote, so its load fails.
        string missing = new Uri(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png")).AbsoluteUri;
        // One failed image fails the whole list: FAILED is heard, the state returns to "none" and
        // the list is emptied.
        adi.onNativeJson("{\"natives\":[{\"index\":1,\"imgUrl\":\"" + Host.writePng(8, 8) + "\"},{\"index\":2,\"imgUrl\":\"" + missing + "\"}]}");
        Assert.Equal(ADSTATE.FAILED, heard.Last());
        Assert.Equal("none", adc.NativeState);
        Assert.Empty(adc.Natives);
        adc.closeNativeDelegate(listener);
    }

    [Fact]
    public void nativeViewOfAndroidAbandonsAndClosesThere()
    {
        ADControlInterface adi = Host.start(RuntimePlatform.Android);
        ADControl adc = ADControl.getInstance();
        List<ADSTATE> heard = new List<ADSTATE>();
        ADControl.nativeDelegate listener = (s, nibs) => heard.Add(s);
        adc.showNativeDelegate(listener, false);
        // When Android draws the native ad itself, the listener is given up with ABANDON, and
        // closing it sends closeNativeAndroid.
        adi.onNativeView(string.Empty);
        Assert.Equal(ADSTATE.ABANDON, heard.Last());

        adc.closeNativeDelegate(listener);
        Assert.Single(Host.calls("closeNativeAndroid"));
        // Reset so later tests do not start from the state set here.
        adc.NativeState = "none";
    }

    [Fact]
    public void secondNativeListCarriesTimeStampAndExpiresAfter20Seconds()
    {
        ADControlInterface adi = Host.start(RuntimePlatform.Android);
        ADControl adc = ADControl.getInstance();
        adc.NativeStateInter = "none";
        Time.time = 200;
        List<Tuple<ADSTATE, string>> heard = new List<Tuple<ADSTATE, string>>();
        ADControl.nativeDelegateInter listener = (s, nibs, stamp) => heard.Add(Tuple.Create(s, stamp));
        adc.showNativeDelegateInter(listener, false);
        Assert.Single(Host.calls("showNativeDelegateInter"));

        adi.onNativeJsonInter("{\"natives\":[{\"index\":7,\"imgUrl\":\"" + Host.writePng(4, 4) + "\"}]}");
        Assert.Equal(ADSTATE.SHOW, heard.Last().Item1);
        // Listeners of this list also get a stamp, which is non-empty when the list is shown.
        Assert.NotEqual(string.Empty, heard.Last().Item2);
        Assert.Equal(7, Assert.Single(adc.NativesInter).index);

        // 21 s after the load at 200, the list has expired: it is emptied, LOADING is heard and
        // Android is asked again.
        Time.time = 221;
        adc.refleshNativeInter();
        Assert.Equal(ADSTATE.LOADING, heard.Last().Item1);
        Assert.Empty(adc.NativesInter);
        Assert.Equal(2, Host.calls("showNativeDelegateInter").Count);
        adc.closeNativeDelegateInter(listener);
    }
}
