/*
 * Instantiates the left and right UI prefabs for a gamepad style under a given parent and places
 * them at fixed anchored positions. It returns their GamepadHalfVisual components as a
 * GamepadVisualPair. PhysicalGamepadVisualizer calls it on each style change and owns the returned
 * objects.
 */
using UnityEngine;
using ZendaNor.PhysicalInput;
using ZendaNor.InputVisualizer.Visuals;

namespace ZendaNor.InputVisualizer
{
    public class GamepadVisualLayoutSpawner : MonoBehaviour
    {
        [Space]
        [SerializeField] GameObject BasicLeftPrefab;
        [SerializeField] GameObject BasicRightPrefab;

        [Space]
        [SerializeField] GameObject XboxLeftPrefab;
        [SerializeField] GameObject XboxRightPrefab;

        [Space]
        [SerializeField] GameObject PSLeftPrefab;
        [SerializeField] GameObject PSRightPrefab;

        [Space]
        [SerializeField] GameObject SwitchLeftPrefab;
        [SerializeField] GameObject SwitchRightPrefab;

        /// <summary>
        /// Mirrored offsets put the left half at x = 14 and the right half at x = -14, both at y =
        /// -42. They are assigned to anchoredPosition, so the z of 0 is dropped.
        /// </summary>
        readonly Vector3 startingPosLeft = new Vector3(14, -42, 0);
        readonly Vector3 startingPosRight = new Vector3(-14, -42, 0);

        public GamepadVisualPair CreateGamepadVisualPair(GamepadStyle style, Transform parent)
        {
            GameObject leftPrefab, rightPrefab;

            switch (style)
            {
                case GamepadStyle.Xbox:
                    (leftPrefab, rightPrefab) = (XboxLeftPrefab, XboxRightPrefab);
                    break;
                case GamepadStyle.PlayStation:
                    (leftPrefab, rightPrefab) = (PSLeftPrefab, PSRightPrefab);
                    break;
                case GamepadStyle.Switch:
                    (leftPrefab, rightPrefab) = (SwitchLeftPrefab, SwitchRightPrefab);
                    break;
                // Any style not listed, including Generic, gets the basic prefabs, so every style
                // has a pair of prefabs to spawn.
                default:
                    (leftPrefab, rightPrefab) = (BasicLeftPrefab, BasicRightPrefab);
                    break;
            }

            GameObject leftObject = Instantiate(leftPrefab, parent);
            GameObject rightObject = Instantiate(rightPrefab, parent);

            // Each prefab root needs a RectTransform here and a GamepadHalfVisual below. Without
            // them these lines throw or the pair holds null.
            leftObject.GetComponent<RectTransform>().anchoredPosition = startingPosLeft;
            rightObject.GetComponent<RectTransform>().anchoredPosition = startingPosRight;

            return new GamepadVisualPair()
            {
                Left = leftObject.GetComponent<GamepadHalfVisual>(),
                Right = rightObject.GetComponent<GamepadHalfVisual>()
            };
        }
    }
}
