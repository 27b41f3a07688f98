// Small helpers with which the scenes are built in code: the engine's scene files are not written.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Build
    {
        /// <summary>
        /// Creates a GameObject with the given name, parents it under parent only when one is
        /// given, and then sets its active flag. Every other helper here builds on this one.
        /// </summary>
        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            var g = new GameObject(name);
            if (parent != null) g.transform.SetParent(parent.transform);
            g.SetActive(active);
            return g;
        }

        /// <summary>
        /// Builds a fresh object through Obj and returns only the component that was added, so
        /// reach the object itself through its gameObject.
        /// </summary>
        public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
        {
            return Obj(name, parent, active).AddComponent<T>();
        }

        public static Text Label(string name, GameObject parent, string text = "")
        {
            Text label = Add<Text>(name, parent);
            label.text = text;
            return label;
        }

        public static Image Picture(string name, GameObject parent, bool active = true)
        {
            return Add<Image>(name, parent, active);
        }

        /// <summary>A button whose click calls target's method by name, as the scene holds it.</summary>
        public static Button Btn(string name, GameObject parent, Object target, string method, object argument = null)
        {
            GameObject g = Obj(name, parent);
            g.AddComponent<Image>();
            Button button = g.AddComponent<Button>();
            // The returned button's onClick can take more calls afterwards, as the Menu's Facebook
            // Login button does.
            button.onClick.AddCall(target, method, argument);
            return button;
        }

        public static Animator Animated(GameObject g, string controller)
        {
            Animator animator = g.AddComponent<Animator>();
            // The controller names passed here, such as "Hand" or "Rung Card", are ones
            // Scenes.Controllers registers, so Scenes.Setup has to run before any scene is built.
            animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(controller);
            return animator;
        }

        public static Sprite Blank(string name) { return Resources.Load<Sprite>(name); }
    }
}
