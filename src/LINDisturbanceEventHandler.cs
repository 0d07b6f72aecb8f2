/*
 * Event handler signature taking a sender and ILINDisturbanceEventArgs.
 */
namespace Vector.CANalyzer.LIN
{
    public delegate void LINDisturbanceEventHandler(object sender, ILINDisturbanceEventArgs e);
}
