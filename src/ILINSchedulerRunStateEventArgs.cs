/*
 * Carries a channel number and a Running flag for LINSchedulerRunStateEventHandler.
 */
namespace Vector.CANalyzer.LIN
{
    public interface ILINSchedulerRunStateEventArgs
    {
        ushort Channel { get; }
        bool Running { get; }
    }
}
