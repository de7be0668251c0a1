/*
 * Component references for one side of the gamepad; GamepadInputVisualMap and GamepadStyleHandler
 * reach every control through these fields.
 */
using UnityEngine;

namespace ZendaNor.InputVisualizer.Visuals
{
    public class GamepadHalfVisual : MonoBehaviour
    {
        public TriggerVisual TriggerVisual;
        public ButtonVisual ShoulderButton;
        public ButtonVisual MenuButton;
        public FourButtonVisual FourButtonVisual;
        public JoystickVisual JoystickVisual;
        public ButtonVisual SystemButton;
    }
}
