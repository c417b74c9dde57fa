/*
 * Keeps one shared controller that links the game to an Android-side ad and service layer through
 * AndroidControl calls, and turns the replies into C# callbacks. The game subscribes with the
 * showXDelegate methods or the callback properties. The state setters (setSplashState,
 * setBannerState, setNativeReady, setNativeView, setNativeReadyInter) store the reported state and
 * raise the matching events. Banner height, the two native-ad lists and their string state
 * machines ("none", "downloadjson", "downloadimage", "ready", and for the first list "android")
 * live in this one instance, so late subscribers are answered at once from cached state. init must
 * run before setGameReady or the HomeButtonCallBack setter, because both use the interface
 * component it looks up.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Text;
using System;
using DG.Tweening;

public class ADControl 
{
    /// <summary>
    /// The instance is created eagerly when the class is first used, and the private constructor
    /// makes getInstance the only way to reach it.
    /// </summary>
    private static ADControl adc = new ADControl();

    public static ADControl getInstance()
    {
        return adc;
    }

    private ADControl() { }

    /// <summary>
    /// 广告接口控制 go
    /// </summary>
    private GameObject adControl;

    /// <summary>
    /// 广告接口控制go中的控制脚本
    /// </summary>
    private ADControlInterface adControlInterface;

    public AssetBundle currentMiniGameAB;

    /// <summary>
    /// 初始化广告控制
    /// </summary>
    /// <param name="go"></param>
    public void init(GameObject go)
    {
        // Both fields are read later, in setGameReady (the object's name and the interface) and in
        // the HomeButtonCallBack setter (the interface).
        adControl = go;
        adControlInterface = adControl.GetComponent<ADControlInterface>();

        // The saved value is an int in PlayerPrefs and becomes a float here; 300 is used when
        // nothing was saved.
        TouchTime = PlayerPrefs.GetInt(Exchange.PlayerPrefs_restTime, 300);
    }

    /// <summary>
    /// 发送当前go的名称
    /// </summary>
    /// <param name="name"></param>
    public void sendGoName(string name)
    {
        AndroidControl.SafeCall("getADControlName", name);
    }

    /// <summary>
    /// 开屏数据回调
    /// </summary>
    public delegate void splashDelegate(ADSTATE ads);

    /// <summary>
    /// 开屏广告回调函数
    /// </summary>
    public event splashDelegate spalshCallBack;

    /// <summary>
    /// 开屏状态设置
    /// </summary>
    /// <param name="ads"></param>
    public void setSplashState(ADSTATE ads)
    {
        // Without the null check, raising an event with no subscribers would throw
        // NullReferenceException.
        if (spalshCallBack != null)
        {
            spalshCallBack(ads);
        }
    }

    /// <summary>
    /// 开屏游戏准备，，开屏广告进度条置顶的高度，开屏的回调函数
    /// </summary>
    /// <param name="top"></param>
    /// <param name="cb"></param>
    public void setGameReady(int top, splashDelegate cb)
    {

        // On both branches the callback is added before the request starts, so it receives the
        // state that the request produces. Off Android, no native call is made and the interface
        // is told "fail" straight away.
        if (Application.platform == RuntimePlatform.Android)
        {
            spalshCallBack += cb;
            // Passes the name of the object given to init together with the top value.
            AndroidControl.InitAD(top, adControl.name);
        }
        else
        {
            spalshCallBack += cb;
            adControlInterface.onChangeSplashState("fail");
        }
    }

    /// <summary>
    /// banner返回参数
    /// </summary>
    /// <param name="ads"></param>
    public delegate void bannerDelegate(ADSTATE ads, float bannerHeight);

    /// <summary>
    /// banner回调函数
    /// </summary>
    public event bannerDelegate bannerCallBack;

    /// <summary>
    /// banner状态设置
    /// </summary>
    /// <param name="ads"></param>
    public void setBannerState(ADSTATE ads, float height)
    {
        if (bannerCallBack != null)
        {
            bannerCallBack(ads, height);
        }
    }
    public void showBanner(ADALIGN ada)
    {
        AndroidControl.ShowBanner(ada.ToString());
    }
    public void showBanner(ADALIGN ada, int top)
    {
        AndroidControl.ShowBanner(ada.ToString(), top);
    }

    /// <summary>
    /// When isCoverOther is true, the handlers already attached get ABANDON but stay attached; only
    /// closeBannerDelegate removes them. The new handler is then replayed the cached BannerHeight,
    /// and native display is requested in every case.
    /// </summary>
    public void showBannerDelegate(ADALIGN ada, int top, bannerDelegate bd, bool isCoverOther)
    {
        if (isCoverOther)
        {
            if (bannerCallBack != null)
            {
                bannerCallBack(ADSTATE.ABANDON, 0);
            }
            bannerCallBack += bd;
        }
        else
        {
            bannerCallBack += bd;
        }

        if (BannerHeight > 0)
        {
            // Converts the pixel height to a world y: take the screen point of world origin, move
            // it up BannerHeight pixels, and map that back to world space. For example, if origin
            // is at screen y 540 and BannerHeight is 150, the world y of screen y 690 is reported.
            var origin = Camera.main.WorldToScreenPoint(new Vector3(0, 0, 0));
            var bannerTop = Camera.main.ScreenToWorldPoint(new Vector3(origin.x, origin.y + BannerHeight, 0));
            bannerCallBack(ADSTATE.SHOW, bannerTop.y);
        }
        else if (BannerHeight == 0)
        {
            // The starting value 0 lands here, so a subscriber that arrives before any banner
            // report gets CLOSE.
            bannerCallBack(ADSTATE.CLOSE, 0);
        }
        else if (BannerHeight == -1)
        {
            bannerCallBack(ADSTATE.FAILED, 0);
        }
        else if (BannerHeight == -2)
        {
            // -1 and -2 both map to FAILED; any other negative value raises no callback.
            bannerCallBack(ADSTATE.FAILED, 0);
        }

       
        AndroidControl.ShowBannerDelegate(ada.ToString(), top);
    }
    /// <summary>
    /// Same replay logic as the overload above, but no top value is sent to the native side.
    /// </summary>
    public void showBannerDelegate(ADALIGN ada, bannerDelegate bd, bool isCoverOther)
    {
        if (isCoverOther)
        {
            if (bannerCallBack != null)
            {
                bannerCallBack(ADSTATE.ABANDON, 0);
            }
            bannerCallBack += bd;
        }
        else
        {
            bannerCallBack += bd;
        }

        if (BannerHeight > 0)
        {
            var origin = Camera.main.WorldToScreenPoint(new Vector3(0, 0, 0));
            var bannerTop = Camera.main.ScreenToWorldPoint(new Vector3(origin.x, origin.y + BannerHeight, 0));
            bannerCallBack(ADSTATE.SHOW, bannerTop.y);
        }
        else if (BannerHeight == 0)
        {
            bannerCallBack(ADSTATE.CLOSE, 0);
        }
        else if (BannerHeight == -1)
        {
            bannerCallBack(ADSTATE.FAILED, 0);
        }
        else if (BannerHeight == -2)
        {
            bannerCallBack(ADSTATE.FAILED, 0);
        }

       
        AndroidControl.ShowBannerDelegate(ada.ToString());
    }


    /// <summary>
    /// Only the given handler is removed, and the native banner is left as it is.
    /// </summary>
    public void closeBannerDelegate(bannerDelegate bd)
    {
        bannerCallBack -= bd;
    }

    public void destroyBanner()
    {
        AndroidControl.DestroyBanner();
    }

    public void hideBanner(bool isHide = true)
    {
        AndroidControl.HideBanner(isHide);
    }

    /// <summary>
    /// Only a positive height counts as a banner; 0, -1 and -2 all give false.
    /// </summary>
    public bool hasBanner()
    {
        if (BannerHeight > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses the same pixel-to-world conversion as showBannerDelegate, but without checking the
    /// sign. With BannerHeight 0 it returns the world y of the screen point of world origin itself.
    /// </summary>
    public float bannerRealHeight()
    {
        var origin = Camera.main.WorldToScreenPoint(new Vector3(0, 0, 0));
        var bannerTop = Camera.main.ScreenToWorldPoint(new Vector3(origin.x, origin.y + BannerHeight, 0));
        return bannerTop.y;
    }


    /// <summary>
    /// Raw pixel height, with codes: above 0 means shown, 0 means closed, -1 or -2 means failed, as
    /// read by showBannerDelegate and hasBanner.
    /// </summary>
    private int bannerHeight = 0;
    /// <summary>
    /// banner物理高度
    /// </summary>
    public int BannerHeight
    {
        get { return bannerHeight; }
        set { bannerHeight = value; }
    }

    /// <summary>
    /// native的数据回调函数
    /// </summary>
    /// <param name="ads"></param>
    /// <param name="nibs"></param>
    public delegate void nativeDelegate(ADSTATE ads, List<NativeInfoBlock> nibs);

    /// <summary>
    /// native回调函数
    /// </summary>
    public event nativeDelegate nativeCallBack;
    /// <summary>
    /// Makes initNative start a download only on its first call.
    /// </summary>
    private bool isInitNative = false;

    /// <summary>
    /// Re-polls the native list from the current state. In "ready" or "android", a batch at least
    /// 30 seconds old is cleared and requested again. For example, with StartTime 100 and Time.time
    /// 131, 31 ≥ 30 triggers a reload. A state string outside the five known ones raises nothing.
    /// </summary>
    public void refleshNative()
    {
        if (NativeState.Equals("none"))
        {
            StartTime = Time.time;
            NativeState = "downloadjson";
            if (nativeCallBack != null)
            {
                nativeCallBack(ADSTATE.LOADING, null);
            }
            AndroidControl.ShowNativeDelegate();
        }
        else if (NativeState.Equals("downloadjson"))
        {
            if (nativeCallBack != null)
            {
                nativeCallBack(ADSTATE.LOADING, null);
            }
        }
        else if (NativeState.Equals("downloadimage"))
        {
            if (nativeCallBack != null)
            {
                nativeCallBack(ADSTATE.LOADING, null);
            }
        }
        else if (NativeState.Equals("ready"))
        {
            // Time.time counts seconds since the game started, so this compares game-time seconds
            // against StartTime.
            if (Time.time - StartTime >= 30)
            {
                clearNatives();
                if (nativeCallBack != null)
                {
                    nativeCallBack(ADSTATE.LOADING, null);
                }

                StartTime = Time.time;
                NativeState = "downloadjson";
                AndroidControl.ShowNativeDelegate();
            }
            else
            {
                if (nativeCallBack != null)
                {
                    nativeCallBack(ADSTATE.SHOW, Natives);
                }
            }
        }
        else if (NativeState.Equals("android"))
        {
            // Inside the 30 seconds, the "android" state answers ABANDON instead of handing out
            // the list.
            if (Time.time - StartTime >= 30)
            {
                clearNatives();
                if (nativeCallBack != null)
                {
                    nativeCallBack(ADSTATE.LOADING, null);
                }

                StartTime = Time.time;
                NativeState = "downloadjson";
                AndroidControl.ShowNativeDelegate();
            }
            else
            {
                if (nativeCallBack != null)
                {
                    nativeCallBack(ADSTATE.ABANDON, null);
                }
            }
        }
    }

    /// <summary>
    /// Starts the first download without raising any callback, whatever the current state. Later
    /// calls do nothing, even after the state returns to "none".
    /// </summary>
    public void initNative()
    {
        if (!isInitNative)
        {
            isInitNative = true;
            StartTime = Time.time;
            NativeState = "downloadjson";
            AndroidControl.ShowNativeDelegate();
        }
    }

    /// <summary>
    /// Unlike refleshNative, this has no 30-second expiry: in "ready" it hands over the cached list
    /// however old it is. The isCoverOther handling matches showBannerDelegate.
    /// </summary>
    public void showNativeDelegate(nativeDelegate nd, bool isCoverOther)
    {
        if (isCoverOther)
        {
            if (nativeCallBack != null)
            {
                nativeCallBack(ADSTATE.ABANDON, null);
            }
            nativeCallBack += nd;
        }
        else
        {
            nativeCallBack += nd;
        }

        if (NativeState.Equals("none"))
        {
            StartTime = Time.time;
            NativeState = "downloadjson";
            nativeCallBack(ADSTATE.LOADING, null);

            AndroidControl.ShowNativeDelegate();
        }
        else if (NativeState.Equals("downloadjson"))
        {

            nativeCallBack(ADSTATE.LOADING, null);
        }
        else if (NativeState.Equals("downloadimage"))
        {
      
            nativeCallBack(ADSTATE.LOADING, null);
        }
        else if (NativeState.Equals("ready"))
        {

            nativeCallBack(ADSTATE.SHOW, Natives);
        }
        else if (NativeState.Equals("android"))
        {
            nativeCallBack(ADSTATE.ABANDON, null);
        }
    }

    /// <summary>
    /// Filled through the list returned by Natives. clearNatives disposes each entry it holds.
    /// </summary>
    private List<NativeInfoBlock> natives = new List<NativeInfoBlock>();
    private string nativeJson = string.Empty;

    private string nativeState = "none";
    private int nativeCount = 0;

    /// <summary>
    /// Disposes each block, nulls its slot, then empties the list. NativeState is not changed, so
    /// callers set it themselves.
    /// </summary>
    public void clearNatives()
    {
        NativeCount = 0;
        NativeJson = string.Empty;
        if (Natives.Count > 0)
        {
            for (int i = 0; i < Natives.Count; i++)
            {
                Natives[i].dispose();
                Natives[i] = null;
            }
        }
        Natives.Clear();
    }

    /// <summary>
    /// In the "android" state, the native side is also told to close through CloseNativeAndroid.
    /// </summary>
    public void closeNativeDelegate(nativeDelegate nd)
    {
        nativeCallBack -= nd;
        if (NativeState.Equals("android"))
        {
            AndroidControl.CloseNativeAndroid();
        }
    }


    /// <summary>
    /// Time of the last native request, used for the 30-second expiry in refleshNative.
    /// </summary>
    private float StartTime = 0f;

    /// <summary>
    /// With an image the batch becomes "ready" and is sent as SHOW. Without one, the state goes
    /// back to "none" so the next refleshNative or showNativeDelegate requests again. Handlers
    /// receive FAILED before the list is cleared.
    /// </summary>
    public void setNativeReady(bool isHaveImage)
    {
        if (isHaveImage)
        {
            NativeState = "ready";
            if(nativeCallBack != null)
            {
                nativeCallBack(ADSTATE.SHOW, Natives);
            }
        }else
        {
            NativeState = "none";
            if (nativeCallBack != null)
            {
                nativeCallBack(ADSTATE.FAILED, null);
            }

            clearNatives();
        }
    }
    /// <summary>
    /// In the "android" state, refleshNative and showNativeDelegate answer ABANDON until 30 seconds
    /// have passed since StartTime.
    /// </summary>
    public void setNativeView()
    {
        NativeState = "android";
        if (nativeCallBack != null)
        {
            nativeCallBack(ADSTATE.ABANDON, null);
        }
    }

    public List<NativeInfoBlock> Natives
    {
        get { return natives; }
    }
    public string NativeJson
    {
        get { return nativeJson; }
        set { nativeJson = value; }
    }

    public string NativeState
    {
        get { return nativeState; }
        set { nativeState = value; }
    }
    public int NativeCount
    {
        get { return nativeCount; }
        set { nativeCount = value; }
    }

    /// <summary>
    /// The index is passed through without checking it against Natives.
    /// </summary>
    public void clickNativeAdReport(int currentIndex)
    {
        AndroidControl.ClickNativeAdReport(currentIndex);
    }

    /// <summary>
    /// Marks only the first block whose index matches. The native report is sent even when no block
    /// matches or the list is empty.
    /// </summary>
    public void showNativeAdReport(int currentIndex)
    {
        if (Natives.Count > 0)
        {
            for (int i = 0; i < Natives.Count; i++)
            {
                if (Natives[i].index == currentIndex)
                {
                    Natives[i].isShow = true;
                    break;
                }
            }
        }
        AndroidControl.ShowNativeAdReport(currentIndex);
    }

    private bool isCanShowRest = false;
    private bool isShow = false;
    public bool isTempClose = false;

    public bool IsCanShowRest
    {
        get { return isCanShowRest; }
        set { isCanShowRest = value; }
    }

    public bool IsShow
    {
        get { return isShow; }
        set { isShow = value; }
    }

    public bool IsTempClose
    {
        get { return isTempClose; }
        set { isTempClose = value; }
    }

    /// <summary>
    /// 防沉迷在游戏中停留的时间
    /// </summary>
    public float touchTime = 300f;

    public float TouchTime
    {
        get { return touchTime; }
        set
        {
            touchTime = value;
        }
    }

    public delegate void panelRestShow();
    public event panelRestShow panelRestShowCallBack;

    /// <summary>
    /// Assigning through this property replaces the whole invocation list, while += on the event
    /// appends. The same holds for the other callback properties in this class.
    /// </summary>
    public panelRestShow PanelRestShowCallBack
    {
        get { return panelRestShowCallBack; }
        set
        {
            panelRestShowCallBack = value;
        }
    }

    /// <summary>
    /// Asks the native side on every read; nothing is cached.
    /// </summary>
    public bool IsCanShowExit
    {
        get
        {
            return AndroidControl.SafeCall_Return_Bool("isShowRelax");
        }
    }

    public void ShowGameCenter()
    {
        AndroidControl.SafeCall("showGameCenter");
    }

    public void ShowGameRecommend()
    {
        AndroidControl.SafeCall("showGameRecommend");
    }

    public void ShowIconAD()
    {
        AndroidControl.SafeCall("showIconAD");
    }

    public void ShowParentsCenter()
    {
        AndroidControl.SafeCall("showParentsCenter");
    }

    public void ShowIqiyiVideo()
    {
        AndroidControl.SafeCall("showIqiyiVideo");
    }

    /// <summary>
    /// True only when the home-button JSON has rightbottom exactly "1". A missing key leaves the
    /// empty default, and a parse error is caught, so both give false.
    /// </summary>
    public bool CanShowVideo()
    {
        string result = AndroidControl.SafeCall_Return("getHomeButton");
        // SafeCall_Return gives an empty string, not null, when there is no reply.
        if (result.Equals(string.Empty))
        {
            return false;
        }
        else
        {
            try
            {
                HomeButtonClass args = new HomeButtonClass();
                JsonUtility.FromJsonOverwrite(result, args);
                if (args.rightbottom.Equals("1"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }
    }

    public void Destroy()
    {
        // Forwards "onDestroy" to the native side and releases nothing on the C# side.
        AndroidControl.SafeCall("onDestroy");
    }

    public delegate void miniGame(string state);
    public event miniGame miniGameCallBack;
    public miniGame MiniGameCallBack
    {
        get { return miniGameCallBack; }
        set
        {
            miniGameCallBack = value;
        }
    }
    
    /// <summary>
    /// Sprite cache keyed by the URL from "getIconSrc", and read by the HomeButtonCallBack setter.
    /// </summary>
    private Dictionary<string, Sprite> iconSprites = new Dictionary<string, Sprite>();

    public Dictionary<string, Sprite> IconSprites
    {
        get { return iconSprites; }
    }

    public delegate void homeButton(string buttonName, params object[] obs);
    public event homeButton homeButtonCallBack;
    /// <summary>
    /// Setting the handler immediately pushes the state of all four buttons to it.
    /// </summary>
    public homeButton HomeButtonCallBack
    {
        get { return homeButtonCallBack; }
        set
        {
            homeButtonCallBack = value;

            string result = AndroidControl.SafeCall_Return("getHomeButton");

            // With no reply, each button is reported as off: "0" for three of them and null for
            // leftBottom.
            if (result.Equals(string.Empty))
            {
                if (homeButtonCallBack != null)
                {
                    homeButtonCallBack("leftTop", "0");
                    homeButtonCallBack("rightTop", "0");
                    homeButtonCallBack("rightBottom", "0");
                    homeButtonCallBack("leftBottom", null);
                }
            }
            else
            {
                // The try also covers the handler calls, so an exception thrown by a handler is
                // caught too, and then the default "0"/null values are sent after any calls
                // already made.
                try
                {
                    HomeButtonClass args = new HomeButtonClass();
                    JsonUtility.FromJsonOverwrite(result, args);

                    if (homeButtonCallBack != null)
                    {
                        homeButtonCallBack("leftTop", args.lefttop);
                        homeButtonCallBack("rightTop", args.righttop);
                        homeButtonCallBack("rightBottom", args.rightbottom);
                        // Only an exact "0" hides the icon. An empty or missing leftbottom goes
                        // down the icon path.
                        if (args.leftbottom.Equals("0"))
                        {
                            homeButtonCallBack("leftBottom", null);
                        }
                        else
                        {
                            var url = AndroidControl.SafeCall_Return("getIconSrc");

                            if (IconSprites.ContainsKey(url))
                            {
                                homeButtonCallBack("leftBottom", IconSprites[url]);
                            }
                            else
                            {
                                // On a cache miss the interface is asked for the image, so no
                                // leftBottom callback is raised during this setter.
                                adControlInterface.getIconImage(url);
                            }
                        }
                    }
                }
                catch
                {
                    if (homeButtonCallBack != null)
                    {
                        homeButtonCallBack("leftTop", "0");
                        homeButtonCallBack("rightTop", "0");
                        homeButtonCallBack("rightBottom", "0");
                        homeButtonCallBack("leftBottom", null);
                    }
                }

            }
        }
    }

    /// <summary>
    /// Serializable is required by JsonUtility. The field names must match the JSON keys exactly,
    /// and keys missing from the reply keep string.Empty.
    /// </summary>
    [Serializable]
    private class HomeButtonClass
    {
        public string lefttop = string.Empty;

        public string righttop = string.Empty;

        public string leftbottom = string.Empty;

        public string rightbottom = string.Empty;
    }

    public void playVideo(string str)
    {
        // Besides str, two embedded Base64 strings are decrypted with role2k using its default
        // key.
        AndroidControl.SafeCall("playVideo", str, role2k("7m8SE6bYL5exKTy26kLhrqdc2Zwnw8Lp", null), role2k("mbHQdtF+s1QLhuVYF0ZGExTzwGJNy60wZX8UW70D2hU=", null));
    }

    /// <summary>
    /// Base64-decodes value, DES-decrypts it in ECB mode with PKCS7 padding, using the UTF-8 bytes
    /// of the key, and returns the result as UTF-8 text. A null or empty key falls back to
    /// Exchange.roleNum. Any failure, such as bad Base64, a key that is not 8 bytes, or bad
    /// padding, returns string.Empty.
    /// </summary>
    public string role2k(string value, string _deskey=null)
    {
        try
        {

            if (string.IsNullOrEmpty(_deskey))
            {
                _deskey = Exchange.roleNum;
            }

            byte[] keyBytes = Encoding.UTF8.GetBytes(_deskey);
            byte[] inputBytes = Convert.FromBase64String(value);

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = keyBytes;
            des.Mode = CipherMode.ECB;

            des.Padding = PaddingMode.PKCS7;

            ICryptoTransform decryptor = des.CreateDecryptor();
            byte[] inputBytesTransform = decryptor.TransformFinalBlock(inputBytes, 0, inputBytes.Length);

            return Encoding.UTF8.GetString(inputBytesTransform);
        }
        catch
        {
            return string.Empty;
        }
    }

    #region ---- Exchange -----
    public delegate void favourite(string id, bool f);
    public event favourite favouriteCallBack;
    /// <summary>
    /// Replaces the handler list; this class never raises the event itself.
    /// </summary>
    public favourite FavouriteCallBack
    {
        get { return favouriteCallBack; }
        set
        {
            favouriteCallBack = value;
        }
    }

    public delegate void downloadshow(string id, bool s);
    public event downloadshow downloadshowCallBack;
    public downloadshow DownloadshowCallBack
    {
        get { return downloadshowCallBack; }
        set
        {
            downloadshowCallBack = value;
        }
    }

    public delegate void downloadsuccess(string id);
    public event downloadsuccess downloadsuccessCallBack;
    public downloadsuccess DownloadsuccessCallBack
    {
        get { return downloadsuccessCallBack; }
        set
        {
            downloadsuccessCallBack = value;
        }
    }

    /// <summary>
    /// Forwards the three strings in order, with no checks.
    /// </summary>
    public void sendShare(string title, string iconUrl, string http)
    {
        AndroidControl.SafeCall("sendShare", title, iconUrl, http);
    }

    public void sendWechat()
    {
        AndroidControl.SafeCall("sendWechat");
    }

    public void joinHTT(string key)
    {
        AndroidControl.SafeCall("joinHTT", key);
    }

    public void showGameCenter()
    {
        AndroidControl.SafeCall("showGameCenter");
    }

    /// <summary>
    /// Returns the native reply directly.
    /// </summary>
    public string getFilesDir()
    {
        return AndroidControl.SafeCall_Return("getFilesDir");
    }

    #endregion
    #region ---- Native Exchange ----
    /// <summary>
    /// Sent with SHOW for the second native list. A new value is made each time setNativeReadyInter
    /// gets a batch with an image, and it is reset to empty by clearNativesInter.
    /// </summary>
    private string timeStamp = string.Empty;

    public delegate void nativeDelegateInter(ADSTATE ads, List<NativeInfoBlock> nibs, string timeStamp);
    public event nativeDelegateInter nativeCallBackInter;
    private bool isInitNativeInter = false;

    /// <summary>
    /// Same state machine as refleshNative, but with a 20-second expiry and no "android" state.
    /// With StartTimeInter 50 and Time.time 70, the batch is cleared and requested again.
    /// </summary>
    public void refleshNativeInter()
    {
        if (NativeStateInter.Equals("none"))
        {
            StartTimeInter = Time.time;
            NativeStateInter = "downloadjson";
            if (nativeCallBackInter != null)
            {
                nativeCallBackInter(ADSTATE.LOADING, null, string.Empty);
            }
            AndroidControl.ShowNativeDelegateInter();
        }
        else if (NativeStateInter.Equals("downloadjson"))
        {
            if (nativeCallBackInter != null)
            {
                nativeCallBackInter(ADSTATE.LOADING, null, string.Empty);
            }
        }
        else if (NativeStateInter.Equals("downloadimage"))
        {
            if (nativeCallBackInter != null)
            {
                nativeCallBackInter(ADSTATE.LOADING, null, string.Empty);
            }
        }
        else if (NativeStateInter.Equals("ready"))
        {
            if (Time.time - StartTimeInter >= 20)
            {
                clearNativesInter();
                if (nativeCallBackInter != null)
                {
                    nativeCallBackInter(ADSTATE.LOADING, null, string.Empty);
                }

                StartTimeInter = Time.time;
                NativeStateInter = "downloadjson";
                AndroidControl.ShowNativeDelegateInter();
            }
            else
            {
                if (nativeCallBackInter != null)
                {
                    nativeCallBackInter(ADSTATE.SHOW, NativesInter, timeStamp);
                }
            }
        }
    }

    /// <summary>
    /// Runs once, like initNative, using a separate flag.
    /// </summary>
    public void initNativeInter()
    {
        if (!isInitNativeInter)
        {
            isInitNativeInter = true;
            StartTimeInter = Time.time;
            NativeStateInter = "downloadjson";
            AndroidControl.ShowNativeDelegateInter();
        }
    }

    /// <summary>
    /// Replays the cached state as in showNativeDelegate. A state with no branch, such as an
    /// unknown string, only adds the handler.
    /// </summary>
    public void showNativeDelegateInter(nativeDelegateInter nd, bool isCoverOther)
    {
        if (isCoverOther)
        {
            if (nativeCallBackInter != null)
            {
                nativeCallBackInter(ADSTATE.ABANDON, null, string.Empty);
            }
            nativeCallBackInter += nd;
        }
        else
        {
            nativeCallBackInter += nd;
        }

        if (NativeStateInter.Equals("none"))
        {
            StartTimeInter = Time.time;
            NativeStateInter = "downloadjson";
            nativeCallBackInter(ADSTATE.LOADING, null, string.Empty);

            AndroidControl.ShowNativeDelegateInter();
        }
        else if (NativeStateInter.Equals("downloadjson"))
        {

            nativeCallBackInter(ADSTATE.LOADING, null, string.Empty);
        }
        else if (NativeStateInter.Equals("downloadimage"))
        {

            nativeCallBackInter(ADSTATE.LOADING, null, string.Empty);
        }
        else if (NativeStateInter.Equals("ready"))
        {

            nativeCallBackInter(ADSTATE.SHOW, NativesInter, timeStamp);
        }
    }

    private List<NativeInfoBlock> nativesInter = new List<NativeInfoBlock>();
    private string nativeJsonInter = string.Empty;

    private string nativeStateInter = "none";
    private int nativeCountInter = 0;

    /// <summary>
    /// Also clears timeStamp, so a stamp never outlives the batch it belongs to.
    /// </summary>
    public void clearNativesInter()
    {
        timeStamp=string.Empty;
        NativeCountInter = 0;
        NativeJsonInter = string.Empty;
        if (NativesInter.Count > 0)
        {
            for (int i = 0; i < NativesInter.Count; i++)
            {
                NativesInter[i].dispose();
                NativesInter[i] = null;
            }
        }
        NativesInter.Clear();
    }

    /// <summary>
    /// Only removes the handler; unlike closeNativeDelegate, no native call is made.
    /// </summary>
    public void closeNativeDelegateInter(nativeDelegateInter nd)
    {
        nativeCallBackInter -= nd;
    }


    /// <summary>
    /// Time of the last request for the second list, compared against the 20-second limit.
    /// </summary>
    private float StartTimeInter = 0f;

    public void setNativeReadyInter(bool isHaveImage)
    {
        if (isHaveImage)
        {
            // DateTime.Now.ToString() follows the current culture's format.
            timeStamp = DateTime.Now.ToString();
            NativeStateInter = "ready";
            if (nativeCallBackInter != null)
            {
                nativeCallBackInter(ADSTATE.SHOW, NativesInter,timeStamp);
            }
        }
        else
        {
            // Going back to "none" makes the next refreshNativeInter or showNativeDelegateInter
            // call request again. FAILED is sent before the list is cleared.
            NativeStateInter = "none";
            if (nativeCallBackInter != null)
            {
                nativeCallBackInter(ADSTATE.FAILED, null, string.Empty);
            }

            clearNativesInter();
        }
    }

    public List<NativeInfoBlock> NativesInter
    {
        get { return nativesInter; }
    }
    public string NativeJsonInter
    {
        get { return nativeJsonInter; }
        set { nativeJsonInter = value; }
    }

    public string NativeStateInter
    {
        get { return nativeStateInter; }
        set { nativeStateInter = value; }
    }
    public int NativeCountInter
    {
        get { return nativeCountInter; }
        set { nativeCountInter = value; }
    }

    public void clickNativeAdReportInter(int currentIndex)
    {
        AndroidControl.ClickNativeAdReportInter(currentIndex);
    }

    /// <summary>
    /// Same matching as showNativeAdReport, applied to the second list, and it reports even when no
    /// index matches.
    /// </summary>
    public void showNativeAdReportInter(int currentIndex)
    {
        if (NativesInter.Count > 0)
        {
            for (int i = 0; i < NativesInter.Count; i++)
            {
                if (NativesInter[i].index == currentIndex)
                {
                    NativesInter[i].isShow = true;
                    break;
                }
            }
        }
        AndroidControl.ShowNativeAdReportInter(currentIndex);
    }

    private string searchJson = string.Empty;

    public string SearchJson
    {
        get { return searchJson; }
        set { searchJson = value; }
    }

    /// <summary>
    /// Starts as "0" and is only stored and returned here.
    /// </summary>
    private string gamecenter = "0";

    public string Gamecenter
    {
        get { return gamecenter; }
        set { gamecenter = value; }
    }
    #endregion
}
