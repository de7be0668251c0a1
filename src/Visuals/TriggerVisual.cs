/*
 * Shows a trigger as a button that slides with the analog value.
 */
using UnityEngine;

namespace ZendaNor.InputVisualizer.Visuals
{
    public class TriggerVisual : MonoBehaviour
    {
        public ButtonVisual TriggerButton;

        public void SetAnalogValue(float value)
        {
            // Value 0 puts the button at y = 1 and value 1 at y = 0; any value above 0 counts as
            // pressed.
            TriggerButton.transform.localPosition = new Vector3(0, 1 - value, 0);
            TriggerButton.SetIsPressed(value > 0);
        }

        public void SetStyleData(ButtonStyleData styleData)
        {
            TriggerButton.SetStyleData(styleData);
        }
    }
}
