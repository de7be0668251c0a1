/*
 * Holds the custom colors shared by all visuals in a static CustomColorData. Whenever they change,
 * it asks the GamepadStyleHandler instance to restyle the current gamepad so the new colors are
 * copied into each button.
 */
using UnityEngine;

namespace ZendaNor.InputVisualizer.Visuals
{
    public enum FaceButtonColorMode { Off, OnGlyphs, BehindGlyphs };

    [System.Serializable]
    public class CustomColorData
    {
        public Color JoystickColor = new Color(0.5f, 0.5f, 0.5f, 0.8f);
        public Color ButtonUpColor = Color.black;
        public Color ButtonDownColor = Color.white;
        
        public Color ButtonUpTextColor = Color.white;
        public Color ButtonDownTextColor = Color.black;

        public FaceButtonColorMode FaceButtonColorMode = FaceButtonColorMode.OnGlyphs;
    }

    public class InputVisualColorHandler : MonoBehaviour
    {
        /// <summary>
        /// Starts as a default CustomColorData, so readers get an object before any SetCustomColors
        /// call.
        /// </summary>
        public static CustomColorData CustomColors { get; private set; } = new CustomColorData();
        public static InputVisualColorHandler Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        public static void UpdateStyleHandlersCustomColors()
        {
            GamepadStyleHandler styleHandler = GamepadStyleHandler.Instance;

            // With no style handler awake yet, a color change is only stored and shows once the
            // handler restyles.
            if(styleHandler != null)
            {
                styleHandler.UpdateCustomColors();
            }
        }

        public static void SetCustomColors(CustomColorData colorData)
        {
            CustomColors = colorData;
            UpdateStyleHandlersCustomColors();
        }

        public static void SetFaceButtonColorMode(FaceButtonColorMode colorMode)
        {
            // Mutates the shared object in place, so whatever instance was passed to
            // SetCustomColors changes too.
            CustomColors.FaceButtonColorMode = colorMode;
            UpdateStyleHandlersCustomColors();
        }
    }
}
