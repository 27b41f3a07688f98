// Stand-in for the game engine's assets and their players (UnityEngine): textures (PNG through
// StbImageSharp and StbImageWriteSharp), sprites, Resources, sound (no sound device: state only) and
// the Animator. There is no animation system here: a controller is a named asset holding its
// state's StateMachineBehaviours, the bool parameter that starts its clip (or none) and the clip's
// length, and an Animator plays that clip once, calling OnStateEnter and, when it ends, OnStateExit.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        internal byte[] rgba;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            rgba = new byte[width * height * 4];
        }

        public bool LoadImage(byte[] data)
        {
            try
            {
                ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                width = image.Width;
                height = image.Height;
                rgba = image.Data;
                return true;
            }
            catch (Exception) { return false; }
        }

        public byte[] EncodeToPNG()
        {
            using (var stream = new MemoryStream())
            {
                new ImageWriter().WritePng(rgba, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }

    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot argument is ignored, unlike Unity, which keeps it as the sprite's pivot.
            return new Sprite { texture = texture, rect = rect, name = texture.name };
        }
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The host registers the engine's assets: controllers and prefabs. A prefab is
        /// a GameObject kept outside the scene.</summary>
        public static void Register(string name, Object asset)
        {
            if (asset is GameObject g)
            {
                g.isAsset = true;
                Engine.roots.Remove(g);
            }
            assets[name] = asset;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        // The art is missing: any sprite name gives a blank placeholder of that name.
        public static Object Load(string path, Type type)
        {
            if (assets.TryGetValue(path, out Object asset) && type.IsInstanceOfType(asset)) return asset;
            // Unity gives null for a path with no asset of the asked type; here only requests for
            // types other than Sprite do.
            if (type == typeof(Sprite))
            {
                var sprite = Sprite.Create(new Texture2D(2, 2) { name = path }, new Rect(0, 0, 2, 2), Vector2.zero);
                assets[path] = sprite;
                return sprite;
            }
            return null;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Playback never ends on its own: isPlaying stays true until Pause or Stop, whereas Unity
        /// clears it when a non-looping clip finishes. PlayOneShot does nothing.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>
    /// Empty here, unlike Unity's, which reports the state's hash, normalized time, length and
    /// more. Every callback below gets a default one and layer 0.
    /// </summary>
    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class RuntimeAnimatorController : Object
    {
        public readonly string[] startParameters;
        public readonly float length;
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

        /// <summary>startParameters: the bools any of which starts the clip; none: it starts when assigned.</summary>
        public RuntimeAnimatorController(string name, float length, string[] startParameters, params StateMachineBehaviour[] behaviours)
        {
            this.name = name;
            this.startParameters = startParameters ?? new string[0];
            this.length = length;
            this.behaviours.AddRange(behaviours);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        RuntimeAnimatorController controller;
        bool armed, playing;
        float played;

        public Animator() { Engine.animators.Add(this); }

        internal void ResetPlay()
        {
            armed = controller != null;
            playing = false;
            Engine.animators.Add(this);
        }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set { controller = value; armed = value != null; playing = false; }
        }

        public bool isPlaying { get { return playing; } }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }

        public void SetBool(string name, bool value)
        {
            if (!value && controller != null && Array.IndexOf(controller.startParameters, name) >= 0) armed = true;
            bools[name] = value;
        }

        internal void Tick()
        {
            if (destroyed || controller == null || !enabled || gameObject.isAsset || !gameObject.activeInHierarchy)
            {
                playing = false;
                return;
            }
            if (playing)
            {
                played += Time.deltaTime;
                if (played < controller.length) return;
                playing = false;
                RuntimeAnimatorController current = controller;
                foreach (StateMachineBehaviour b in current.behaviours.ToArray())
                    if (enabled && controller == current) Engine.Guard(() => b.OnStateExit(this, new AnimatorStateInfo(), 0));
                return;
            }
            if (armed && (controller.startParameters.Length == 0 || Array.Exists(controller.startParameters, GetBool)))
            {
                armed = false;
                playing = true;
                played = 0;
                RuntimeAnimatorController current = controller;
                foreach (StateMachineBehaviour b in current.behaviours.ToArray())
                    if (controller == current) Engine.Guard(() => b.OnStateEnter(this, new AnimatorStateInfo(), 0));
            }
        }
    }
}
