// Stand-in for the Unity engine's UnityEngine.UI Image and Text: nothing is drawn, they only hold
// what they would show.
namespace UnityEngine.UI
{
    /// <summary>
    /// A blank image of one colour.
    /// </summary>
    public class Image : Component
    {

        /// <summary>
        /// Colour of the image, white at first.
        /// </summary>
        public Color color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// A line of text.
    /// </summary>
    public class Text : Component
    {

        /// <summary>
        /// The text shown.
        /// </summary>
        public string text = "";
    }
}
