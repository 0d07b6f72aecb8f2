/*
 * Event handler signature taking a sender and ILINBreakLengthEventArgs.
 */
namespace Vector.CANalyzer.LIN
{
    public delegate void LINBreakLengthEventHandler(object sender, ILINBreakLengthEventArgs e);
}
