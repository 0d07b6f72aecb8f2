namespace Vector.CANalyzer
{
    using System;

    /// <summary>
    /// An event with a time stamp. The host application records and shows events through it.
    /// </summary>
    public interface IEvent
    {
        ulong Time
        {
            get;
        }
    }

    /// <summary>
    /// An event seen on a bus channel.
    /// </summary>
    public interface IBusEvent
    {
    }

    /// <summary>
    /// The kind of bus a channel belongs to. Events store it as an int.
    /// </summary>
    public enum BusType
    {
        LIN,
    }

    /// <summary>
    /// A channel of the application: its number and the kind of bus it is on. Documents older than
    /// 1.0.1 store it whole, so it stays serializable.
    /// </summary>
    [Serializable]
    public class ApplicationChannel
    {
        private uint mChannelNumber;
        private BusType mBusType;

        public ApplicationChannel(uint channelNumber, BusType busType)
        {
            this.mChannelNumber = channelNumber;
            this.mBusType = busType;
        }

        public uint ChannelNumber
        {
            get
            {
                return this.mChannelNumber;
            }
        }

        public BusType BusType
        {
            get
            {
                return this.mBusType;
            }
        }
    }
}
