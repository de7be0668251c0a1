/*
 * Owns the gamepad visual shown on screen and publishes it through static members that
 * GamepadInputVisualMap and GamepadStyleHandler read. Awake registers the first instance as the
 * singleton, exposes the scene-assigned halves and subscribes to PhysicalInputManager's gamepad
 * change event. When a change brings a new style, the current halves are destroyed and
 * replacements are spawned through the layout spawner. The new halves are republished and then
 * given that style's labels and colors.
 */
using UnityEngine;
using ZendaNor.PhysicalInput;
using ZendaNor.InputVisualizer.Visuals;

namespace ZendaNor.InputVisualizer
{
    public class PhysicalGamepadVisualizer : MonoBehaviour
    {
        [SerializeField] GamepadHalfVisual LeftHandVisual;
        [SerializeField] GamepadHalfVisual RightHandVisual;
        [SerializeField] GamepadVisualLayoutSpawner LayoutSpawner;
        [SerializeField] Transform InputVisualsParent;
        
        public static PhysicalGamepadVisualizer Instance { get; private set; }
        public static GamepadVisualPair MainGamepadPair { get; private set; }
        public static GamepadHalfVisual MainGamepadLeftHalf;
        public static GamepadHalfVisual MainGamepadRightHalf;
        public static GamepadStyle CurrentGamepadStyle { get; private set; }

        public GamepadStyleHandler gamepadStyleHandler;

        private void Awake()
        {
            // Only the first instance stays. A later one removes just this component, not its
            // GameObject, and never subscribes.
            if (Instance != null)
            {
                Destroy(this);
                return;
            }

            Instance = this;
            // The inspector-assigned halves serve as the main halves until the first style change
            // replaces them.
            UpdateMainGamepadHalves();

            PhysicalInputManager.OnGamepadChanged += OnGamepadChanged;

            InputVisualizerDebug.Log("Input Visualizer Initialized");
        }

        private void OnDestroy()
        {
            // The static fields are cleared but the event is only unsubscribed after the halves
            // are destroyed; MainGamepadLeftHalf and MainGamepadRightHalf keep pointing at
            // destroyed objects. A second instance that removed itself in Awake owns none of them.
            if (Instance != this)
            {
                return;
            }

            DestroyCurrentGamepadHalves();
            MainGamepadPair = null;
            CurrentGamepadStyle = GamepadStyle.None;
            PhysicalInputManager.OnGamepadChanged -= OnGamepadChanged;
        }

        private void OnGamepadChanged(PhysicalGamepad gamepad)
        {
            SetGamepadStyle(gamepad.Style);
        }

        private void UpdateMainGamepadHalves()
        {
            MainGamepadLeftHalf = LeftHandVisual;
            MainGamepadRightHalf = RightHandVisual;
        }

        public void SetGamepadStyle(GamepadStyle style)
        {
            // Repeating the current style does nothing, so the halves are not rebuilt on every
            // change event that reports the same style.
            if(CurrentGamepadStyle == style)
            {
                return;
            }

            DestroyCurrentGamepadHalves();

            GamepadVisualPair newGamepad = LayoutSpawner.CreateGamepadVisualPair(style, InputVisualsParent);

            if (newGamepad == null)
            {
                InputVisualizerDebug.Log($"Requested gamepad style {style} in not implemented!");
                return;
            }

            // The serialized fields are overwritten too, so the next style change or OnDestroy
            // destroys these spawned halves rather than the originals.
            MainGamepadPair = newGamepad;
            LeftHandVisual = newGamepad.Left;
            RightHandVisual = newGamepad.Right;
            UpdateMainGamepadHalves();
            // CurrentGamepadStyle is set before styling, so GamepadStyleHandler.UpdateStyleData
            // later reapplies this same style to this pair.
            CurrentGamepadStyle = style;

            gamepadStyleHandler.ApplyStyleData(newGamepad, style);
        }

        private void DestroyCurrentGamepadHalves()
        {
            if (LeftHandVisual != null)
            {
                Destroy(LeftHandVisual.gameObject);
            }

            if(RightHandVisual != null)
            {
                Destroy(RightHandVisual.gameObject);
            }
        }
    }
}
