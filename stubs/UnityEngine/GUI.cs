// Stand-in for the Unity engine (not Unity's code): immediate-mode GUI that records what each OnGUI pass draws and takes the host's clicks, typed text and slider values.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class RectOffset { public int top, bottom; }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public string name;
        public int fontSize;
        public float fixedWidth, fixedHeight;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
        public RectOffset overflow = new RectOffset();

        public GUIStyle(string name) { this.name = name; }
    }

    public class GUISkin : ScriptableObject
    {
        public GUIStyle box = new GUIStyle("box");
        public GUIStyle button = new GUIStyle("button");
        public GUIStyle label = new GUIStyle("label");
        public GUIStyle window = new GUIStyle("window");
        public GUIStyle textField = new GUIStyle("textField");
        public GUIStyle horizontalSlider = new GUIStyle("horizontalSlider");
        public GUIStyle horizontalSliderThumb = new GUIStyle("horizontalSliderThumb");
        public GUIStyle verticalScrollbar = new GUIStyle("verticalScrollbar");
        public GUIStyle horizontalScrollbar = new GUIStyle("horizontalScrollbar");
        public GUIStyle[] customStyles = new GUIStyle[0];
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        static GUISkin defaultSkin;
        static GUISkin currentSkin;
        public static GUISkin skin
        {
            get
            {
                if (currentSkin != null) return currentSkin;
                if (defaultSkin == null) defaultSkin = new GUISkin();
                return defaultSkin;
            }
            set { currentSkin = value; }
        }

        /// <summary>
        /// Nothing here reads color, so it tints nothing, unlike Unity's GUI.color.
        /// </summary>
        public static Color color = Color.white;

        // ---- recording ----
        public static List<string> LastPass = new List<string>();
        static List<string> current = new List<string>();
        static Dictionary<string, int> buttonCounts = new Dictionary<string, int>();
        static int sliderCount;

        // ---- queued host input ----
        struct PendingClick { public string name; public int index; }
        static List<PendingClick> clicks = new List<PendingClick>();
        static Queue<string> typed = new Queue<string>();
        static Dictionary<int, float> slides = new Dictionary<int, float>();

        public static void BeginPass()
        {
            current = new List<string>();
            buttonCounts.Clear();
            sliderCount = 0;
            hidden = 0;
            areas.Clear();
        }

        public static void EndPass()
        {
            LastPass = current;
            current = new List<string>();
        }

        public static void Click(string name, int index = 0) { clicks.Add(new PendingClick { name = name ?? "", index = index }); }
        public static void Type(string text) { typed.Enqueue(text ?? ""); }
        public static void Slide(int index, float value) { slides[index] = value; }
        public static bool Pending { get { return clicks.Count > 0 || typed.Count > 0 || slides.Count > 0; } }
        public static void ClearInput() { clicks.Clear(); typed.Clear(); slides.Clear(); }

        static string OneLine(string text)
        {
            if (text == null) return "";
            return text.Replace(System.Environment.NewLine, " | ").Replace("\n", " | ");
        }

        /// <summary>Above zero inside a window or area that lies off the screen: nothing there is shown or clickable.</summary>
        internal static int hidden;
        static readonly Stack<bool> areas = new Stack<bool>();

        internal static bool OffScreen(Rect r)
        {
            return r.xMax <= 0 || r.x >= Screen.width || r.yMax <= 0 || r.y >= Screen.height;
        }

        /// <summary>
        /// Controls inside an area or window that lies off the screen are neither recorded nor
        /// clickable here, while Unity still runs them.
        /// </summary>
        internal static void BeginHidden(bool off) { areas.Push(off); if (off) hidden++; }
        internal static void EndHidden() { if (areas.Count > 0 && areas.Pop()) hidden--; }

        internal static void Record(string kind, string text)
        {
            if (hidden > 0) return;
            string t = OneLine(text);
            current.Add(t.Length == 0 ? "[" + kind + "]" : "[" + kind + "] " + t);
        }

        internal static bool DoButton(string text, GUIStyle style)
        {
            if (hidden > 0) return false;
            string key;
            if (string.IsNullOrEmpty(text))
            {
                key = style != null && style.name != null ? style.name : "";
                Record("button", "(" + key + ")");
            }
            else
            {
                key = text;
                Record("button", text);
            }
            int n;
            buttonCounts.TryGetValue(key, out n);
            buttonCounts[key] = n + 1;
            // Unity's button answers a mouse release inside its rect, but here the rect is ignored
            // and a press is a queued host click. The click's name must match the key, and its
            // index must equal the number of earlier buttons with that key in this pass. For
            // example, two buttons labelled "Buy" get indexes 0 and 1, so Click("Buy", 1) fires
            // only the second.
            for (int i = 0; i < clicks.Count; i++)
            {
                if (clicks[i].name == key && clicks[i].index == n)
                {
                    clicks.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }

        internal static Rect DoWindow(int id, Rect rect, WindowFunction func, string text, GUIStyle style)
        {
            BeginHidden(OffScreen(rect));
            if (!string.IsNullOrEmpty(text)) Record("window", text);
            else if (style != null) Record("window", "(" + style.name + ")");
            else Record("window", "");
            if (func != null) func(id);
            EndHidden();
            return rect;
        }

        internal static string DoTextField(string text, int maxLength)
        {
            string result = text ?? "";
            // A typed string replaces the whole field at once, unlike Unity, where keystrokes edit
            // the text in place. Each field in a pass takes the next queued string.
            if (typed.Count > 0 && hidden == 0) result = typed.Dequeue();
            if (maxLength >= 0 && result.Length > maxLength) result = result.Substring(0, maxLength);
            Record("field", result);
            return result;
        }

        internal static float DoSlider(float value, float left, float right)
        {
            if (hidden > 0) return value;
            int index = sliderCount++;
            float v;
            if (slides.TryGetValue(index, out v))
            {
                slides.Remove(index);
                v = System.Math.Max(System.Math.Min(left, right), System.Math.Min(System.Math.Max(left, right), v));
            }
            else v = value;
            current.Add("[slider " + index + "] " + v.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            return v;
        }

        public static bool Button(Rect position, string text) { return DoButton(text, skin.button); }
        public static bool Button(Rect position, string text, GUIStyle style) { return DoButton(text, style); }
        public static void Label(Rect position, string text) { Record("label", text); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("label", text); }
        public static void DrawTexture(Rect position, Texture image) { Record("texture", image != null ? image.name : ""); }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { return DoWindow(id, clientRect, func, text, style); }
        /// <summary>
        /// Empty, so windows never move and Window hands back its rect unchanged, unlike Unity,
        /// where the user can drag them.
        /// </summary>
        public static void DragWindow() { }
    }

    public class GUILayoutOption { }

    public static class GUILayout
    {
        /// <summary>
        /// The options do nothing, so no layout is computed, unlike Unity, where they size the
        /// controls.
        /// </summary>
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(); }

        public static void BeginArea(Rect screenRect) { GUI.BeginHidden(GUI.OffScreen(screenRect)); }
        public static void EndArea() { GUI.EndHidden(); }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        /// <summary>
        /// The position comes back unchanged, so no scroll view ever scrolls, unlike Unity, which
        /// returns the position the user scrolled to.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }

        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.DoButton(text, GUI.skin.button); }
        public static void Box(string text, params GUILayoutOption[] options) { GUI.Record("box", text); }
        public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("box", text); }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("label", text); }
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return GUI.DoTextField(text, maxLength); }
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return GUI.DoSlider(value, leftValue, rightValue); }

        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) { return GUI.DoWindow(id, screenRect, func, text, null); }
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.DoWindow(id, screenRect, func, text, style); }
    }
}
