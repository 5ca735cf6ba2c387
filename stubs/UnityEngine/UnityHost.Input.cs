// Stand-in host API for Unity's input and screen (not here): what the player's device would report.
namespace UnityEngine
{
    public static partial class UnityHost
    {
        // Presses (held = true) or releases a key; GetKeyDown is true until the end of the next frame.
        public static void SetKey(KeyCode key, bool held)
        {
            if (held && Input.Keys.Add(key))
                Input.KeysDown.Add(key);
            else if (!held)
                Input.Keys.Remove(key);
        }

        // Presses or releases a virtual button; GetButtonDown/GetButtonUp are true until the end of the next frame.
        public static void SetButton(string name, bool held)
        {
            if (held && Input.Buttons.Add(name))
                Input.ButtonsDown.Add(name);
            else if (!held && Input.Buttons.Remove(name))
                Input.ButtonsUp.Add(name);
        }

        public static void SetAxis(string name, float value)
        {
            Input.Axes[name] = value;
        }

        public static void SetScreen(int width, int height, float dpi)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.dpi = dpi;
        }
    }
}
