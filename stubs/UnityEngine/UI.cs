// Stand-in for the Unity engine's UI, not Unity: Text, Image, Button and InputField.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class InputField : Behaviour
    {
        public string text = string.Empty;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();

        public Image image => GetComponent<Image>();

        /// <summary>
        /// A click from the host; a disabled button ignores it.
        /// </summary>
        public void Click()
        {
            if (enabled)
            {
                onClick.Invoke();
            }
        }
    }
}
