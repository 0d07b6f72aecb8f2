/*
 * Event handler signature taking a sender and ILINChannelMasterModeEventArgs.
 */
namespace Vector.CANalyzer.LIN
{
    public delegate void LINChannelMasterModeEventHandler(object sender, ILINChannelMasterModeEventArgs e);
}
