// stand-in for Unity (UnityEngine, UnityEngine.UI, TMPro): only the members that the scripts call,
// with a simulated clock for coroutines that the host steps each frame
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject
    {
        // every object of the loaded scene
        public static List<GameObject> all = new List<GameObject>();
        public string name;
        public bool activeSelf = true;
        public Transform transform;
        private List<Component> components = new List<Component>();

        // ui objects: the transform is a RectTransform
        public GameObject(string name)
        {
            this.name = name;
            // Unity gives a new GameObject a plain Transform; this stub always adds a
            // RectTransform, which InGame relies on to read anchoredPosition and rect from any
            // object.
            transform = (Transform)AddComponent(typeof(RectTransform));
            all.Add(this);
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) { activeSelf = value; }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        // active objects only
        public static GameObject Find(string name) { return all.Find(o => o.name == name && o.activeInHierarchy); }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Transform : Component
    {
        public Transform parent;

        // inactive children too
        public Transform FindChild(string name) { return GameObject.all.Find(o => o.transform.parent == this && o.name == name)?.transform; }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Rect rect;
    }

    public class MonoBehaviour : Component
    {
        // simulated clock and the coroutines waiting on it
        public static float time;
        public static List<(float at, IEnumerator routine)> routines = new List<(float, IEnumerator)>();

        // runs at once up to the first yield
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Resume(routine);
            return new Coroutine();
        }

        private static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
        }

        // one frame: moves the clock, then resumes the coroutines whose wait has passed
        public static void RunCoroutines(float deltaTime)
        {
            time += deltaTime;
            foreach (var waiting in routines.ToArray())
            {
                if (waiting.at <= time)
                {
                    routines.Remove(waiting);
                    Resume(waiting.routine);
                }
            }
        }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Animator : Component
    {
        public string state;
        /// <summary>
        /// Only records the state name; Unity's Animator would play that state.
        /// </summary>
        public void Play(string stateName) { state = stateName; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Rect
    {
        public float width;
    }

    public class Sprite { }

    public class HideInInspector : Attribute { }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    // kept in memory
    public static class PlayerPrefs
    {
        public static SortedDictionary<string, int> values = new SortedDictionary<string, int>();
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int value) ? value : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        /// <summary>
        /// Does nothing in this stub, where Unity writes the prefs to disk.
        /// </summary>
        public static void Save() { }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        private float fill = 1;
        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0, 1); } }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text;
    }
}
