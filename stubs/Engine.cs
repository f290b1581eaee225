// Stand-in for the game engine that the scripts in src/ are written for; the engine is a host
// program and is not rebuilt. It holds only the types and members that the scripts call, plus
// the few a host needs to drive them: register and load scenes, step a frame, hold a key and
// read the quit request.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool gone;

        // An object of a scene that was unloaded compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => a is null || a.gone ? b is null || b.gone : (object)a == b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static T FindObjectOfType<T>() => Engine.Components<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag;
        public Transform transform;
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Scene.Add(this);
        }

        /// <summary>
        /// Only sets the flag: unlike Unity, activating here sends no OnEnable and deactivating
        /// sends no OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() =>
            Engine.Scene.Where(o => o.activeSelf && Below(o.transform)).SelectMany(o => o.components).OfType<T>().ToArray();

        bool Below(Transform t) => t != null && (t == transform || Below(t.parent));
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
    }

    public class Behaviour : Component
    {
        bool on = true;

        // Switching a script on calls its OnEnable.
        public bool enabled
        {
            get => on;
            set
            {
                // Switching off calls no OnDisable here, unlike Unity.
                bool was = on;
                on = value;
                if (value && !was && gameObject.activeSelf) (this as MonoBehaviour)?.Send("OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        List<(IEnumerator routine, int wake)> routines = new List<(IEnumerator, int)>();

        // Messages are found by name, private or public.
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);

        // Runs the routine at once up to its first yield.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // A wait is rounded to whole 0.02 s frames, so 0.5 s becomes 25, and any other
                // yield resumes next frame; Unity instead resumes once the scaled time has passed.
                int frames = routine.Current is WaitForSeconds wait ? (int)MathF.Round(wait.seconds / Time.step) : 1;
                routines.Add((routine, Time.frame + frames));
            }
        }

        public void StopCoroutine(IEnumerator routine) => routines.RemoveAll(r => r.routine == routine);

        internal void RunCoroutines()
        {
            foreach (var due in routines.Where(r => r.wake <= Time.frame).ToList())
            {
                routines.Remove(due);
                StartCoroutine(due.routine);
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class SerializeField : Attribute { }

    public static class Time
    {
        internal const float step = 0.02f;
        internal static int frame;
        public static float time => frame * step;
    }

    public enum KeyCode { A, D, LeftArrow, RightArrow }

    public static class Input
    {
        public static HashSet<KeyCode> Held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => Held.Contains(key);
    }

    public static class Application
    {
        public static bool QuitRequested;
        /// <summary>
        /// Only raises the flag the host polls; Unity's Quit ends the player.
        /// </summary>
        public static void Quit() => QuitRequested = true;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
    }

    // A box centred on its object's position.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal List<Collider> touching = new List<Collider>();
    }

    public class Animator : Behaviour
    {
        public List<string> Triggers = new List<string>();

        /// <summary>
        /// Records and prints the trigger name rather than driving any animation as Unity does.
        /// </summary>
        public void SetTrigger(string name)
        {
            Triggers.Add(name);
            Console.WriteLine($"animator {gameObject.name}: {name}");
        }
    }

    public class AudioClip : Object
    {
        public string name;
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        float until;
        public bool isPlaying => Time.time < until;

        public void Play()
        {
            until = Time.time + clip.length / pitch;
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public static class Resources
    {
        // Every .wav file in Resources/<path> beside the program, its length read from its header.
        public static T[] LoadAll<T>(string path) =>
            Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path), "*.wav").Select(file =>
            {
                byte[] wav = File.ReadAllBytes(file);
                float length = BitConverter.ToInt32(wav, 40) / (float)BitConverter.ToInt32(wav, 28);
                return new AudioClip { name = Path.GetFileNameWithoutExtension(file), length = length };
            }).OfType<T>().ToArray();
    }

    // The host's side: the loaded scene's objects and one frame of the player loop.
    public static class Engine
    {
        internal static List<GameObject> Scene = new List<GameObject>();

        internal static List<T> Components<T>() =>
            Scene.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

        /// <summary>
        /// Every frame runs exactly one FixedUpdate and one 0.02 s physics step, where Unity may
        /// run none or several per frame.
        /// </summary>
        public static void Step()
        {
            Time.frame++;
            foreach (var script in Components<MonoBehaviour>().Where(b => b.enabled && !b.started))
            {
                script.started = true;
                script.Send("Start");
            }
            Call("FixedUpdate");
            Physics();
            Call("Update");
            Components<MonoBehaviour>().ForEach(b => b.RunCoroutines());
            Call("LateUpdate");
        }

        static void Call(string message)
        {
            foreach (var script in Components<MonoBehaviour>())
            {
                if (script.enabled && script.started) script.Send(message);
            }
        }

        static void Physics()
        {
            foreach (var body in Components<Rigidbody>())
            {
                body.transform.position += body.velocity * Time.step;
                body.velocity *= Math.Max(0, 1 - body.drag * Time.step);
                var box = body.GetComponent<Collider>();
                foreach (var other in Components<Collider>().Where(c => c != box))
                {
                    var d = box.transform.position - other.transform.position;
                    var reach = (box.size + other.size) * 0.5f;
                    bool touching = Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
                    if (touching == box.touching.Contains(other)) continue;
                    if (touching) box.touching.Add(other); else box.touching.Remove(other);
                    // Any overlap sends trigger messages and bodies pass through each other; Unity
                    // sends these only when a collider is a trigger, and otherwise collides.
                    string message = touching ? "OnTriggerEnter" : "OnTriggerExit";
                    Tell(box.gameObject, message, other);
                    Tell(other.gameObject, message, box);
                }
            }
        }

        static void Tell(GameObject target, string message, Collider other) =>
            target.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Send(message, other));
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host registers a builder for each scene index, as the engine's build list holds scenes.
        public static List<Action> Scenes = new List<Action>();

        public static void LoadScene(int index)
        {
            // Loads at once, inside the call; Unity completes LoadScene in the next frame.
            Engine.Scene.ForEach(o => { o.gone = true; o.components.ForEach(c => c.gone = true); });
            Engine.Scene.Clear();
            Scenes[index]();
            Engine.Components<MonoBehaviour>().Where(b => b.enabled).ToList().ForEach(b => b.Send("OnEnable"));
        }
    }
}
