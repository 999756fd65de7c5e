// Stand-in for Unity, written from the scripts' calls: the UI parts and renderers as plain state,
// the button's click event, the animator that calls its animation events, the selected object,
// and the ad service (a plain stand-in that prints a line where an ad would show).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        internal bool playing;
        public void Play() => playing = true;
    }

    /// <summary>Plays the animation events listed in its prefab, in order, from the next frame on;
    /// a number in the list waits that many seconds.</summary>
    public class Animator : Behaviour
    {
        internal string[] events = new string[0];
        private int next;
        private double start = -1;

        internal void Play()
        {
            if (start < 0) { start = Host.now; return; }
            for (; next < events.Length; next++)
            {
                if (double.TryParse(events[next], NumberStyles.Float, CultureInfo.InvariantCulture, out double wait))
                {
                    if (Host.now < start + wait - Host.epsilon) return;
                }
                else
                    foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>())
                        Host.Call(b, events[next]);
            }
        }
    }
}

namespace UnityEngine.Events
{
    /// <summary>The handlers named in a prefab or scene: "Type.method argument", each run on the
    /// nearest component of that type, under this object or above it; or "name.method argument",
    /// run on the GameObject of that name, this one or above.</summary>
    public class UnityEvent
    {
        internal List<string> calls = new List<string>();
        internal Component owner;

        public void Invoke()
        {
            foreach (string call in calls)
            {
                string[] parts = call.Split(' ', 2);
                string[] handler = parts[0].Split('.');
                object target = null;
                for (Transform t = owner.transform; target == null && t != null; t = t.parent)
                    target = (object)t.All().SelectMany(c => c.gameObject.components).OfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == handler[0])
                        ?? (t.name == handler[0] ? t.gameObject : null);
                var method = target.GetType().GetMethod(handler[1]);
                var p = method.GetParameters();
                method.Invoke(target, p.Length == 0 ? null : new[] { Convert.ChangeType(parts[1], p[0].ParameterType) });
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public float preferredHeight => text.Split('\n').Length * 40f;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();

        public Button() => onClick.owner = this;

        internal override Component Clone()
        {
            Button copy = (Button)base.Clone();
            copy.onClick = new Events.UnityEvent { calls = onClick.calls, owner = copy };
            return copy;
        }
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class CanvasScaler : Behaviour
    {
        public float matchWidthOrHeight;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        internal GameObject selected;
        /// <summary>The button that was last clicked, until a tap on the screen or its end.</summary>
        public GameObject currentSelectedGameObject => selected != null && !selected.dead ? selected : null;
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>The ad service: a plain stand-in. It is ready once initialised and shows no ad,
    /// only a line saying that one was shown.</summary>
    public static class Advertisement
    {
        private static string gameId;
        public static bool isShowing => false;
        public static void Initialize(string id) => gameId = id;
        public static bool IsReady() => gameId != null;
        public static void Show() => Console.WriteLine("[ad] an ad was shown (ad service stand-in, game id " + gameId + ")");
    }
}
