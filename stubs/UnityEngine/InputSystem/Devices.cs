// Stand-in for Unity's Input System Keyboard, Mouse and ButtonControl: wasPressedThisFrame reads the core's per-frame input.
using System;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// Only the space and enter keys exist here, whereas Unity's Keyboard has a control for every
    /// key, and its current can be null when no keyboard is present.
    /// </summary>
    public class Keyboard
    {
        public static Keyboard current { get; } = new Keyboard();

        public KeyControl spaceKey { get; } = new KeyControl(KeyCode.Space);

        public KeyControl enterKey { get; } = new KeyControl(KeyCode.Return);
    }

    public class Mouse
    {
        public static Mouse current { get; } = new Mouse();

        public ButtonControl leftButton { get; } = new ButtonControl(() => Input.MouseDownThisFrame);
    }
}

namespace UnityEngine.InputSystem.Controls
{
    public class ButtonControl
    {
        private readonly Func<bool> pressedThisFrame;

        internal ButtonControl(Func<bool> pressedThisFrame)
        {
            this.pressedThisFrame = pressedThisFrame;
        }

        public bool wasPressedThisFrame
        {
            get { return pressedThisFrame(); }
        }
    }

    public class KeyControl : ButtonControl
    {
        internal KeyControl(KeyCode key) : base(() => Input.KeyDownThisFrame(key))
        {
        }
    }
}
