/*
 * Event handler signature taking a sender and ILINMasterNodeEventArgs.
 */
namespace Vector.CANalyzer.LIN
{
    public delegate void LINMasterNodeEventHandler(object sender, ILINMasterNodeEventArgs e);
}
