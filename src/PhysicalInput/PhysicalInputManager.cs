using System;

namespace ZendaNor.PhysicalInput
{
    /// <summary>
    /// Passes the gamepad that the input system reports on to whoever listens for it.
    /// </summary>
    public static class PhysicalInputManager
    {
        public static event Action<PhysicalGamepad> OnGamepadChanged;

        /// <summary>
        /// Called by the input system whenever the connected gamepad changes.
        /// </summary>
        public static void SetGamepad(PhysicalGamepad gamepad)
        {
            OnGamepadChanged?.Invoke(gamepad);
        }
    }
}
