namespace Vector.COMdbLib
{
    /// <summary>
    /// How a LIN checksum is computed: over the data bytes alone (classic) or over the protected
    /// ID and the data bytes (enhanced).
    /// </summary>
    public enum LinChecksumModel
    {
        Classic,
        Enhanced,
    }
}
