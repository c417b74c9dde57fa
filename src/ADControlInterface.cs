using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The MonoBehaviour on the ad GameObject. The Android side answers by sending one string to a
/// method of this script, found by the GameObject's name; each answer is handed on to ADControl.
/// </summary>
public class ADControlInterface : MonoBehaviour
{
    /// <summary>
    /// Android's native list: {"natives":[{"index":3,"imgUrl":"…"},…]}.
    /// </summary>
    [Serializable]
    private class NativeList
    {
        public List<NativeInfoBlock> natives = new List<NativeInfoBlock>();
    }

    void Awake()
    {
        ADControl.getInstance().init(gameObject);
        ADControl.getInstance().sendGoName(gameObject.name);
    }

    /// <summary>
    /// Counts the rest time down while a rest may be shown and none is shown or put off; at 0 the
    /// rest panel is asked for once.
    /// </summary>
    void Update()
    {
        ADControl adc = ADControl.getInstance();
        if (adc.IsCanShowRest && !adc.IsShow && !adc.IsTempClose)
        {
            adc.TouchTime -= Time.deltaTime;
            if (adc.TouchTime <= 0)
            {
                adc.IsShow = true;
                if (adc.PanelRestShowCallBack != null)
                {
                    adc.PanelRestShowCallBack();
                }
            }
        }
    }

    /// <summary>
    /// "show", "close" or "fail".
    /// </summary>
    public void onChangeSplashState(string state)
    {
        if (state.Equals("show"))
        {
            ADControl.getInstance().setSplashState(ADSTATE.SHOW);
        }
        else if (state.Equals("close"))
        {
            ADControl.getInstance().setSplashState(ADSTATE.CLOSE);
        }
        else if (state.Equals("fail"))
        {
            ADControl.getInstance().setSplashState(ADSTATE.FAILED);
        }
    }

    /// <summary>
    /// The banner's pixel height: above 0 shown, 0 closed, -1 or -2 failed.
    /// </summary>
    public void onChangeBannerState(string height)
    {
        ADControl adc = ADControl.getInstance();
        adc.BannerHeight = int.Parse(height);
        if (adc.BannerHeight > 0)
        {
            adc.setBannerState(ADSTATE.SHOW, adc.bannerRealHeight());
        }
        else if (adc.BannerHeight == 0)
        {
            adc.setBannerState(ADSTATE.CLOSE, 0);
        }
        else if (adc.BannerHeight == -1 || adc.BannerHeight == -2)
        {
            adc.setBannerState(ADSTATE.FAILED, 0);
        }
    }

    public void onNativeJson(string json)
    {
        ADControl adc = ADControl.getInstance();
        adc.NativeJson = json;
        adc.Natives.AddRange(JsonUtility.FromJson<NativeList>(json).natives);
        adc.NativeCount = adc.Natives.Count;
        adc.NativeState = "downloadimage";
        StartCoroutine(loadNatives(adc.Natives, adc.setNativeReady));
    }

    public void onNativeJsonInter(string json)
    {
        ADControl adc = ADControl.getInstance();
        adc.NativeJsonInter = json;
        adc.NativesInter.AddRange(JsonUtility.FromJson<NativeList>(json).natives);
        adc.NativeCountInter = adc.NativesInter.Count;
        adc.NativeStateInter = "downloadimage";
        StartCoroutine(loadNatives(adc.NativesInter, adc.setNativeReadyInter));
    }

    /// <summary>
    /// The Android side draws the native ad itself.
    /// </summary>
    public void onNativeView(string unused)
    {
        ADControl.getInstance().setNativeView();
    }

    public void onMiniGame(string state)
    {
        if (ADControl.getInstance().MiniGameCallBack != null)
        {
            ADControl.getInstance().MiniGameCallBack(state);
        }
    }

    /// <summary>
    /// "id,true" or "id,false".
    /// </summary>
    public void onFavourite(string idAndFlag)
    {
        string[] args = idAndFlag.Split(',');
        if (ADControl.getInstance().FavouriteCallBack != null)
        {
            ADControl.getInstance().FavouriteCallBack(args[0], bool.Parse(args[1]));
        }
    }

    /// <summary>
    /// "id,true" or "id,false".
    /// </summary>
    public void onDownloadShow(string idAndFlag)
    {
        string[] args = idAndFlag.Split(',');
        if (ADControl.getInstance().DownloadshowCallBack != null)
        {
            ADControl.getInstance().DownloadshowCallBack(args[0], bool.Parse(args[1]));
        }
    }

    public void onDownloadSuccess(string id)
    {
        if (ADControl.getInstance().DownloadsuccessCallBack != null)
        {
            ADControl.getInstance().DownloadsuccessCallBack(id);
        }
    }

    /// <summary>
    /// Loads the left-bottom home button's icon, keeps it in IconSprites and hands it to
    /// HomeButtonCallBack. A load that fails raises nothing.
    /// </summary>
    public void getIconImage(string url)
    {
        StartCoroutine(loadImage(url, sprite =>
        {
            if (sprite != null)
            {
                ADControl.getInstance().IconSprites[url] = sprite;
                if (ADControl.getInstance().HomeButtonCallBack != null)
                {
                    ADControl.getInstance().HomeButtonCallBack("leftBottom", sprite);
                }
            }
        }));
    }

    /// <summary>
    /// Loads each block's image in turn, then reports true when every image loaded, false when one
    /// failed or the list is empty.
    /// </summary>
    private IEnumerator loadNatives(List<NativeInfoBlock> blocks, Action<bool> ready)
    {
        bool isHaveImage = blocks.Count > 0;
        foreach (NativeInfoBlock block in blocks)
        {
            yield return loadImage(block.imgUrl, sprite => block.sprite = sprite);
            if (block.sprite == null)
            {
                isHaveImage = false;
                break;
            }
        }
        ready(isHaveImage);
    }

    /// <summary>
    /// Loads the image at url and hands done a sprite over the whole texture, or null when the
    /// load failed.
    /// </summary>
    private IEnumerator loadImage(string url, Action<Sprite> done)
    {
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = www.texture;
            done(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
        }
        else
        {
            done(null);
        }
    }
}
