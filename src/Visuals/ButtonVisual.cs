/*
 * Draws one button as a background image, a text label and an optional symbol sprite, with
 * separate colors for the up and down states. SetStyleData copies the label, symbol and colors
 * from a ButtonStyleData and the shared custom colors into this component's fields. SetIsPressed
 * then switches between the stored up and down colors.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZendaNor.InputVisualizer.Visuals
{
    public class ButtonVisual : MonoBehaviour
    {
        [SerializeField] Image ButtonBackground;
        [SerializeField] Text ButtonText;
        [SerializeField] Image ButtonSymbol;

        public bool ApplyTextColorToSymbol;

        [Space]
        public Color BackgroundUpColor = Color.black;
        public Color BackgroundDownColor = Color.white;
        [Space]
        public Color TextUpColor = Color.white;
        public Color TextDownColor = Color.black;

        bool isPressed;

        CustomColorData CustomColors => InputVisualColorHandler.CustomColors;

        public void SetIsPressed(bool value)
        {
            // Colors are repainted only when the pressed state changes; repeated reports of the
            // same state do nothing.
            if(isPressed == value)
            {
                return;
            }

            isPressed = value;
            UpdateButtonColors();
        }

        public void UpdateButtonColors()
        {
            ButtonBackground.color = isPressed ? BackgroundDownColor : BackgroundUpColor;
            ButtonText.color = isPressed ? TextDownColor : TextUpColor;

            UpdateSymbolColor();
        }

        private void UpdateSymbolColor()
        {
            // When the flag is off the symbol stays white in both states, so the sprite shows its
            // own colors.
            Color symbolColor = ApplyTextColorToSymbol
                ? (isPressed ? TextDownColor : TextUpColor)
                : Color.white;

            ButtonSymbol.color = symbolColor;
        }

        public void SetStyleData(ButtonStyleData styleData, FaceButtonColorMode colorMode = FaceButtonColorMode.Off)
        {
            ButtonText.text = styleData.Text;

            if(styleData.UseCustomColors)
            {
                UseCustomColors();
            }
            else
            {
                SetButtonColors(styleData, colorMode);
            }
            
            // This flag is set before UpdateButtonColors so the repaint below already uses the new
            // symbol rule.
            ApplyTextColorToSymbol = styleData.ApplyTextColorToSymbol;

            SetButtonSymbol(styleData.Symbol);

            UpdateButtonColors();
        }

        private void SetButtonColors(ButtonStyleData styleData, FaceButtonColorMode colorMode)
        {
            // With a red style color, OnGlyphs draws red text on the custom up or down background.
            // BehindGlyphs draws a red background while up, and red text on the custom down
            // background while pressed.
            switch (colorMode)
            {
                case FaceButtonColorMode.OnGlyphs:
                    TextUpColor = styleData.Color;
                    TextDownColor = styleData.Color;

                    BackgroundUpColor = CustomColors.ButtonUpColor;
                    BackgroundDownColor = CustomColors.ButtonDownColor;
                    break;

                case FaceButtonColorMode.BehindGlyphs:
                    TextUpColor = CustomColors.ButtonUpTextColor;
                    TextDownColor = styleData.Color;

                    BackgroundUpColor = styleData.Color;
                    BackgroundDownColor = CustomColors.ButtonDownColor;
                    break;

                // Off, and any other mode, falls back to the custom colors and ignores
                // styleData.Color.
                default:
                    UseCustomColors();
                    break;
            }
        }

        private void UseCustomColors()
        {
            TextUpColor = CustomColors.ButtonUpTextColor;
            TextDownColor = CustomColors.ButtonDownTextColor;

            BackgroundUpColor = CustomColors.ButtonUpColor;
            BackgroundDownColor = CustomColors.ButtonDownColor;
        }

        private void SetButtonSymbol(Sprite symbol)
        {
            ButtonSymbol.sprite = symbol;
            // A null sprite hides the symbol object instead of showing an empty image.
            ButtonSymbol.gameObject.SetActive(symbol != null);
        }
    }
}
