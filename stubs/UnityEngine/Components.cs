// Stand-in of the Unity engine (not Unity's code): physics parts, camera, sound, effects, input,
// scenes, saved data and the leaderboard service. Physics is not simulated: bodies hold what is set
// on them, contacts are reported by the host, and a wheel joint's motor rolls its body.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity, centerOfMass;
        public float angularVelocity;
        /// <summary>
        /// Both do nothing in this stub, unlike Unity, where a force or torque changes the body's
        /// velocity or angular velocity.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) { }
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) { }

        /// <summary>One physics step: motors turn and roll their bodies, then bodies move by their velocity.</summary>
        internal static void Simulate()
        {
            foreach (WheelJoint2D j in Object.FindObjectsOfType<WheelJoint2D>().Where(j => j.useMotor))
            {
                // Unlike Unity, the joint speed equals the motor speed at once, whatever
                // maxMotorTorque is, and the x velocity is set outright: a motor speed of 360 on a
                // wheel of radius 0.5 gives about -3.14.
                j.jointSpeed = j.motor.motorSpeed;
                Rigidbody2D body = j.GetComponent<Rigidbody2D>();
                CircleCollider2D wheel = j.connectedBody ? j.connectedBody.GetComponent<CircleCollider2D>() : null;
                if (body && !body.isKinematic && wheel)
                    body.velocity = new Vector2(-j.jointSpeed * Mathf.Deg2Rad * wheel.radius, body.velocity.y);
            }
            foreach (Rigidbody2D b in Object.FindObjectsOfType<Rigidbody2D>().Where(b => !b.isKinematic))
                b.transform.position += (Vector3)(b.velocity * Time.fixedDeltaTime);
        }
    }

    public class PhysicsMaterial2D : Object { }
    public class Collider2D : Behaviour { public bool isTrigger; }
    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }
    public class EdgeCollider2D : Collider2D { public Vector2[] points = { Vector2.zero, Vector2.zero }; }

    public class Joint2D : Behaviour { public Rigidbody2D connectedBody; }
    public class HingeJoint2D : Joint2D { }
    public struct JointMotor2D { public float motorSpeed, maxMotorTorque; }
    public class WheelJoint2D : Joint2D
    {
        public JointMotor2D motor;
        public bool useMotor;
        public float jointSpeed { get; internal set; }
    }

    public struct ContactPoint2D { }
    public class Collision2D
    {
        public GameObject gameObject;
        /// <summary>
        /// Always one empty contact point, whatever the collision, unlike Unity, which reports the
        /// real points.
        /// </summary>
        public ContactPoint2D[] contacts = { new ContactPoint2D() };
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
        float Width => orthographicSize * 2 * Screen.width / Screen.height;

        public Vector3 ViewportToWorldPoint(Vector3 p) =>
            transform.position + new Vector3((p.x - 0.5f) * Width, (p.y - 0.5f) * orthographicSize * 2, p.z);
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(d.x / Width + 0.5f, d.y / (orthographicSize * 2) + 0.5f, d.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
    }

    /// <summary>
    /// Fixed, writable values here; in Unity these are read-only and come from the real display.
    /// </summary>
    public static class Screen { public static int width = 800, height = 480; }

    public class Renderer : Component { }
    public class SpriteRenderer : Renderer { public Color color = Color.white; }
    public class LineRenderer : Renderer
    {
        public List<Vector3> positions = new List<Vector3>();
        public int positionCount
        {
            get => positions.Count;
            set { while (positions.Count < value) positions.Add(Vector3.zero); positions.RemoveRange(value, positions.Count - value); }
        }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public bool mute;
        public float pitch = 1, volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, while in Unity it turns false when a clip that does not
        /// loop ends; PlayOneShot plays nothing.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Touches and keys as the host sets them for a frame.</summary>
    public static class Input
    {
        static KeyCode keyUp;
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static bool GetKeyUp(KeyCode key) => key == keyUp;
        public static void Set(Touch[] frameTouches, KeyCode? frameKeyUp)
        {
            touches = frameTouches;
            keyUp = frameKeyUp ?? KeyCode.None;
        }
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true, isDone;
        /// <summary>
        /// Jumps straight to 0.9 until the load runs, unlike Unity, where it rises as the scene
        /// loads.
        /// </summary>
        public float progress => isDone ? 1 : 0.9f;
    }

    public static class Application
    {
        public static int loadedLevel { get; private set; } = -1;
        public static string loadedLevelName => SceneManager.scenes[loadedLevel].name;
        /// <summary>Set by Quit: the host's loop ends.</summary>
        public static bool quit;
        internal static (int index, AsyncOperation operation)? pending;

        public static void LoadLevel(int index) => pending = (index, new AsyncOperation());
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var operation = new AsyncOperation();
            pending = (SceneManager.scenes.FindIndex(s => s.name == name), operation);
            return operation;
        }
        public static void Quit() => quit = true;
        public static void OpenURL(string url) => Console.WriteLine("[open] " + url);

        /// <summary>At the end of a frame: all but the kept objects go, the new scene is built and woken.</summary>
        internal static void LoadPending()
        {
            if (pending is not var (index, operation) || !operation.allowSceneActivation) return;
            pending = null;
            foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null && !g.keep).ToArray()) Engine.Remove(g);
            loadedLevel = index;
            List<GameObject> made = Engine.Building(() =>
            {
                int before = Engine.objects.Count;
                SceneManager.scenes[index].build();
                return Engine.objects.Skip(before).Where(g => g.transform.parent == null).ToList();
            });
            foreach (GameObject g in made) Engine.Activate(g);
            operation.isDone = true;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory only, so Save does nothing and values last only for the process, unlike
        /// Unity, which writes them to storage.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void Save() { }
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>Stand-in of the leaderboard sign-in service: keeps each board's best score and prints a board when shown.</summary>
    public static class Social
    {
        public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = Math.Max(score, scores.TryGetValue(board, out long best) ? best : long.MinValue);
            callback?.Invoke(true);
        }
        public static void ShowLeaderboardUI()
        {
            foreach (var s in scores) Console.WriteLine($"[leaderboard] {s.Key}: {s.Value}");
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Always returns true here; Unity returns false for a name that is not an exposed
        /// parameter.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scenes in build order, each with what builds it; the host adds them.</summary>
    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static void AddScene(string name, Action build) => scenes.Add((name, build));
    }
}
