using System;
using UnityEngine;

/// <summary>
/// One native ad from the Android side's list: its index, its image address and the loaded image.
/// </summary>
[Serializable]
public class NativeInfoBlock
{
    public int index;

    public string imgUrl;

    public bool isShow = false;

    /// <summary>
    /// The loaded image, null until it is loaded and after dispose.
    /// </summary>
    public Sprite sprite;

    /// <summary>
    /// Destroys the loaded image and drops it.
    /// </summary>
    public void dispose()
    {
        if (sprite != null)
        {
            UnityEngine.Object.Destroy(sprite.texture);
            UnityEngine.Object.Destroy(sprite);
            sprite = null;
        }
    }
}
