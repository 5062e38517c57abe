// A plain stand-in for the Unity engine, not the engine itself: only the members that src/ and
// example/ use. No rendering and no physics; example/ builds the scenes and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static void Destroy(Object obj)
        {
            // Removes the object at once, whereas Unity destroys it after the current Update loop;
            // a component passed here is left in place, unlike Unity, which removes it from its
            // object.
            GameObject.all.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        // The loaded scene's live objects.
        public static readonly List<GameObject> all = new List<GameObject>();

        public string name;
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        public readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
        }

        public void SetActive(bool value) { activeSelf = value; }

        public bool CompareTag(string value) { return tag == value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public static GameObject Find(string name) { return all.Find(g => g.name == name && g.activeSelf); }

        // Calls the named method, private ones too, on each behaviour of this object.
        public void SendMessage(string methodName, object value = null)
        {
            // An object where no behaviour has the method gets nothing and no error, unlike Unity,
            // whose SendMessage by default logs an error for a message with no receiver.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.GetType()
                    .GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(behaviour, value == null ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component { }

    public class Transform
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public override string ToString() { return $"({x}, {y})"; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString() { return $"({x}, {y}, {z})"; }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public enum KeyCode { E, W, Space, Escape }

    // Fed each frame by the program that plays the engine's part.
    public static class Input
    {
        public static KeyCode? keyDown;
        public static float horizontal;

        public static bool GetKeyDown(KeyCode key) { return keyDown == key; }

        /// <summary>
        /// Any axis name other than Horizontal reads 0 here, while Unity throws for an axis that is
        /// not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) { return axisName == "Horizontal" ? horizontal : 0f; }
    }

    public static class Time
    {
        // Kept across scene loads.
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit() { quitRequested = true; }
    }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity;
        public float mass = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            linearVelocity = new Vector2(linearVelocity.x + force.x / mass, linearVelocity.y + force.y / mass);
        }
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public void SetFloat(string name, float value) { parameters[name] = value; }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static string activeScene;
        // Carried out at the end of the frame by the program that runs the frames.
        public static string requestedScene;

        public static void LoadScene(string sceneName) { requestedScene = sceneName; }

        public static Scene GetActiveScene() { return new Scene { name = activeScene }; }
    }
}
