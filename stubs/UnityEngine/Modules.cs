// Stands in for the Unity engine (not Unity's code): input, camera, colliders, sound, animation, saved settings,
// scenes, UI and navigation, each in its plainest working form; nothing is drawn and no path is found.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        A, D, H, S, W, Space, Escape, LeftShift, LeftControl, LeftArrow, RightArrow, UpArrow, DownArrow, Mouse0
    }

    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        internal static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        /// <summary>
        /// Any name but Horizontal reads the vertical keys, whereas Unity throws an
        /// ArgumentException for an axis that isn't set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);

        static float Axis(KeyCode key, KeyCode arrow) => GetKey(key) || GetKey(arrow) ? 1 : 0;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Assumes a fixed 1920×1080 screen and ignores camera rotation, unlike Unity. With
            // size 12, screen x 1920 lands 960 × 12 / 540 ≈ 21.3 units right of the camera.
            float unitsPerPixel = orthographicSize / 540;
            return transform.position + new Vector3((position.x - 960) * unitsPerPixel, (position.y - 540) * unitsPerPixel, position.z);
        }
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Moves the full distance, passing through any collider, and returns nothing, where
        /// Unity's Move stops at colliders and returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion)
        {
            transform.position += motion;
        }
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;

        public void Play()
        {
            Console.WriteLine($"sound: {gameObject.name} at pitch {pitch:0.00}");
        }
    }

    public class Animator : Behaviour
    {
        string state;

        public void Play(string stateName)
        {
            if (stateName != state)
            {
                Console.WriteLine($"animation: {gameObject.name} plays {state = stateName}");
            }
        }
    }

    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> values = File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            File.WriteAllLines(FileName, values.Select(pair => $"{pair.Key}={pair.Value}"));
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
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
        public static Scene GetActiveScene() => new Scene { name = PlayerLoop.activeScene };

        public static void LoadScene(string sceneName)
        {
            if (PlayerLoop.scenes.ContainsKey(sceneName))
            {
                PlayerLoop.nextScene = sceneName;
            }
            else
            {
                Console.Error.WriteLine($"error: scene '{sceneName}' couldn't be loaded: there is no such scene");
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float maxValue = 1;
        public float value;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.AI
{
    // In Unity the engine moves the agent; here the player loop calls its Update like a script's.
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (isStopped || destination == null)
            {
                return;
            }
            var way = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            transform.position += way.magnitude <= step ? way : way * (step / way.magnitude);
        }
    }
}
