/*
 * A LIN bus event that also exposes two long duration values.
 */
namespace Vector.CANalyzer.LIN
{
    public interface ILINSynchFieldEvent : ILINBusEvent, IBusEvent, IEvent
     {
         long SyncBreakDuration { get; }
         long SyncDelDuration { get; }
     }
}
