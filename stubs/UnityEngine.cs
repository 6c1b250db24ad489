// Stand-in for Unity and TextMesh Pro: only the members that src/Assets and the example call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero;
    }

    public struct Quaternion
    {
        System.Numerics.Quaternion rotation;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion
        {
            rotation = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180)
        };
        public static Quaternion identity => Euler(0, 0, 0);
        public static float Angle(Quaternion a, Quaternion b) =>
            MathF.Acos(Math.Min(Math.Abs(System.Numerics.Quaternion.Dot(a.rotation, b.rotation)), 1)) * 360 / MathF.PI;
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
    }

    public class GameObject
    {
        internal readonly List<Component> components = new();
        public string tag;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; } = new();
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
    }

    public class MonoBehaviour : Component { }

    public class Rigidbody : Component
    {
        /// <summary>
        /// The stub never applies velocity or angularVelocity to the transform, whereas Unity's
        /// physics moves the body on each step.
        /// </summary>
        public Vector3 velocity, angularVelocity;
        public Vector3 position => transform.position;
    }

    public class Collision { public GameObject gameObject; }

    public static class Time { public static float deltaTime; }

    public static class Application
    {
        public static bool quitRequested { get; private set; }
        public static void Quit() => quitRequested = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Action<string> loader;
        /// <summary>
        /// Runs the loader at once, while Unity's LoadScene completes the load in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => loader(sceneName);
    }
}

namespace TMPro
{
    public class TMP_Text { public string text; }
}
