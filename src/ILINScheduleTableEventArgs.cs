/*
 * Exposes, read-only, a channel's old and new schedule table and slot indices.
 */
namespace Vector.CANalyzer.LIN
{
    public interface ILINScheduleTableEventArgs
    {
        ushort Channel { get; }
        byte OldTableIndex { get; }
        byte NewTableIndex { get; }
        byte OldSlotIndex { get; }
        byte NewSlotIndex { get; }
        bool FirstTableChangeAfterWakeUp { get; }
    }
}
