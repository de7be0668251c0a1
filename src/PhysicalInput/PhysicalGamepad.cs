namespace ZendaNor.PhysicalInput
{
    /// <summary>
    /// A gamepad that the input system reports as connected.
    /// </summary>
    public class PhysicalGamepad
    {
        public GamepadStyle Style { get; }

        public PhysicalGamepad(GamepadStyle style)
        {
            Style = style;
        }
    }
}
