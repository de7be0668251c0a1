/*
 * Groups four directional ButtonVisuals, used for both the D-pad and the face buttons, and styles
 * all four with one color mode so they match.
 */
using UnityEngine;

namespace ZendaNor.InputVisualizer.Visuals
{
    public class FourButtonVisual : MonoBehaviour
    {
        public ButtonVisual ButtonSouth;
        public ButtonVisual ButtonEast;
        public ButtonVisual ButtonWest;
        public ButtonVisual ButtonNorth;

        public void SetFourButtonStyleData(FourButtonStyleData styleData, FaceButtonColorMode colorMode = FaceButtonColorMode.Off)
        {
            ButtonSouth.SetStyleData(styleData.South, colorMode);
            ButtonEast.SetStyleData(styleData.East, colorMode);
            ButtonWest.SetStyleData(styleData.West, colorMode);
            ButtonNorth.SetStyleData(styleData.North, colorMode);
        }
    }
}
