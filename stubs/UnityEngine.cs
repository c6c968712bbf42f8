// A plain stand-in for the Unity engine: only the members that src/ and the start (example/) call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class SerializeField : Attribute { }

    public class Object {
        public bool destroyed;

        public static void Destroy(Object obj) => obj.destroyed = true;

        /// <summary>
        /// Copies only the name, adding "(Clone)", and parents the copy; position and rotation are
        /// ignored and no components are copied, unlike Unity, which clones the whole object with
        /// its components at that pose.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent) {
            var copy = new GameObject(original.name + "(Clone)");
            parent.children.Add(copy);
            return copy;
        }
    }

    public class GameObject : Object {
        public string name;
        public bool activeSelf = true;
        public Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) => this.name = name;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName) {
            foreach (var component in components) {
                if (!destroyed) {
                    component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
                }
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
    }

    public class MonoBehaviour : Component { }

    public class Transform {
        public Vector3 position;
        public readonly List<GameObject> children = new List<GameObject>();
    }

    public record struct Vector3(float x, float y, float z);

    public struct Quaternion {
        public static Quaternion identity;
    }

    public record struct Color(float r, float g, float b, float a);

    public static class Input {
        public static Vector3 mousePosition;
    }

    public static class Time {
        public static float deltaTime;
    }

    public static class Random {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public class AudioSource : Component {
        public float volume;
        public bool isPlaying;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public static class PlayerPrefs {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var value) ? (int)value : defaultValue;

        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out var value) ? (float)value : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void SetFloat(string key, float value) => values[key] = value;

        /// <summary>
        /// Does nothing here; Unity writes the stored preferences to disk.
        /// </summary>
        public static void Save() { }
    }
}

namespace UnityEngine.UI {
    public class Image {
        public Color color;
    }

    public class Slider {
        public float value;
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>
        /// Runs the scene builder at once; Unity finishes the load in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => scenes[sceneName]();
    }
}

namespace UnityEngine.EventSystems { }

namespace TMPro { }
