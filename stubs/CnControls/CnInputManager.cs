// Stand-in for the CnControls plugin's on-screen joystick and buttons: the host sets the axes and
// presses the buttons that a finger would.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> pressed = new HashSet<string>();

        static CnInputManager()
        {
            Engine.AddFrameHook(pressed.Clear, () => { axes.Clear(); pressed.Clear(); });
        }

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

        /// <summary>True in the frame after the host pressed the button.</summary>
        public static bool GetButtonDown(string buttonName) { return pressed.Contains(buttonName); }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        public static void PressButton(string buttonName) { pressed.Add(buttonName); }
    }
}
