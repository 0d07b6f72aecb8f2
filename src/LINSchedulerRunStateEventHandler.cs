/*
 * Event handler signature taking a sender and ILINSchedulerRunStateEventArgs.
 */
namespace Vector.CANalyzer.LIN
{
    public delegate void LINSchedulerRunStateEventHandler(object sender, ILINSchedulerRunStateEventArgs e);
}
