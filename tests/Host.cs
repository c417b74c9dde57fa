using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// ADControl is one instance for the whole process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part for the tests: what Unity and the Android side would do.
/// </summary>
internal static class Host
{
    /// <summary>
    /// A fresh Android side, a main camera that shows 10 world units over 1000 px, then the ad
    /// GameObject with ADControlInterface, whose Awake starts the project.
    /// </summary>
    public static ADControlInterface start(RuntimePlatform platform)
    {
        Application.platform = platform;
        AndroidJavaObject.Received.Clear();
        AndroidJavaObject.Answers.Clear();
        Camera.main = new Camera { orthographicSize = 5, pixelWidth = 600, pixelHeight = 1000 };
        return new GameObject("ADControl").AddComponent<ADControlInterface>();
    }

    /// <summary>
    /// The arguments of each call of that method that the Android side received.
    /// </summary>
    public static List<object[]> calls(string method)
    {
        return AndroidJavaObject.Received.Where(c => c.Key == method).Select(c => c.Value).ToList();
    }

    /// <summary>
    /// Writes the head of a PNG file of that size and gives its file:// address.
    /// </summary>
    public static string writePng(int width, int height)
    {
        byte[] png = new byte[33];
        new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 }.CopyTo(png, 0);
        BinaryPrimitives.WriteInt32BigEndian(png.AsSpan(16), width);
        BinaryPrimitives.WriteInt32BigEndian(png.AsSpan(20), height);
        png[24] = 8;
        png[25] = 6;
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
        File.WriteAllBytes(path, png);
        return new Uri(path).AbsoluteUri;
    }
}
