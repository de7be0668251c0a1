/*
 * Shows a stick as a clickable button plus an analog image moved by the stick value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZendaNor.InputVisualizer.Visuals
{
    public class JoystickVisual : MonoBehaviour
    {
        public ButtonVisual JoystickButton;
        public Image JoystickAnalog;

        public float AnalogMultiplier = 1;

        public void SetJoystickAnalog(Vector2 value)
        {
            // A value of (0.5, -1) with AnalogMultiplier 40 puts the image at local (20, -40, 0).
            Vector2 newPosition = value * AnalogMultiplier;
            JoystickAnalog.transform.localPosition = newPosition;
        }

        public void SetStyleData(ButtonStyleData styleData)
        {
            JoystickButton.SetStyleData(styleData);
            JoystickAnalog.color = InputVisualColorHandler.CustomColors.JoystickColor;
        }
    }
}
