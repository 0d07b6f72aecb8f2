namespace Vector.CANalyzer.Miscellaneous.InteractiveGenerator
{
    /// <summary>
    /// An interactive generator of the host application. The LIN interactive scheduler is one.
    /// </summary>
    public interface IInteractiveGenerator
    {
    }
}
