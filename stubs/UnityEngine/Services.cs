// A plain stand-in for Unity's UI, audio, ads and analytics: no screen, no sound device, no services;
// each service call prints one line, so a user sees what was asked.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public class Collider2D : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color { a = 1 };
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string gameId)
        {
            Console.WriteLine("ads: initialized for " + gameId);
        }

        public static void Show()
        {
            Console.WriteLine("ads: an ad was shown");
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("analytics: " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
