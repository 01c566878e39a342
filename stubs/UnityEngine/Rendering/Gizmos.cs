// Stand-in for UnityEngine.Gizmos and the immediate-mode GUI (engine stand-in, not Unity): styles as data, nothing drawn, no button is ever pressed;
// the labels of the frame's OnGUI pass are kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { }

        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }

        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    public static class GUILayout
    {
        // The texts labelled in this frame's OnGUI pass, in order.
        public static readonly List<string> Labels = new List<string>();

        public static void Label(string text, params GUILayoutOption[] options) { Labels.Add(text); }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { Labels.Add(text); }

        public static bool Button(string text, params GUILayoutOption[] options) { return false; }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }

        public static void EndScrollView() { }

        public static void BeginHorizontal(params GUILayoutOption[] options) { }

        public static void EndHorizontal() { }
    }
}
