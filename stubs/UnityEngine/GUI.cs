// Stand-in for UnityEngine.GUI (the test scripts' OnGUI): nothing is shown, no button is ever pressed and a text field
// keeps its text.
namespace UnityEngine
{
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }

        public static void Label(Rect position, string text) { }

        public static string TextField(Rect position, string text) { return text; }
    }
}
