/*
 * Event handler signature taking a sender and ILINScheduleTableEventArgs.
 */
namespace Vector.CANalyzer.LIN
{
    public delegate void LINScheduleTableEventHandler(object sender, ILINScheduleTableEventArgs e);
}
