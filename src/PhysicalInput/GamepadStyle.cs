namespace ZendaNor.PhysicalInput
{
    /// <summary>
    /// Brand of a connected gamepad; None is the default, before any gamepad is known.
    /// </summary>
    public enum GamepadStyle { None, Generic, Xbox, PlayStation, Switch };
}
