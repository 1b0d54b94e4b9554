// Stand-in for the Unity engine's own small part: Time, Screen, Input, Application, and the
// engine that wakes scripts and carries out Destroy. Not the engine; only what the game's scripts
// and the example's scene call.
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
    /// The engine's part: wakes scripts and carries out Destroy.
    /// </summary>
    public static class Engine
    {

        /// <summary>
        /// Set by Application.Quit.
        /// </summary>
        public static bool quit;

        /// <summary>
        /// Buttons held this frame and the frame before.
        /// </summary>
        internal static HashSet<string> heldButtons = new HashSet<string>(), heldButtonsBefore = new HashSet<string>();

        /// <summary>
        /// Objects to destroy at the end of the frame.
        /// </summary>
        internal static List<GameObject> pendingDestroys = new List<GameObject>();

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
        internal static void CarryOutDestroys()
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
