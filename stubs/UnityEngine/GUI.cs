// Stand-in for the Unity engine: GUI, GUILayout and GUILayoutOption, only as far as the Cheat console
// uses them. Nothing is drawn. The Player puts the typed text in GUI.typedText and sets
// GUI.enterPressed; the next TextArea drawn shows that text, and the next Button drawn reports the
// press once.
namespace UnityEngine
{
    public static class GUI
    {
        /// <summary>Text typed into the console; the next TextArea returns it once.</summary>
        public static string typedText;

        /// <summary>Set to press the console's button; the next Button returns true once.</summary>
        public static bool enterPressed;

        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }

        internal static string TakeText(string text)
        {
            if (typedText == null)
                return text;
            string typed = typedText;
            typedText = null;
            return typed;
        }

        internal static bool TakePress()
        {
            bool pressed = enterPressed;
            enterPressed = false;
            return pressed;
        }

        internal static void Clear()
        {
            typedText = null;
            enterPressed = false;
        }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    public static class GUILayout
    {
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static string TextArea(string text, params GUILayoutOption[] options) { return GUI.TakeText(text); }
        public static string TextField(string text, params GUILayoutOption[] options) { return text; }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.TakePress(); }
        public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption(); }
        public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(); }
    }
}
