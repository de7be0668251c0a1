/*
 * Serializable style descriptions: ButtonStyleData for one button, FourButtonStyleData for a
 * four-way cluster, and a GamepadStyleData asset with one entry per control that
 * GamepadStyleHandler assigns to both halves.
 */
using UnityEngine;

namespace ZendaNor.InputVisualizer.Visuals
{
    [System.Serializable]
    public class ButtonStyleData
    {
        [Space]
        public string Text;

        [Space]
        public Sprite Symbol;
        public bool ApplyTextColorToSymbol;

        /// <summary>
        /// By default the button uses the shared custom colors. Color only matters when this is
        /// false and the button is styled with a color mode other than Off, which AssignStyleData
        /// passes only for face buttons.
        /// </summary>
        public bool UseCustomColors = true;
        public Color Color = Color.white;
    }

    [System.Serializable]
    public class FourButtonStyleData
    {
        public ButtonStyleData South;
        public ButtonStyleData East;
        public ButtonStyleData West;
        public ButtonStyleData North;
    }

    [CreateAssetMenu(fileName = "GamepadStyleData", menuName = "Scriptable Objects/GamepadStyleData")]
    public class GamepadStyleData : ScriptableObject
    {
        public FourButtonStyleData FaceButtons;

        [Space]
        public FourButtonStyleData DPad;

        [Space]
        public ButtonStyleData MenuSelect;
        public ButtonStyleData MenuStart;

        [Space]
        public ButtonStyleData ShoulderLeft;
        public ButtonStyleData ShoulderRight;

        [Space]
        public ButtonStyleData TriggerLeft;
        public ButtonStyleData TriggerRight;

        [Space]
        public ButtonStyleData StickLeftClick;
        public ButtonStyleData StickRightClick;

        [Space]
        public ButtonStyleData SystemLeft;
        public ButtonStyleData SystemRight;
    }
}
