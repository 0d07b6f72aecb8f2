/*
 * Event handler signature taking a sender and ILINBaudrateEventArgs.
 */
namespace Vector.CANalyzer.LIN
{
    public delegate void LINBaudrateEventHandler(object sender, ILINBaudrateEventArgs e);
}
