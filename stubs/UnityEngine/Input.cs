// Stand-in for Unity's Input (not here): keys, buttons and axes that the host feeds through UnityHost.SetKey/SetButton/SetAxis.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<string> Buttons = new HashSet<string>();
        internal static readonly HashSet<string> ButtonsDown = new HashSet<string>();
        internal static readonly HashSet<string> ButtonsUp = new HashSet<string>();
        internal static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

        static Input()
        {
            UnityHost.FrameEnded += ClearFrameStates;
            UnityHost.Resetting += () =>
            {
                Keys.Clear();
                Buttons.Clear();
                Axes.Clear();
                ClearFrameStates();
            };
        }

        public static bool GetKey(KeyCode key)
        {
            return Keys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return KeysDown.Contains(key);
        }

        /// <summary>
        /// A button name that is not set up gives false here; Unity throws for it.
        /// </summary>
        public static bool GetButton(string buttonName)
        {
            return Buttons.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return ButtonsDown.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return ButtonsUp.Contains(buttonName);
        }

        /// <summary>
        /// An axis that is not set up gives 0 here, unlike Unity, which throws; values come back as
        /// fed, without the sensitivity or gravity smoothing Unity applies to key axes.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float value;
            return Axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        // Down/up states last until the end of the frame after the change.
        private static void ClearFrameStates()
        {
            KeysDown.Clear();
            ButtonsDown.Clear();
            ButtonsUp.Clear();
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32,
        A = 97,
        D = 100,
        S = 115,
        T = 116,
        W = 119,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public static class Screen
    {
        static Screen()
        {
            UnityHost.Resetting += () => UnityHost.SetScreen(1920, 1080, 326f);
        }

        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
        public static float dpi { get; internal set; } = 326f;
    }
}
