// Stand-ins for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIContent, Event) for the dev
// tools: nothing is drawn. Labels drawn in the last frame are kept per component for the Player's
// `show`; a TextField returns what the Player's `type` entered, and the Enter key follows it; in the
// frame after the Player's `press`, a Button with that label answers true and a Toggle flips.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIContent
    {
        public string text;
        public string tooltip;
        public Texture image;

        public GUIContent() : this("") { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
        public GUIContent(Texture image) { this.image = image; text = ""; }

        public static GUIContent none { get { return new GUIContent(""); } }

        public override string ToString() { return text; }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.white;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public RectOffset padding = new RectOffset();
        public float fixedWidth;
        public float fixedHeight;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap;
        public bool richText;
        public Font font;

        public GUIStyle() { }
        /// <summary>
        /// Only normal, fontSize and alignment are taken over, and normal is the same GUIStyleState
        /// object, so changing its textColor changes both styles; Unity's copy constructor copies
        /// every setting of the style.
        /// </summary>
        public GUIStyle(GUIStyle other) { normal = other.normal; fontSize = other.fontSize; alignment = other.alignment; }

        /// <summary>
        /// Any string gives a new blank style and the name is never looked up, unlike Unity, which
        /// looks the name up in the current skin.
        /// </summary>
        public static implicit operator GUIStyle(string name) { return new GUIStyle(); }

        /// <summary>
        /// Width is 8 per character and height is always 16, whatever the font, size or padding, so
        /// "abc" gives (24, 16); Unity measures the text with the style's font.
        /// </summary>
        public Vector2 CalcSize(GUIContent content) { return new Vector2(content.text.Length * 8f, 16f); }
    }

    public class GUISkin : ScriptableObject
    {
        public GUIStyle box = new GUIStyle();
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public GUIStyle textField = new GUIStyle();
        public GUIStyle window = new GUIStyle();
        public GUIStyle toggle = new GUIStyle();
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, KeyUp = 5, Repaint = 7, Layout = 8, Used = 12 }

    public class Event
    {
        public static Event current { get; internal set; } = new Event();

        public EventType type = EventType.Repaint;
        public KeyCode keyCode;
        public char character;
        public Vector2 mousePosition;
        public bool shift;
        public bool control;

        public void Use() { type = EventType.Used; }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    public static class GUI
    {
        private static string _typed;
        private static string _pressed;
        private static bool _typedThisFrame;
        private static string _nextControlName = "";
        private static string _focused = "";
        private static readonly Dictionary<MonoBehaviour, List<string>> _building = new Dictionary<MonoBehaviour, List<string>>();
        private static Dictionary<MonoBehaviour, List<string>> _shown = new Dictionary<MonoBehaviour, List<string>>();

        internal static MonoBehaviour owner;

        public static GUISkin skin { get; set; } = ScriptableObject.CreateInstance<GUISkin>();
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        /// <summary>
        /// Setting this to false does not stop Buttons answering true or Toggles flipping after a
        /// press, unlike Unity, where disabled controls ignore input.
        /// </summary>
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }
        public static Matrix4x4 matrix { get; set; }

        /// <summary>The text the next TextField returns, followed by Enter.</summary>
        public static void Type(string text) { _typed = text; }

        /// <summary>The label whose Buttons answer true and whose Toggles flip in the next frame.</summary>
        public static void Press(string label) { _pressed = label; }

        /// <summary>The labels each component drew in the last frame.</summary>
        public static IList<string> LabelsOf(MonoBehaviour mb)
        {
            List<string> list;
            return _shown.TryGetValue(mb, out list) ? list : (IList<string>)new string[0];
        }

        internal static void BeginFrame()
        {
            _building.Clear();
            _typedThisFrame = false;
            Event.current = new Event();
        }

        internal static void EndFrame()
        {
            _shown = new Dictionary<MonoBehaviour, List<string>>(_building);
            if (_typedThisFrame) _typed = null;
            _pressed = null;
        }

        internal static bool Button(string text) { Record(text); return text == _pressed; }

        internal static bool Toggle(bool value, string text) { Record(text); return text == _pressed ? !value : value; }

        internal static void Record(string text)
        {
            if (owner == null) return;
            List<string> list;
            if (!_building.TryGetValue(owner, out list)) _building[owner] = list = new List<string>();
            list.Add(text);
        }

        internal static string TextField(string text)
        {
            var name = _nextControlName;
            _nextControlName = "";
            if (_typed != null && !_typedThisFrame)
            {
                _typedThisFrame = true;
                _focused = name;
                Event.current = new Event { type = EventType.KeyDown, keyCode = KeyCode.Return, character = '\n' };
                return _typed;
            }
            return text ?? "";
        }

        public static void SetNextControlName(string name) { _nextControlName = name ?? ""; }
        public static string GetNameOfFocusedControl() { return _focused; }
        public static void FocusControl(string name) { _focused = name ?? ""; }

        public static void Label(Rect position, string text) { Record(text); }
        public static void Label(Rect position, string text, GUIStyle style) { Record(text); }
        public static void Label(Rect position, GUIContent content) { Record(content.text); }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { Record(content.text); }
        public static void Box(Rect position, string text) { Record(text); }
        public static void Box(Rect position, string text, GUIStyle style) { Record(text); }
        public static bool Button(Rect position, string text) { return Button(text); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(text); }
        public static string TextField(Rect position, string text) { return TextField(text); }
        public static bool Toggle(Rect position, bool value, string text) { return Toggle(value, text); }
        public static void DrawTexture(Rect position, Texture image) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
        public static void DragWindow() { }
        public static void DragWindow(Rect position) { }
        /// <summary>
        /// The window function runs at once and the rect comes back as passed in, since DragWindow
        /// does nothing here; in Unity a dragged window comes back moved.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { func(id); return clientRect; }
        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }

        public delegate void WindowFunction(int id);
    }

    public static class GUILayout
    {
        public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
        public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(); }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static GUILayoutOption MinWidth(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption MinHeight(float height) { return new GUILayoutOption(); }
        public static GUILayoutOption MaxWidth(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption MaxHeight(float height) { return new GUILayoutOption(); }

        public static void Label(string text, params GUILayoutOption[] options) { GUI.Record(text); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record(text); }
        public static void Label(GUIContent content, params GUILayoutOption[] options) { GUI.Record(content.text); }
        public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { GUI.Record(content.text); }
        public static void Box(string text, params GUILayoutOption[] options) { GUI.Record(text); }
        public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record(text); }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(text); }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(text); }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Toggle(value, text); }
        public static string TextField(string text, params GUILayoutOption[] options) { return GUI.TextField(text); }
        public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.TextField(text); }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        /// <summary>
        /// The position comes back unchanged, as nothing ever scrolls here; Unity returns the
        /// position the user scrolled to.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) { func(id); return screenRect; }
    }

    public struct Matrix4x4
    {
        /// <summary>
        /// Both identity and TRS give a matrix of zeros, whatever the arguments, and GUI.matrix
        /// starts as that matrix too; in Unity identity has ones on its diagonal and TRS builds the
        /// transform.
        /// </summary>
        public static Matrix4x4 identity { get { return new Matrix4x4(); } }

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4(); }
    }
}
