namespace Vector.CANalyzer.Miscellaneous
{
    /// <summary>
    /// A component of the host application's measurement run. The host hands it in when it asks
    /// for a LIN filter block hook.
    /// </summary>
    public interface IRuntimeComponent
    {
    }
}
