// Stand-in for the Unity engine's own small part: Time, Screen, Input, Application, and the
// engine that loads a scene and plays its frames, calling Awake, Start and Update and carrying out
// Destroy. Not the engine; only what the game's scripts and the example's scene call.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Time of the play.
    /// </summary>
    public static class Time
    {

        /// <summary>
        /// Seconds since the play began, and the length of the last frame.
        /// </summary>
        public static float time, deltaTime;

        /// <summary>
        /// Frames played since the play began.
        /// </summary>
        public static int frameCount;
    }

    /// <summary>
    /// Size of the screen in pixels; the host sets it.
    /// </summary>
    public static class Screen
    {

        /// <summary>
        /// Width and height.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    /// <summary>
    /// Buttons by name, as the engine took them for this frame.
    /// </summary>
    public static class Input
    {

        /// <summary>
        /// Tells if a button is held.
        /// </summary>
        public static bool GetButton(string buttonName)
        {
            return Engine.heldButtons.Contains(buttonName);
        }

        /// <summary>
        /// Tells if a button is held this frame but was not the frame before.
        /// </summary>
        public static bool GetButtonDown(string buttonName)
        {
            return Engine.heldButtons.Contains(buttonName) && !Engine.heldButtonsBefore.Contains(buttonName);
        }
    }

    /// <summary>
    /// The running program.
    /// </summary>
    public static class Application
    {

        /// <summary>
        /// Ends the play.
        /// </summary>
        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    /// <summary>
    /// The engine's part: loads a scene and plays its frames.
    /// </summary>
    public static class Engine
    {

        /// <summary>
        /// Set by Application.Quit; no frame is played after it.
        /// </summary>
        public static bool quit;

        /// <summary>
        /// Length of every frame in seconds; Load sets it to 1/60.
        /// </summary>
        public static float frameStep;

        /// <summary>
        /// Root of the loaded scene.
        /// </summary>
        private static GameObject scene;

        /// <summary>
        /// Scripts whose Start has run.
        /// </summary>
        private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        /// <summary>
        /// Buttons held this frame and the frame before.
        /// </summary>
        internal static HashSet<string> heldButtons = new HashSet<string>(), heldButtonsBefore = new HashSet<string>();

        /// <summary>
        /// Objects to destroy at the end of the frame.
        /// </summary>
        internal static List<GameObject> pendingDestroys = new List<GameObject>();

        /// <summary>
        /// Destroys the scene loaded before, begins a play at time 0 with no button held, and
        /// wakes the scripts of the new scene in hierarchy order, so the first object's scripts wake first.
        /// </summary>
        public static void Load(GameObject root)
        {
            if (scene != null)
            {
                pendingDestroys.Add(scene);
            }
            CarryOutDestroys();
            scene = root;
            quit = false;
            frameStep = 1f / 60;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            heldButtons.Clear();
            started.Clear();
            Random.generator = new System.Random(0);
            Wake(root);
        }

        /// <summary>
        /// Plays one frame with these buttons held: Start on scripts not yet started, then Update
        /// on every script of the live objects under the scene's root, then the Destroys.
        /// </summary>
        public static void Frame(params string[] buttons)
        {
            if (quit)
            {
                return;
            }
            heldButtonsBefore = heldButtons;
            heldButtons = new HashSet<string>(buttons);
            Time.deltaTime = frameStep;
            Time.time += frameStep;
            Time.frameCount++;
            // Objects parented into the scene from here on start and update next frame.
            List<MonoBehaviour> scripts = Scripts(scene);
            foreach (MonoBehaviour script in scripts)
            {
                if (started.Add(script))
                {
                    Send(script, "Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                Send(script, "Update");
            }
            CarryOutDestroys();
        }

        /// <summary>
        /// Calls Awake on every script under an object, in hierarchy order.
        /// </summary>
        internal static void Wake(GameObject root)
        {
            foreach (MonoBehaviour script in Scripts(root))
            {
                Send(script, "Awake");
            }
        }

        /// <summary>
        /// Carries out the Destroys of the frame: each object leaves its parent, and it and its
        /// children count as destroyed.
        /// </summary>
        private static void CarryOutDestroys()
        {
            foreach (GameObject gameObject in pendingDestroys)
            {
                Transform transform = gameObject.transform;
                if (transform.parentTransform != null)
                {
                    transform.parentTransform.children.Remove(transform);
                    transform.parentTransform = null;
                }
                MarkDestroyed(gameObject);
            }
            pendingDestroys.Clear();
        }

        /// <summary>
        /// Marks an object and its children destroyed.
        /// </summary>
        private static void MarkDestroyed(GameObject gameObject)
        {
            gameObject.isDestroyed = true;
            foreach (Transform child in gameObject.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        /// <summary>
        /// Scripts of the live objects under a root, in hierarchy order.
        /// </summary>
        private static List<MonoBehaviour> Scripts(GameObject root)
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            AddScripts(root, scripts);
            return scripts;
        }

        /// <summary>
        /// Adds the scripts of an object and of its children.
        /// </summary>
        private static void AddScripts(GameObject gameObject, List<MonoBehaviour> scripts)
        {
            if (gameObject.isDestroyed)
            {
                return;
            }
            foreach (Component component in gameObject.components)
            {
                if (component is MonoBehaviour script)
                {
                    scripts.Add(script);
                }
            }
            foreach (Transform child in gameObject.transform.children)
            {
                AddScripts(child.gameObject, scripts);
            }
        }

        /// <summary>
        /// Calls a message method by name, whatever its access, where the script has one.
        /// </summary>
        private static void Send(MonoBehaviour script, string message)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes);
            if (method != null)
            {
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }
}
