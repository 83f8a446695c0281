// Stands in for the Unity engine (not Unity's code): the player loop, the host's side. The host registers a builder
// under each scene's name, sets the keys held and the mouse's place, and calls Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<GameObject, float> doomed = new Dictionary<GameObject, float>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static List<(Collider, Collider)> touching = new List<(Collider, Collider)>();
        internal static string activeScene, nextScene;
        internal static float now;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            var waiting = routines.ToList();
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours)
            {
                if (Runs(behaviour) && started.Add(behaviour))
                {
                    Send(behaviour, "Start");
                }
            }
            foreach (var behaviour in behaviours)
            {
                if (Runs(behaviour) && started.Contains(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (var routine in waiting)
            {
                if (routines.Contains(routine) && now >= routine.resumeAt)
                {
                    Step(routine);
                }
            }
            // Triggers come after Update and coroutines here, whereas Unity runs its physics step,
            // with OnTriggerEnter and OnTriggerExit, before Update.
            Touch();
            foreach (var gone in doomed.Where(d => d.Value <= now).Select(d => d.Key).ToList())
            {
                doomed.Remove(gone);
                objects.RemoveAll(o => Under(o, gone));
            }
            routines.RemoveAll(r => !objects.Contains(r.owner.gameObject));
            if (nextScene != null)
            {
                objects.Clear();
                doomed.Clear();
                started.Clear();
                routines.Clear();
                touching.Clear();
                activeScene = nextScene;
                nextScene = null;
                scenes[activeScene]();
            }
            Input.heldBefore = new HashSet<KeyCode>(Input.held);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (routine.steps.MoveNext())
            {
                routine.resumeAt = now + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            }
            else
            {
                routines.Remove(routine);
            }
        }

        static bool Runs(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        static bool Under(GameObject o, GameObject root) => o == root || o.transform.parent != null && Under(o.transform.parent.gameObject, root);

        static void Touch()
        {
            // Any two colliders closer than the sum of their radii touch, with no rigidbody or
            // trigger flag needed as in Unity, and only the first Collider of each object counts.
            var colliders = objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
            var overlaps = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if ((colliders[i].transform.position - colliders[j].transform.position).magnitude < colliders[i].radius + colliders[j].radius)
                    {
                        overlaps.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach (var (a, b) in overlaps.Except(touching))
            {
                Tell(a, "OnTriggerEnter", b);
                Tell(b, "OnTriggerEnter", a);
            }
            foreach (var (a, b) in touching.Except(overlaps).Where(pair => colliders.Contains(pair.Item1) && colliders.Contains(pair.Item2)))
            {
                Tell(a, "OnTriggerExit", b);
                Tell(b, "OnTriggerExit", a);
            }
            touching = overlaps;
        }

        static void Tell(Collider to, string message, Collider other)
        {
            foreach (var behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, message, other);
            }
        }

        static void Send(MonoBehaviour behaviour, string method, params object[] args)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
