namespace Vector.CANalyzer.BasicTypes
{
    /// <summary>
    /// A configured event of the host application, such as a filter setting. The host implements
    /// it; this library only derives its configured LIN events from it.
    /// </summary>
    public interface IConfiguredEvent
    {
    }
}
