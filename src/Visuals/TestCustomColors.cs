/*
 * On each enable, installs its inspector-set CustomColorData as the shared custom colors, which
 * triggers a restyle.
 */
using UnityEngine;

namespace ZendaNor.InputVisualizer.Visuals
{
    public class TestCustomColors : MonoBehaviour
    {
        public CustomColorData CustomColors;

        private void OnEnable()
        {
            InputVisualColorHandler.SetCustomColors(CustomColors);
        }
    }
}
