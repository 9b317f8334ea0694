// Stand-in for the Unity engine's built-in components and services (UnityEngine): they keep the
// values the scripts set and read. There is no physics, animation, sound or rendering behind them.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
    }

    /// <summary>No simulation: a force changes the velocity, and the host reports contacts.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public Vector3 velocity { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        /// <summary>A force in the body's own axes over one 0.02 s physics step, for a mass of 1.</summary>
        public void AddRelativeForce(float x, float y, float z)
        {
            if (!isKinematic) velocity += transform.rotation * new Vector3(x, y, z) * 0.02f;
        }
    }

    public class Collider : Component { }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
    }

    public class Animator : Behaviour
    {
        public string state = "";
        public float stateLength = 1;

        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = stateLength };
    }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public string playing = "";

        public void CrossFade(string animation) => playing = animation;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Here isPlaying stays true once set; in Unity it turns false when the clip finishes.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public class Camera : Behaviour { }

    public class Shader : Object
    {
        /// <summary>
        /// This stub returns a new Shader for any name; Unity returns null when no shader of that
        /// name exists.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }

        public Shader shader { get; set; }
    }

    public class RenderTexture : Object
    {
        public RenderTexture(int width, int height, int depth) { }
    }

    public static class Graphics
    {
        /// <summary>Nothing is drawn here; the call is logged.</summary>
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) =>
            Debug.Log("Blit " + source + " -> " + dest + " with " + mat.shader);
    }

    [Flags]
    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer here; Unity reports the platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { menuItem = itemName; }

        public string menuItem { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}
