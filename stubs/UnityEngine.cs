// Stand-in for the Unity engine (namespace UnityEngine), a host that cannot run here. It holds only
// the members that the project calls; the host's part (the example or a test) sets what Unity would
// set: the platform, the main camera, the time and the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Nothing to free here: the garbage collector takes the object once it is dropped.
        /// </summary>
        public static void Destroy(Object obj)
        {
        }
    }

    public class GameObject : Object
    {
        private List<MonoBehaviour> components = new List<MonoBehaviour>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public string name { get; set; }

        /// <summary>
        /// Registers the component on this GameObject and then runs its Awake, as Unity does.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            invoke(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : MonoBehaviour
        {
            foreach (MonoBehaviour component in components)
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }

        /// <summary>
        /// Calls the method of that name, public or not, on every component that has one. The host's
        /// part runs a frame with SendMessage("Update").
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour component in components)
            {
                invoke(component, methodName);
            }
        }

        private static void invoke(MonoBehaviour component, string methodName)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(component, null);
            }
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }

        /// <summary>
        /// Runs the coroutine through at once. A yielded IEnumerator runs as a nested coroutine; any
        /// other yielded value (a WWW, which loads when it is made) is passed over.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                IEnumerator nested = routine.Current as IEnumerator;
                if (nested != null)
                {
                    StartCoroutine(nested);
                }
            }
        }
    }

    public class AssetBundle : Object
    {
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// Set by the host's part.
        /// </summary>
        public static RuntimePlatform platform { get; set; }
    }

    public static class Time
    {
        /// <summary>
        /// Seconds since the start; set by the host's part.
        /// </summary>
        public static float time { get; set; }

        /// <summary>
        /// Seconds of the last frame; set by the host's part.
        /// </summary>
        public static float deltaTime { get; set; }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            if (ints.TryGetValue(key, out value))
            {
                return value;
            }
            return defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// An orthographic camera at the world origin: the screen's centre shows the origin, and a pixel
    /// is 2 * orthographicSize / pixelHeight world units on both axes.
    /// </summary>
    public class Camera
    {
        /// <summary>
        /// Set by the host's part.
        /// </summary>
        public static Camera main { get; set; }

        public float orthographicSize;
        public int pixelWidth;
        public int pixelHeight;

        private float unitsPerPixel
        {
            get { return 2 * orthographicSize / pixelHeight; }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x / unitsPerPixel + pixelWidth / 2f, position.y / unitsPerPixel + pixelHeight / 2f, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3((position.x - pixelWidth / 2f) * unitsPerPixel, (position.y - pixelHeight / 2f) * unitsPerPixel, position.z);
        }
    }

    public class Texture2D : Object
    {
        /// <summary>
        /// Takes the width and height from the PNG header (IHDR, big-endian, at bytes 16 and 20).
        /// </summary>
        internal Texture2D(byte[] png)
        {
            width = (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19];
            height = (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23];
        }

        public int width { get; private set; }
        public int height { get; private set; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            return sprite;
        }
    }

    /// <summary>
    /// Loads a file:// or http:// address when it is made; error is null when the load succeeded.
    /// </summary>
    public class WWW
    {
        private byte[] bytes;

        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("file://"))
                {
                    bytes = File.ReadAllBytes(new Uri(url).LocalPath);
                }
                else
                {
                    using (HttpClient client = new HttpClient())
                    {
                        bytes = client.GetByteArrayAsync(url).Result;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string error { get; private set; }

        public Texture2D texture
        {
            get { return new Texture2D(bytes); }
        }
    }
}
