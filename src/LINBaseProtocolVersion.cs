namespace Vector.CANalyzer.LIN
{
    /// <summary>
    /// The base protocol version of a LIN network, as ILINNetworkInfo.GetProtocolVersion reports
    /// it. No member of it is used in this library.
    /// </summary>
    public enum LINBaseProtocolVersion
    {
    }
}
