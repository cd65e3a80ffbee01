// Stand-in for Unity's UI module: the widgets the game reads and writes, with no rendering.
using System;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color;
        public Material material;
        public RectTransform rectTransform => transform;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public TextAnchor alignment;
        public int fontSize = 30;

        /// <summary>Measured as if every character were fontSize wide.</summary>
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (var line in text.Split('\n')) longest = Math.Max(longest, line.Length);
                return longest * fontSize;
            }
        }

        public float preferredHeight => text.Split('\n').Length * fontSize * 1.2f;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        /// <summary>
        /// SetNativeSize does nothing in this stub, while Unity resizes the RectTransform to the
        /// sprite's pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Button : MonoBehaviour { }

    public class InputField : MonoBehaviour
    {
        public string text = string.Empty;
    }

    public class Dropdown : MonoBehaviour
    {
        public int value;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(300, 300);
        public Vector2 spacing = new Vector2(10, 10);
        public int constraintCount = 3;
    }

    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight;
    }
}
