/*
 * Declares runtime control of LIN channels, and every member takes a ushort channel first. The
 * members cover wakeup and sleep, master mode and master node, raw bit streams, bit inversion,
 * disturbances and schedule tables. Only signatures exist here, so units, ranges and call order
 * are left to implementers.
 */
namespace Vector.CANalyzer.LIN
{
    using System.Collections.ObjectModel;

    public interface ILINRtTransmitter
    {
        void SendWakeup(ushort channel);
        void SendWakeup(ushort channel, uint ttobrk, uint count, uint widthInMicSec);
        void SendSleep(ushort channel, bool isSilent, bool isRestartcheduler, uint wakeupId);
        bool IsMasterNodeSimulated(ushort channel);
        bool IsMasterModeActivated(ushort channel);
        void SetMasterMode(ushort channel, bool masterMode, bool masterResistor);
        bool CanSetMasterModeDuringMeasurement(ushort channel);
        uint GetMasterNode(ushort channel);
        void SetMasterNode(ushort channel, uint clientIndex);
        /// <summary>
        /// numberOfBits is passed apart from bitStream, so the signature does not tie the bit count
        /// to the collection's size.
        /// </summary>
        void SendBitStream(ushort channel, ReadOnlyCollection<byte> bitStream, uint numberOfBits, int preventTimeout);
        void SendBitStream(ushort channel, ReadOnlyCollection<byte> bitStream, uint numberOfBits, int preventTimeout, bool useInterframeSpace);
        /// <summary>
        /// Response settings are keyed by channel and frameId, and ResetRespBitStream takes the
        /// same key.
        /// </summary>
        void SetRespBitStream(ushort channel, byte frameId, ReadOnlyCollection<byte> bitStream, uint numberOfBits, int preventTimeout);
        void SetRespBitStream(ushort channel, byte frameId, ReadOnlyCollection<byte> bitStream, uint numberOfBits, int preventTimeout, int count);
        void ResetRespBitStream(ushort channel, byte frameId);
        void ChangeDLC(ushort channel, byte frameId,  int dlc);
        /// <summary>
        /// arrSize is passed alongside the four index collections, and nothing here links it to
        /// their actual lengths.
        /// </summary>
        void InvertMultipleHeaderBits(ushort channel, byte frameId, ReadOnlyCollection<uint> byteIndices, ReadOnlyCollection<uint> bitIndices, ReadOnlyCollection<uint> numberOfDisturbedBits, ReadOnlyCollection<uint> levels, uint arrSize, uint numberOfExecutions);
        void InvertMultipleRespBits(ushort channel, byte frameId, ReadOnlyCollection<uint> byteIndices, ReadOnlyCollection<uint> bitIndices, ReadOnlyCollection<uint> numberOfDisturbedBits, ReadOnlyCollection<uint> levels, uint arrSize, uint numberOfExecutions);
        void DeactivateBitInversion(ushort channel);
        void StartDisturbance(ushort channel, uint length, uint level);
        void StopDisturbance(ushort channel);
        /// <summary>
        /// Only the response disturbance takes a frameId, while StartDisturbance and
        /// StopDisturbance take just the channel.
        /// </summary>
        void SetRespDisturbance(ushort channel, byte frameId, uint lengthInBits, uint level, uint offsetInSixteenthBits);
        void ResetRespDisturbance(ushort channel, byte frameId);
        void StartScheduler(ushort channel);
        void StopScheduler(ushort channel);
        /// <summary>
        /// Each schedule overload adds one argument, and onSlotIndex is a signed int while the
        /// table and slot indices are unsigned.
        /// </summary>
        void ChangeScheduleTable(ushort channel, uint tableIndex);
        void ChangeScheduleTable(ushort channel, uint tableIndex, uint slotIndex);
        void ChangeScheduleTable(ushort channel, uint tableIndex, uint slotIndex, int onSlotIndex);
        void SendScheduleTableOnce(ushort channel, uint tableIndex);
        void SendScheduleTableOnce(ushort channel, uint tableIndex, uint slotIndex);
        void SendScheduleTableOnce(ushort channel, uint tableIndex, uint slotIndex, int onSlotIndex);
        void SetResponseCounter(ushort channel, byte frameId, byte count);
    }
}
