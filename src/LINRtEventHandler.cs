/*
 * Event handler signature taking a sender and ILINRtEventArgs.
 */
namespace Vector.CANalyzer.LIN
{
    public delegate void LINRtEventHandler(object sender, ILINRtEventArgs e);
}
