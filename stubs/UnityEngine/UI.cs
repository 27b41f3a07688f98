// Stand-in for the game engine's UI and event modules (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems) and the namespaces UnityEngine.SceneManagement and
// UnityEngine.SocialPlatforms that the scripts import. Nothing is drawn: host/ prints the state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase CloneWith(Dictionary<Object, Object> map);
    }

    /// <summary>A button's calls: persistent ones (target, method name, argument) as the scene
    /// holds them, which a copy of the object points into the copy, and runtime listeners.</summary>
    public class UnityEvent : UnityEventBase
    {
        readonly List<Tuple<Object, string, object>> calls = new List<Tuple<Object, string, object>>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddCall(Object target, string method, object argument = null) { calls.Add(Tuple.Create(target, method, argument)); }
        public void AddListener(UnityAction action) { listeners.Add(action); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (var call in calls.ToArray())
                if (!Engine.Call(call.Item1, call.Item2, call.Item3 == null ? null : new[] { call.Item3 }))
                    Debug.LogError("Missing method " + call.Item2 + " on " + call.Item1);
            foreach (UnityAction a in listeners.ToArray()) Engine.Guard(() => a());
        }

        internal override UnityEventBase CloneWith(Dictionary<Object, Object> map)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (var call in calls) copy.calls.Add(Tuple.Create((Object)Object.RemapValue(call.Item1, map), call.Item2, Object.RemapValue(call.Item3, map)));
            // Runtime listeners are carried into the copy here, unlike Unity, where listeners
            // added at runtime are not serialized and a copied object's event starts without them.
            copy.listeners.AddRange(listeners);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite, overrideSprite;
        public float fillAmount = 1;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// value is a plain field, so an out-of-range value stays as set, unlike Unity's Slider,
        /// which clamps value between minValue and maxValue.
        /// </summary>
        public float minValue, maxValue = 1, value;
        public float normalizedValue
        {
            get { return maxValue == minValue ? 0 : (value - minValue) / (maxValue - minValue); }
            set { this.value = minValue + Math.Clamp(value, 0f, 1f) * (maxValue - minValue); }
        }
    }

    public class LayoutElement : Behaviour
    {
        public float preferredWidth = -1, preferredHeight = -1;
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) { Application.LoadLevel(name); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { }
}
