// Stand-in for UnityEngine.Input: there is no touch screen or mouse here. The pointer rests at the bottom left
// corner and no button is ever pressed; the buttons that Unity's default input settings define are known, any
// other name is an error, as in Unity.
using System;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly string[] buttons = { "Fire1", "Fire2", "Fire3", "Jump", "Submit", "Cancel" };
        private static bool _multiTouchEnabled = true;

        static Input()
        {
            EngineHost.OnReset += () => _multiTouchEnabled = true;
        }

        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static bool multiTouchEnabled
        {
            get { return _multiTouchEnabled; }
            set { _multiTouchEnabled = value; }
        }

        public static bool GetButtonDown(string buttonName)
        {
            if (Array.IndexOf(buttons, buttonName) < 0) throw new ArgumentException("Input Button " + buttonName + " is not setup.");
            return false;
        }
    }
}
