// Stand-in for the game engine's player loop, which is not in the repository: the world of objects,
// scene loading through the host's build list, the messages found by name (Awake, OnEnable, Start,
// Update) and coroutines. One Frame call is one frame of 0.02 s of game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const float FrameLength = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double now;
        internal static int activeScene = -1;
        internal static int nextScene = -1;
        internal static AsyncOperation asyncLoad;
        static bool building;

        /// <summary>The build list: builder i makes scene i's objects and sets their fields.</summary>
        public static Action[] Scenes { get; set; }

        /// <summary>Every object in the world, active or not, in creation order.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Empties the world and starts the clock again.</summary>
        public static void Reset()
        {
            foreach (var gameObject in objects.ToList())
                Remove(gameObject);
            now = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            activeScene = nextScene = -1;
            asyncLoad = null;
        }

        /// <summary>Destroys all but the kept objects, builds scene index, then wakes what is active.</summary>
        public static void Load(int index)
        {
            foreach (var gameObject in objects.Where(o => !Root(o).kept).ToList())
                Remove(gameObject);
            activeScene = index;
            int first = objects.Count;
            building = true;
            Scenes[index]();
            building = false;
            foreach (var gameObject in objects.Skip(first).ToList())
                Wake(gameObject);
        }

        /// <summary>One frame: Start, the input (a click), Update, the coroutines, then a scene load.</summary>
        public static void Frame(Action input = null)
        {
            Time.frameCount++;
            Time.deltaTime = FrameLength * Time.timeScale;
            now += Time.deltaTime;
            foreach (var behaviour in Live())
            {
                if (Running(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            input?.Invoke();
            foreach (var behaviour in Live())
            {
                if (Running(behaviour) && behaviour.started)
                    Send(behaviour, "Update");
            }
            foreach (var coroutine in coroutines.ToList())
            {
                if (coroutines.Contains(coroutine) && Ready(coroutine) && !Step(coroutine))
                    coroutines.Remove(coroutine);
            }
            if (asyncLoad != null)
            {
                if (asyncLoad.progress < 0.9f)
                    asyncLoad.progress = Math.Min(0.9f, asyncLoad.progress + 0.3f);
                else
                {
                    var operation = asyncLoad;
                    asyncLoad = null;
                    Load(operation.scene);
                    operation.progress = 1;
                    operation.isDone = true;
                }
            }
            if (nextScene >= 0)
            {
                int index = nextScene;
                nextScene = -1;
                Load(index);
            }
        }

        static List<MonoBehaviour> Live() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(Running).ToList();

        // Enabled on an object that is still active in the hierarchy and not destroyed.
        static bool Running(MonoBehaviour behaviour) => behaviour.live && behaviour.gameObject.activeInHierarchy;

        static GameObject Root(GameObject gameObject) =>
            gameObject.transform.parent == null ? gameObject : Root(gameObject.transform.parent.gameObject);

        /// <summary>The object and all below it, in creation order.</summary>
        internal static List<GameObject> Tree(GameObject root) => objects.Where(o => Below(o, root)).ToList();

        static bool Below(GameObject gameObject, GameObject root) =>
            gameObject == root || (gameObject.transform.parent != null && Below(gameObject.transform.parent.gameObject, root));

        internal static void Remove(GameObject root)
        {
            foreach (var gameObject in Tree(root))
            {
                gameObject.destroyed = true;
                objects.Remove(gameObject);
                coroutines.RemoveAll(c => c.owner.gameObject == gameObject);
            }
        }

        internal static void Enable(GameObject root)
        {
            if (building)
                return;
            foreach (var gameObject in Tree(root).Where(o => o.activeInHierarchy).ToList())
                Wake(gameObject);
        }

        internal static void Disable(GameObject root)
        {
            foreach (var gameObject in Tree(root).Where(o => o.activeInHierarchy))
            {
                foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>())
                {
                    behaviour.live = false;
                    behaviour.StopAllCoroutines();
                }
            }
        }

        /// <summary>Awake (the first time) and OnEnable on the components of an active object.</summary>
        static void Wake(GameObject gameObject)
        {
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (!gameObject.activeInHierarchy)
                    return;
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
                if (!behaviour.live && gameObject.activeInHierarchy)
                {
                    behaviour.live = true;
                    Send(behaviour, "OnEnable");
                }
            }
        }

        static void Send(MonoBehaviour behaviour, string message)
        {
            var method = behaviour.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        /// <summary>Runs the routine at once up to its first yield.</summary>
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            if (Step(coroutine))
                coroutines.Add(coroutine);
            return coroutine;
        }

        static bool Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
            coroutine.frame = Time.frameCount;
            if (coroutine.routine.Current is WaitForSeconds wait)
                coroutine.until = now + wait.seconds;
            return true;
        }

        static bool Ready(Coroutine coroutine) => coroutine.routine.Current switch
        {
            WaitForSeconds => now + 1e-6 >= coroutine.until,
            WaitForEndOfFrame => true,
            AsyncOperation operation => operation.isDone,
            _ => Time.frameCount > coroutine.frame,
        };
    }
}
