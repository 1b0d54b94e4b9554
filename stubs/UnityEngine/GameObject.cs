// Stand-in for the Unity engine's GameObject, Component and MonoBehaviour. Not the engine; only
// what the game's scripts and the example's scene call.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object of the scene: a transform and a list of components.
    /// </summary>
    public class GameObject : Object
    {

        /// <summary>
        /// Components in the order they were added; the transform is the first.
        /// </summary>
        internal List<Component> components = new List<Component>();

        /// <summary>
        /// Set once the engine has carried out a Destroy.
        /// </summary>
        internal bool isDestroyed;

        /// <summary>
        /// Every object of this game is a UI object, so its transform is a RectTransform.
        /// </summary>
        public Transform transform { get; internal set; }

        /// <summary>
        /// Makes an object with a RectTransform.
        /// </summary>
        public GameObject()
        {
            transform = AddComponent<RectTransform>();
        }

        /// <summary>
        /// Tells if the object has been destroyed.
        /// </summary>
        internal override bool destroyed
        {
            get { return isDestroyed; }
        }

        /// <summary>
        /// Returns the first component of type T, or null.
        /// </summary>
        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds a component; scripts wake when the scene is loaded, not here.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    /// <summary>
    /// A part of a game object.
    /// </summary>
    public class Component : Object
    {

        /// <summary>
        /// The object this component belongs to.
        /// </summary>
        public GameObject gameObject { get; internal set; }

        /// <summary>
        /// The transform of its object.
        /// </summary>
        public Transform transform
        {
            get { return gameObject.transform; }
        }

        /// <summary>
        /// A component goes with its object.
        /// </summary>
        internal override bool destroyed
        {
            get { return gameObject.isDestroyed; }
        }

        /// <summary>
        /// Returns the first component of type T on the same object, or null.
        /// </summary>
        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// A script; the engine calls its Awake, Start and Update by name.
    /// </summary>
    public class MonoBehaviour : Component
    {
    }
}
