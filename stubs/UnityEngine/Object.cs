// Stand-in for the Unity engine's Object: Instantiate, Destroy, and a destroyed object comparing
// equal to null. Not the engine; only what the game's scripts and the example's scene call.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything that can live in a scene.
    /// </summary>
    public class Object
    {

        /// <summary>
        /// Tells if the object has been destroyed.
        /// </summary>
        internal virtual bool destroyed
        {
            get { return false; }
        }

        /// <summary>
        /// A destroyed object is equal to null, as in the engine.
        /// </summary>
        public static bool operator ==(Object left, Object right)
        {
            bool leftGone = left is null || left.destroyed;
            bool rightGone = right is null || right.destroyed;
            if (leftGone || rightGone)
            {
                return leftGone && rightGone;
            }
            return ReferenceEquals(left, right);
        }

        /// <summary>
        /// Opposite of ==.
        /// </summary>
        public static bool operator !=(Object left, Object right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Same rule as ==.
        /// </summary>
        public override bool Equals(object other)
        {
            return (other is null || other is Object) && this == (Object)other;
        }

        /// <summary>
        /// Identity hash.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Copies a game object with copies of its components and children; their scripts wake at once.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = Copy(original);
            Engine.Wake(copy);
            return copy;
        }

        /// <summary>
        /// Destroys a game object at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            Engine.pendingDestroys.Add(gameObject);
        }

        /// <summary>
        /// Copies the object and its hierarchy; the copy has no parent.
        /// </summary>
        private static GameObject Copy(GameObject original)
        {
            GameObject copy = (GameObject)original.MemberwiseClone();
            copy.components = new List<Component>();
            foreach (Component component in original.components)
            {
                Component componentCopy = (Component)component.MemberwiseClone();
                componentCopy.gameObject = copy;
                copy.components.Add(componentCopy);
                if (ReferenceEquals(component, original.transform))
                {
                    copy.transform = (Transform)componentCopy;
                    copy.transform.parentTransform = null;
                    copy.transform.children = new List<Transform>();
                }
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject).transform.SetParent(copy.transform, false);
            }
            return copy;
        }
    }

    /// <summary>
    /// Hides a public field from the engine's inspector; no effect here.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HideInInspector : System.Attribute
    {
    }
}
