/*
 * Routes per-control gamepad state into the on-screen visuals. Each setter looks up the current
 * left or right GamepadHalfVisual through PhysicalGamepadVisualizer's static halves on every call,
 * then forwards the value to one ButtonVisual, TriggerVisual or JoystickVisual. Nothing is cached,
 * so calls made after a style change reach the newly spawned halves. Calls made before the
 * visualizer's Awake has assigned those halves hit a null reference.
 */
using UnityEngine;
using ZendaNor.InputVisualizer.Visuals;

namespace ZendaNor.InputVisualizer
{
    /// <summary>
    /// Left and right half components of one spawned gamepad layout, as returned by
    /// GamepadVisualLayoutSpawner.
    /// </summary>
    public class GamepadVisualPair
    {
        public GamepadHalfVisual Left;
        public GamepadHalfVisual Right;
    }

    public class GamepadInputVisualMap
    {
        GamepadHalfVisual LeftHalf => PhysicalGamepadVisualizer.MainGamepadLeftHalf;
        GamepadHalfVisual RightHalf => PhysicalGamepadVisualizer.MainGamepadRightHalf;

        /// <summary>
        /// The directional pad lives on the left half and the face buttons on the right half; both
        /// use the same FourButtonVisual type.
        /// </summary>
        FourButtonVisual DPad => LeftHalf.FourButtonVisual;
        FourButtonVisual FaceButtons => RightHalf.FourButtonVisual;

        JoystickVisual StickLeft => LeftHalf.JoystickVisual;
        JoystickVisual StickRight => RightHalf.JoystickVisual;

        // Buttons

        public void SetFaceSouth(bool value) => FaceButtons.ButtonSouth.SetIsPressed(value);
        public void SetFaceEast(bool value) => FaceButtons.ButtonEast.SetIsPressed(value);
        public void SetFaceWest(bool value) => FaceButtons.ButtonWest.SetIsPressed(value);
        public void SetFaceNorth(bool value) => FaceButtons.ButtonNorth.SetIsPressed(value);

        public void SetDPadSouth(bool value) => DPad.ButtonSouth.SetIsPressed(value);
        public void SetDPadEast(bool value) => DPad.ButtonEast.SetIsPressed(value);
        public void SetDPadWest(bool value) => DPad.ButtonWest.SetIsPressed(value);
        public void SetDPadNorth(bool value) => DPad.ButtonNorth.SetIsPressed(value);

        /// <summary>
        /// Select maps to the left half's menu button and Start to the right half's.
        /// </summary>
        public void SetMenuSelect(bool value) => LeftHalf.MenuButton.SetIsPressed(value);
        public void SetMenuStart(bool value) => RightHalf.MenuButton.SetIsPressed(value);

        public void SetShoulderLeft(bool value) => LeftHalf.ShoulderButton.SetIsPressed(value);
        public void SetShoulderRight(bool value) => RightHalf.ShoulderButton.SetIsPressed(value);

        /// <summary>
        /// The trigger visual moves its button and also marks it pressed for any value above zero.
        /// </summary>
        public void SetTriggerLeft(float value) => LeftHalf.TriggerVisual.SetAnalogValue(value);
        public void SetTriggerRight(float value) => RightHalf.TriggerVisual.SetAnalogValue(value);

        public void SetStickLeftAnalog(Vector2 value) => StickLeft.SetJoystickAnalog(value);
        public void SetStickRightAnalog(Vector2 value) => StickRight.SetJoystickAnalog(value);

        public void SetStickLeftClick(bool value) => StickLeft.JoystickButton.SetIsPressed(value);
        public void SetStickRightClick(bool value) => StickRight.JoystickButton.SetIsPressed(value);

        public void SetSystemLeft(bool value) => LeftHalf.SystemButton.SetIsPressed(value);
        public void SetSystemRight(bool value) => RightHalf.SystemButton.SetIsPressed(value);
    }
}
