// Stand-in for Unity's immediate-mode GUI. Controls are recorded for the host, which can click one by its text.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
        public TextAnchor alignment;
        public bool stretchWidth, stretchHeight;
        public RectOffset border = new RectOffset(), overflow = new RectOffset(), padding = new RectOffset();
        public int fontSize;
        public FontStyle fontStyle;

        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            normal = new GUIStyleState { background = other.normal.background, textColor = other.normal.textColor };
            hover = new GUIStyleState { background = other.hover.background, textColor = other.hover.textColor };
            alignment = other.alignment;
            stretchWidth = other.stretchWidth;
            stretchHeight = other.stretchHeight;
            border = other.border;
            overflow = other.overflow;
            padding = other.padding;
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
        }
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle(), window = new GUIStyle(), label = new GUIStyle(), scrollView = new GUIStyle();
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin = new GUISkin();

        internal static void Record(string kind, string text, bool state = false)
        {
            Host.gui.Add(new Host.GuiControl { kind = kind, text = text, state = state });
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Record("Window", text);
            func(id);
            return clientRect;
        }

        public static void Box(Rect position, string text) { Record("Box", text); }
        public static void Label(Rect position, string text) { Record("Label", text); }
        /// <summary>
        /// The style is ignored and nothing is drawn; Unity draws the text with it.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Record("Label", text); }

        public static bool Button(Rect position, string text)
        {
            Record("Button", text);
            return Host.Clicked(text);
        }
    }

    public sealed class GUILayoutOption { }

    public static class GUILayout
    {
        /// <summary>
        /// The option holds no width; Unity's option fixes the control's width.
        /// </summary>
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        /// <summary>
        /// Layout groups do nothing here; Unity arranges the controls placed between Begin and End.
        /// </summary>
        public static void BeginHorizontal() { }
        public static void BeginHorizontal(string style) { }
        public static void EndHorizontal() { }
        public static void Label(string text) { GUI.Record("Label", text); }

        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(new Rect(), text); }

        public static bool Toggle(bool value, string text)
        {
            if (Host.Clicked(text)) value = !value;
            GUI.Record("Toggle", text, value);
            return value;
        }
    }
}
