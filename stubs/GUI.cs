// Stand-in for the Unity engine: immediate-mode buttons, whose clicks come from the host through Engine.Click.
using System.Linq;

namespace UnityEngine
{
    public static class GUI
    {
        public static Color contentColor { get; set; }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            // Ignores position and text; the press comes from Engine.Click, not from the mouse as
            // in Unity.
            return Engine.Press(style);
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;

        public GUIStyle GetStyle(string styleName)
        {
            return customStyles.First(s => s.name == styleName);
        }
    }

    public class GUIStyle
    {
        public string name;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }
}
