/*
 * Applies a GamepadStyleData asset to the current gamepad visual. ApplyStyleData selects the asset
 * for a style, and AssignStyleData pushes each entry into the matching control on the left or
 * right half. UpdateStyleData and UpdateCustomColors reapply it to the pair published by
 * PhysicalGamepadVisualizer. This is how custom color changes reach buttons whose colors were
 * copied when they were styled.
 */
using UnityEngine;
using ZendaNor.PhysicalInput;

namespace ZendaNor.InputVisualizer.Visuals
{
    public class GamepadStyleHandler : MonoBehaviour
    {
        [Space]
        public AllGamepadStyles AllGamepadStyles;
        public static GamepadStyleHandler Instance { get; private set; }

        private static CustomColorData CustomColors => InputVisualColorHandler.CustomColors;

        private void Awake()
        {
            // The last handler to wake becomes Instance, which InputVisualColorHandler notifies on
            // color changes.
            Instance = this;
        }

        private void OnEnable()
        {
            // Re-enabling the handler restyles the current pair. Before any style change there is
            // no pair, and this returns.
            UpdateStyleData();
        }

        public void UpdateStyleData()
        {
            GamepadVisualPair gamepad = PhysicalGamepadVisualizer.MainGamepadPair;

            if(gamepad == null)
            {
                return;
            }

            ApplyStyleData(gamepad, PhysicalGamepadVisualizer.CurrentGamepadStyle);
        }

        public void ApplyStyleData(GamepadVisualPair pair, GamepadStyle style)
        {
            GamepadStyleData styleData;

            switch(style)
            {
                case GamepadStyle.Xbox:
                    styleData = AllGamepadStyles.Xbox;
                    break;

                case GamepadStyle.PlayStation:
                    styleData = AllGamepadStyles.PlayStation;
                    break;

                case GamepadStyle.Generic:
                    styleData = AllGamepadStyles.Generic;
                    break;

                case GamepadStyle.Switch:
                    styleData = AllGamepadStyles.Switch;
                    break;

                // Styles not listed, such as None, log a message and leave the visuals as they
                // are.
                default:
                    InputVisualizerDebug.Log($"Failed to update gamepad style data: Gamepad Style '{style}' is not implemented");
                    return;
            }

            if(styleData == null)
            {
                InputVisualizerDebug.Log("Failed to update gamepad style data: Style Data is null");
                return;
            }

            AssignStyleData(pair, styleData);
        }

        public static void AssignStyleData(GamepadVisualPair pair, GamepadStyleData styleData)
        {
            var LeftSide = pair.Left;
            var RightSide = pair.Right;

            // Only the face buttons get the user's FaceButtonColorMode. Every other control uses
            // the default Off, so its colors always come from the custom colors. Only its text,
            // symbol and symbol-tint flag come from the style data.
            RightSide.FourButtonVisual.SetFourButtonStyleData(styleData.FaceButtons, CustomColors.FaceButtonColorMode);
            LeftSide.FourButtonVisual.SetFourButtonStyleData(styleData.DPad);

            LeftSide.MenuButton.SetStyleData(styleData.MenuSelect);
            RightSide.MenuButton.SetStyleData(styleData.MenuStart);

            LeftSide.ShoulderButton.SetStyleData(styleData.ShoulderLeft);
            RightSide.ShoulderButton.SetStyleData(styleData.ShoulderRight);

            LeftSide.TriggerVisual.SetStyleData(styleData.TriggerLeft);
            RightSide.TriggerVisual.SetStyleData(styleData.TriggerRight);

            // Stick entries style the stick's click button. JoystickVisual also repaints its
            // analog image with the custom joystick color.
            LeftSide.JoystickVisual.SetStyleData(styleData.StickLeftClick);
            RightSide.JoystickVisual.SetStyleData(styleData.StickRightClick);

            LeftSide.SystemButton.SetStyleData(styleData.SystemLeft);
            RightSide.SystemButton.SetStyleData(styleData.SystemRight);
        }

        public void UpdateCustomColors()
        {
            UpdateStyleData();
        }
    }
}
