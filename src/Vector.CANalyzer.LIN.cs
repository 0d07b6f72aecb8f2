/*
 * Defines three LIN bus error events that carry a frame's timing, identifier, data bytes, baud
 * rates and channel, and the interfaces through which the rest of the program reads LIN events and
 * reaches LIN channel services. Each event is filled through its setters and its AddDataByte and
 * AddTimeStamp methods, then read through the interfaces as get-only views. GetObjectData saves an
 * event under fixed string keys. The protected constructor reads the same keys back, but checks
 * the stored version held by the base class before reading keys that older data lacks, so writer,
 * reader and the Versionable attribute must change together. VersionHelper reads that attribute
 * back from a type at runtime, and the remaining types are argument holders, a startup-state enum
 * and service contracts.
 */
namespace Vector.CANalyzer.LIN
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using Vector.CANalyzer.BasicTypes;
    using Vector.CANalyzer.Miscellaneous;
    using Vector.CANalyzer.Miscellaneous.InteractiveGenerator;
    using Vector.CANalyzer.Serialization;
    using Vector.COMdbLib;
    
    /// <summary>
    /// Transmission error event on a bus channel. The Versionable value 1.0.3 is the format written
    /// now. The restore constructor branches on older stored versions, so raise this value together
    /// with any new branch there.
    /// </summary>
    [Serializable, Versionable(1, 0, 3)]
    public class VNETLINTransmissionError : VNETVersionableEvent, ILINTransmissionError, ILINHeaderAndRespFieldEvent, ILINSynchFieldEvent, ILINBusEvent, IBusEvent, IEvent
    {
        /// <summary>
        /// Length of the event in bits, held as a double so a fractional count can be kept. It is
        /// read for every stored version under key mBitCount.
        /// </summary>
        private double mBitCount;
        private double mBaudrate;
        /// <summary>
        /// Channel number and bus type the event occurred on. It is written as two separate keys,
        /// ChannelIndex and BusType, and rebuilt from them on restore, except for 1.0.0 data.
        /// </summary>
        private ApplicationChannel mAppChannel;
        private ulong mTime;
        private long mSyncBreakDuration;
        private long mSyncDelDuration;
        /// <summary>
        /// Grows only through AddDataByte. Callers see it only through DataBytes, as a read-only
        /// wrapper.
        /// </summary>
        private List<byte> mDataBytes;
        /// <summary>
        /// Grows only through AddTimeStamp, in the order of the calls. It is saved and restored as
        /// a whole list, like the data bytes.
        /// </summary>
        private List<long> mTimeStamps;
        private byte mDLC;
        private long mHeaderDuration;
        private byte mID;
        private string mName = string.Empty;
        /// <summary>
        /// Start time and event duration are signed longs, while Time below is an unsigned long;
        /// each is stored under its own key.
        /// </summary>
        private long mStartOfFrame;
        private long mEventDuration;
        private string mEventTypeName = string.Empty;
        /// <summary>
        /// Stored from 1.0.3 on, so an object restored from older data holds 0 here.
        /// </summary>
        private double mHeaderBaudrate;
        
        /// <summary>
        /// Creates an empty event with both lists allocated, so AddDataByte and AddTimeStamp can be
        /// called at once. Numeric fields stay 0 and both strings stay empty until set through the
        /// properties.
        /// </summary>
        public VNETLINTransmissionError()
        {
            this.mDataBytes = new List<byte>();
            this.mTimeStamps = new List<long>();
        }
        
        /// <summary>
        /// Restores an event from any stored version from 1.0.0 up to 1.0.3. Fields added in later
        /// versions are read only when the stored version carries them. Otherwise they keep their
        /// defaults.
        /// </summary>
        protected VNETLINTransmissionError(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // mEventTypeName keeps this empty value whenever the stored version is below 1.0.2,
            // because its read below is then skipped.
            this.mName = string.Empty;
            this.mEventTypeName = string.Empty;
            // A null info stops the restore with an exception before any key of this class is
            // read.
            if (info == null)
            {
                throw new NullReferenceException("Serialization info is null !");
            }
            // These three keys are read with no version test, so every stored version must carry
            // them; SerializationInfo.GetValue throws when a requested key is absent.
            this.mBitCount = (double) info.GetValue("mBitCount", typeof(double));
            this.mStartOfFrame = (long) info.GetValue("mStartOfFrame", typeof(long));
            this.mEventDuration = (long) info.GetValue("mEventDuration", typeof(long));
            // Example: stored 1.0.2 data takes this branch and rebuilds the channel from its two
            // parts, while 1.0.0 data falls to the else branch and reads one whole
            // ApplicationChannel object under mAppChannel, a key GetObjectData no longer writes.
            if (this.mStoredVersion >= new Version(1, 0, 1))
            {
                uint channelIndex = (uint) info.GetValue("ChannelIndex", typeof(uint));
                // The bus type is stored as its int value and cast back, so the numeric values of
                // the BusType members must stay as they are for stored data to restore to the same
                // bus type.
                BusType busType = (BusType) ((int) info.GetValue("BusType", typeof(int)));
                this.mAppChannel = new ApplicationChannel(channelIndex, busType);
            }
            else
            {
                this.mAppChannel = (ApplicationChannel) info.GetValue("mAppChannel", typeof(ApplicationChannel));
            }
            this.mTime = (ulong) info.GetValue("mTime", typeof(ulong));
            this.mSyncBreakDuration = (long) info.GetValue("mSyncBreakDuration", typeof(long));
            this.mSyncDelDuration = (long) info.GetValue("mSyncDelDuration", typeof(long));
            // Both lists are taken as stored, replacing any allocation; the default constructor is
            // not run on this path.
            this.mDataBytes = (List<byte>) info.GetValue("mDataBytes", typeof(List<byte>));
            this.mTimeStamps = (List<long>) info.GetValue("mTimeStamps", typeof(List<long>));
            this.mDLC = (byte) info.GetValue("mDLC", typeof(byte));
            this.mHeaderDuration = (long) info.GetValue("mHeaderDuration", typeof(long));
            this.mID = (byte) info.GetValue("mID", typeof(byte));
            this.mName = (string) info.GetValue("mName", typeof(string));
            this.mBaudrate = (double) info.GetValue("mBaudrate", typeof(double));
            // Stored 1.0.1 data skips this read, while 1.0.2 and 1.0.3 data read the type name.
            if (this.mStoredVersion >= new Version(1, 0, 2))
            {
                this.mEventTypeName = info.GetString("mEventTypeName");
            }
            // The header baud rate exists only from 1.0.3 on. Otherwise it stays 0.
            if (this.mStoredVersion >= new Version(1, 0, 3))
            {
                this.mHeaderBaudrate = (double) info.GetValue("mHeaderBaudrate", typeof(double));
            }
        }
        
        /// <summary>
        /// Writes every field in the current layout, including the keys that the restore
        /// constructor reads only for newer versions, so a round trip through this method and that
        /// constructor restores all fields. Each key string must match the one in the constructor
        /// exactly.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new NullReferenceException("Serialization info is null !");
            }
            // The base class adds its own entries first, alongside the keys of this class in the
            // same SerializationInfo.
            base.GetObjectData(info, context);
            info.AddValue("mBitCount", this.mBitCount);
            info.AddValue("mStartOfFrame", this.mStartOfFrame);
            info.AddValue("mEventDuration", this.mEventDuration);
            info.AddValue("mTime", this.mTime);
            info.AddValue("mSyncBreakDuration", this.mSyncBreakDuration);
            info.AddValue("mSyncDelDuration", this.mSyncDelDuration);
            info.AddValue("mDataBytes", this.mDataBytes);
            info.AddValue("mTimeStamps", this.mTimeStamps);
            info.AddValue("mDLC", this.mDLC);
            info.AddValue("mHeaderDuration", this.mHeaderDuration);
            info.AddValue("mID", this.mID);
            info.AddValue("mName", this.mName);
            info.AddValue("mBaudrate", this.mBaudrate);
            // The channel is split into its number and its bus type as an int, the form the
            // restore constructor reads for versions 1.0.1 and later.
            info.AddValue("ChannelIndex", this.mAppChannel.ChannelNumber);
            info.AddValue("BusType", (int) this.mAppChannel.BusType);
            info.AddValue("mEventTypeName", this.mEventTypeName);
            info.AddValue("mHeaderBaudrate", this.mHeaderBaudrate);
        }
        
        /// <summary>
        /// Each call returns a new read-only wrapper around the live list, not a copy, so bytes
        /// added later through AddDataByte also show up in a wrapper obtained earlier.
        /// </summary>
        public ReadOnlyCollection<byte> DataBytes
        {
            get
            {
                return this.mDataBytes.AsReadOnly();
            }
        }
        
        /// <summary>
        /// Appends at the end, so DataBytes lists the bytes in the order of the calls. The count is
        /// independent of DLC, which is set separately.
        /// </summary>
        public void AddDataByte(byte data)
        {
            this.mDataBytes.Add(data);
        }
        
        public ReadOnlyCollection<long> TimeStamps
        {
            get
            {
                return this.mTimeStamps.AsReadOnly();
            }
        }
        
        /// <summary>
        /// Appends at the end; TimeStamps is a live read-only view of this list, like DataBytes.
        /// </summary>
        public void AddTimeStamp(long timeStamp)
        {
            this.mTimeStamps.Add(timeStamp);
        }
        
        public byte DLC
        {
            get
            {
                return this.mDLC;
            }
            set
            {
                this.mDLC = value;
            }
        }
        
        public long HeaderDuration
        {
            get
            {
                return this.mHeaderDuration;
            }
            set
            {
                this.mHeaderDuration = value;
            }
        }
        
        public byte ID
        {
            get
            {
                return this.mID;
            }
            set
            {
                this.mID = value;
            }
        }
        
        public long SyncBreakDuration
        {
            get
            {
                return this.mSyncBreakDuration;
            }
            set
            {
                this.mSyncBreakDuration = value;
            }
        }
        
        public long SyncDelDuration
        {
            get
            {
                return this.mSyncDelDuration;
            }
            set
            {
                this.mSyncDelDuration = value;
            }
        }
        
        /// <summary>
        /// Serialized from 1.0.2 on; data stored as 1.0.0 or 1.0.1 restores it as an empty string.
        /// </summary>
        public string EventTypeName
        {
            get
            {
                return mEventTypeName;
            }
            set
            {
                mEventTypeName = value;
            }
        }
        
        #region ILINBusEvent Members

        public double BitCount
        {
            get
            {
                return this.mBitCount;
            }
            set
            {
                this.mBitCount = value;
            }
        }

        public long StartOfFrame
        {
            get
            {
                return this.mStartOfFrame;
            }
            set
            {
                this.mStartOfFrame = value;
            }
        }

        public long EventDuration
        {
            get
            {
                return this.mEventDuration;
            }
            set
            {
                this.mEventDuration = value;
            }
        }

        #endregion

        public string Name
        {
            get
            {
                return this.mName;
            }
            set
            {
                this.mName = value;
            }
        }

        /// <summary>
        /// GetObjectData reads ChannelNumber and BusType from whatever value is set here.
        /// </summary>
        public ApplicationChannel AppChannel
        {
            get
            {
                return this.mAppChannel;
            }
            set
            {
                this.mAppChannel = value;
            }
        }

        public double Baudrate
        {
            get
            {
                return this.mBaudrate;
            }
            set
            {
                this.mBaudrate = value;
            }
        }

        /// <summary>
        /// Included in serialization from 1.0.3 on. Data saved before that restores it as 0.
        /// </summary>
        public double HeaderBaudrate
        {
            get
            {
                return this.mHeaderBaudrate;
            }
            set
            {
                this.mHeaderBaudrate = value;
            }
        }

        #region IEvent Members

        /// <summary>
        /// Unsigned 64-bit event time stored under key mTime, separate from the signed
        /// StartOfFrame.
        /// </summary>
        public ulong Time
        {
            get
            {
                return this.mTime;
            }
            set
            {
                this.mTime = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Checksum error event with the same fields, keys and version thresholds as the transmission
    /// error above, plus the checksum byte. Its stored format is at 1.0.3, so a new format means
    /// raising the attribute and adding a matching branch in the restore constructor.
    /// </summary>
    [Serializable, Versionable(1, 0, 3)]
    public class VNETLINChecksumError : VNETVersionableEvent, ILINChecksumError, ILINHeaderAndRespFieldEvent, ILINSynchFieldEvent, ILINBusEvent, IBusEvent, IEvent
    {
        private double mBitCount;
        /// <summary>
        /// Read and written under key mChecksum with no version test, so every stored version of
        /// this class must carry it.
        /// </summary>
        private byte mChecksum;
        private double mBaudrate;
        private ApplicationChannel mAppChannel;
        private ulong mTime;
        private long mSyncBreakDuration;
        private long mSyncDelDuration;
        private List<byte> mDataBytes;
        private List<long> mTimeStamps;
        private byte mDLC;
        private long mHeaderDuration;
        private byte mID;
        private string mName = string.Empty;
        private long mStartOfFrame;
        private long mEventDuration;
        private string mEventTypeName = string.Empty;
        /// <summary>
        /// Stored from 1.0.3 on, so an object restored from older data holds 0 here.
        /// </summary>
        private double mHeaderBaudrate;
        
        /// <summary>
        /// Allocates both lists so bytes and time stamps can be added at once; every other field
        /// keeps its default until set.
        /// </summary>
        public VNETLINChecksumError()
        {
            this.mDataBytes = new List<byte>();
            this.mTimeStamps = new List<long>();
        }
        
        /// <summary>
        /// Restores an event from any stored version up to 1.0.3. The channel layout changed at
        /// 1.0.1, the type name was added at 1.0.2 and the header baud rate at 1.0.3.
        /// </summary>
        protected VNETLINChecksumError(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Both strings start empty here; mEventTypeName stays empty for data older than 1.0.2.
            this.mName = string.Empty;
            this.mEventTypeName = string.Empty;
            if (info == null)
            {
                throw new NullReferenceException("Serialization info is null !");
            }
            this.mBitCount = (double) info.GetValue("mBitCount", typeof(double));
            this.mStartOfFrame = (long) info.GetValue("mStartOfFrame", typeof(long));
            this.mEventDuration = (long) info.GetValue("mEventDuration", typeof(long));
            // Stored 1.0.0 data holds the channel as one serialized object, while 1.0.1 and later
            // hold its number and bus type as separate keys.
            if (this.mStoredVersion >= new Version(1, 0, 1))
            {
                uint channelIndex = (uint) info.GetValue("ChannelIndex", typeof(uint));
                BusType busType = (BusType) ((int) info.GetValue("BusType", typeof(int)));
                this.mAppChannel = new ApplicationChannel(channelIndex, busType);
            }
            else
            {
                this.mAppChannel = (ApplicationChannel) info.GetValue("mAppChannel", typeof(ApplicationChannel));
            }
            this.mTime = (ulong) info.GetValue("mTime", typeof(ulong));
            this.mSyncBreakDuration = (long) info.GetValue("mSyncBreakDuration", typeof(long));
            this.mSyncDelDuration = (long) info.GetValue("mSyncDelDuration", typeof(long));
            // The stored lists replace any allocation; the default constructor is not run when
            // restoring.
            this.mDataBytes = (List<byte>) info.GetValue("mDataBytes", typeof(List<byte>));
            this.mTimeStamps = (List<long>) info.GetValue("mTimeStamps", typeof(List<long>));
            this.mDLC = (byte) info.GetValue("mDLC", typeof(byte));
            this.mHeaderDuration = (long) info.GetValue("mHeaderDuration", typeof(long));
            this.mID = (byte) info.GetValue("mID", typeof(byte));
            this.mName = (string) info.GetValue("mName", typeof(string));
            // Read unconditionally, unlike the type name and header baud rate below, which depend
            // on the stored version.
            this.mChecksum = (byte) info.GetValue("mChecksum", typeof(byte));
            this.mBaudrate = (double) info.GetValue("mBaudrate", typeof(double));
            if (this.mStoredVersion >= new Version(1, 0, 2))
            {
                this.mEventTypeName = info.GetString("mEventTypeName");
            }
            // The header baud rate exists only from 1.0.3 on. Otherwise it stays 0.
            if (this.mStoredVersion >= new Version(1, 0, 3))
            {
                this.mHeaderBaudrate = (double) info.GetValue("mHeaderBaudrate", typeof(double));
            }
        }
        
        /// <summary>
        /// Adds the checksum to the same key set the transmission error writes. SerializationInfo
        /// finds values by name, so the order of these calls does not matter, only the key strings.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new NullReferenceException("Serialization info is null !");
            }
            base.GetObjectData(info, context);
            info.AddValue("mBitCount", this.mBitCount);
            info.AddValue("mStartOfFrame", this.mStartOfFrame);
            info.AddValue("mEventDuration", this.mEventDuration);
            info.AddValue("mTime", this.mTime);
            info.AddValue("mSyncBreakDuration", this.mSyncBreakDuration);
            info.AddValue("mSyncDelDuration", this.mSyncDelDuration);
            info.AddValue("mDataBytes", this.mDataBytes);
            info.AddValue("mTimeStamps", this.mTimeStamps);
            info.AddValue("mDLC", this.mDLC);
            info.AddValue("mHeaderDuration", this.mHeaderDuration);
            info.AddValue("mID", this.mID);
            info.AddValue("mName", this.mName);
            info.AddValue("mChecksum", this.mChecksum);
            info.AddValue("mBaudrate", this.mBaudrate);
            // Channel written as its two parts, matching the 1.0.1 and later branch of the restore
            // constructor.
            info.AddValue("ChannelIndex", this.mAppChannel.ChannelNumber);
            info.AddValue("BusType", (int) this.mAppChannel.BusType);
            info.AddValue("mEventTypeName", this.mEventTypeName);
            info.AddValue("mHeaderBaudrate", this.mHeaderBaudrate);
        }
        
        /// <summary>
        /// Holds only the value set here or restored; nothing in this class derives it from the ID
        /// or data bytes.
        /// </summary>
        public byte Checksum
        {
            get
            {
                return this.mChecksum;
            }
            set
            {
                this.mChecksum = value;
            }
        }
        
        /// <summary>
        /// Live read-only wrapper over the data list, created anew on each call.
        /// </summary>
        public ReadOnlyCollection<byte> DataBytes
        {
            get
            {
                return this.mDataBytes.AsReadOnly();
            }
        }
        
        /// <summary>
        /// Appends one byte; the list length is not tied to DLC.
        /// </summary>
        public void AddDataByte(byte data)
        {
            this.mDataBytes.Add(data);
        }
        
        public ReadOnlyCollection<long> TimeStamps
        {
            get
            {
                return this.mTimeStamps.AsReadOnly();
            }
        }
        
        public void AddTimeStamp(long timeStamp)
        {
            this.mTimeStamps.Add(timeStamp);
        }
        
        public byte DLC
        {
            get
            {
                return this.mDLC;
            }
            set
            {
                this.mDLC = value;
            }
        }
        
        public long HeaderDuration
        {
            get
            {
                return this.mHeaderDuration;
            }
            set
            {
                this.mHeaderDuration = value;
            }
        }
        
        public byte ID
        {
            get
            {
                return this.mID;
            }
            set
            {
                this.mID = value;
            }
        }
        
        public long SyncBreakDuration
        {
            get
            {
                return this.mSyncBreakDuration;
            }
            set
            {
                this.mSyncBreakDuration = value;
            }
        }
        
        public long SyncDelDuration
        {
            get
            {
                return this.mSyncDelDuration;
            }
            set
            {
                this.mSyncDelDuration = value;
            }
        }
        
        /// <summary>
        /// Serialized from 1.0.2 on; older data restores it as an empty string.
        /// </summary>
        public string EventTypeName
        {
            get
            {
                return mEventTypeName;
            }
            set
            {
                mEventTypeName = value;
            }
        }
        
        #region ILINBusEvent Members

        public double BitCount
        {
            get
            {
                return this.mBitCount;
            }
            set
            {
                this.mBitCount = value;
            }
        }

        public long StartOfFrame
        {
            get
            {
                return this.mStartOfFrame;
            }
            set
            {
                this.mStartOfFrame = value;
            }
        }

        public long EventDuration
        {
            get
            {
                return this.mEventDuration;
            }
            set
            {
                this.mEventDuration = value;
            }
        }

        #endregion

        public string Name
        {
            get
            {
                return this.mName;
            }
            set
            {
                this.mName = value;
            }
        }

        /// <summary>
        /// GetObjectData reads ChannelNumber and BusType from the value set here.
        /// </summary>
        public ApplicationChannel AppChannel
        {
            get
            {
                return this.mAppChannel;
            }
            set
            {
                this.mAppChannel = value;
            }
        }

        public double Baudrate
        {
            get
            {
                return this.mBaudrate;
            }
            set
            {
                this.mBaudrate = value;
            }
        }

        /// <summary>
        /// Serialized from 1.0.3 on. Data saved before that restores it as 0.
        /// </summary>
        public double HeaderBaudrate
        {
            get
            {
                return this.mHeaderBaudrate;
            }
            set
            {
                this.mHeaderBaudrate = value;
            }
        }

        #region IEvent Members

        public ulong Time
        {
            get
            {
                return this.mTime;
            }
            set
            {
                this.mTime = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Response receive error event on its own 1.1.x version line: the channel split happens at
    /// 1.1.1, the type name at 1.1.2 and the header baud rate at 1.1.3, so its thresholds differ
    /// from those of the two classes above. It adds a valid byte count, the offending byte and a
    /// state reason, and can be handed to a scope parser visitor.
    /// </summary>
    [Serializable, Versionable(1, 1, 3)]
    public class VNETLINReceiveResponseError : VNETVersionableEvent, ILINReceiveResponseError, ILINHeaderAndRespFieldEvent, ILINSynchFieldEvent, ILINBusEvent, IBusEvent, IEvent, ILINScopeParsableError
    {
        private double mBitCount;
        /// <summary>
        /// Stored byte count, read for every stored version; the class does not tie it to the
        /// length of the data list.
        /// </summary>
        private byte mNumValidDataBytes;
        private byte mOffendingByte;
        private double mBaudrate;
        private ApplicationChannel mAppChannel;
        private ulong mTime;
        private long mSyncBreakDuration;
        private long mSyncDelDuration;
        private List<byte> mDataBytes;
        private List<long> mTimeStamps;
        private byte mDLC;
        private long mHeaderDuration;
        private byte mID;
        private string mName = string.Empty;
        private long mStartOfFrame;
        private long mEventDuration;
        private string mEventTypeName = string.Empty;
        private double mHeaderBaudrate;
        /// <summary>
        /// Restored only from data that meets the version test in the restore constructor;
        /// otherwise it stays 0.
        /// </summary>
        private byte mStateReason;
        
        public VNETLINReceiveResponseError()
        {
            this.mDataBytes = new List<byte>();
            this.mTimeStamps = new List<long>();
        }
        
        /// <summary>
        /// Restores from stored versions up to 1.1.3; fields added along the 1.1.x line are read
        /// only when the stored data carries them and keep their defaults otherwise.
        /// </summary>
        protected VNETLINReceiveResponseError(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.mName = string.Empty;
            this.mEventTypeName = string.Empty;
            if (info == null)
            {
                throw new NullReferenceException("Serialization info is null !");
            }
            this.mBitCount = (double) info.GetValue("mBitCount", typeof(double));
            this.mStartOfFrame = (long) info.GetValue("mStartOfFrame", typeof(long));
            this.mEventDuration = (long) info.GetValue("mEventDuration", typeof(long));
            // Example: stored 1.1.2 data takes this branch and rebuilds the channel from
            // ChannelIndex and BusType, while 1.1.0 data reads the whole object under mAppChannel.
            if (this.mStoredVersion >= new Version(1, 1, 1))
            {
                uint channelIndex = (uint) info.GetValue("ChannelIndex", typeof(uint));
                BusType busType = (BusType) ((int) info.GetValue("BusType", typeof(int)));
                this.mAppChannel = new ApplicationChannel(channelIndex, busType);
            }
            else
            {
                this.mAppChannel = (ApplicationChannel) info.GetValue("mAppChannel", typeof(ApplicationChannel));
            }
            this.mTime = (ulong) info.GetValue("mTime", typeof(ulong));
            this.mSyncBreakDuration = (long) info.GetValue("mSyncBreakDuration", typeof(long));
            this.mSyncDelDuration = (long) info.GetValue("mSyncDelDuration", typeof(long));
            this.mDataBytes = (List<byte>) info.GetValue("mDataBytes", typeof(List<byte>));
            this.mTimeStamps = (List<long>) info.GetValue("mTimeStamps", typeof(List<long>));
            this.mDLC = (byte) info.GetValue("mDLC", typeof(byte));
            this.mHeaderDuration = (long) info.GetValue("mHeaderDuration", typeof(long));
            this.mID = (byte) info.GetValue("mID", typeof(byte));
            this.mName = (string) info.GetValue("mName", typeof(string));
            this.mBaudrate = (double) info.GetValue("mBaudrate", typeof(double));
            // These two are read with no version test, so any data this constructor accepts must
            // contain them.
            this.mNumValidDataBytes = (byte) info.GetValue("mNumValidDataBytes", typeof(byte));
            this.mOffendingByte = (byte) info.GetValue("mOffendingByte", typeof(byte));
            // The state reason is read in two cases: data whose mOldVersion equals
            // SerializationVersion 1.1.0, even though that is below the 1.1.1 threshold, and any
            // stored version of 1.1.1 or later. Data older than 1.1.1 that fails the first test
            // skips the read and keeps 0.
            if ((mOldVersion == new SerializationVersion(1, 1, 0)) || (mStoredVersion >= new Version(1, 1, 1)))
            {
                this.mStateReason = (byte) info.GetValue("mStateReason", typeof(byte));
            }
            // Stored 1.1.1 data skips this and keeps the empty type name; 1.1.2 and 1.1.3 read it.
            if (this.mStoredVersion >= new Version(1, 1, 2))
            {
                this.mEventTypeName = info.GetString("mEventTypeName");
            }
            // The header baud rate exists only from 1.1.3 on. Otherwise it stays 0.
            if (this.mStoredVersion >= new Version(1, 1, 3))
            {
                this.mHeaderBaudrate = (double) info.GetValue("mHeaderBaudrate", typeof(double));
            }
        }
        
        /// <summary>
        /// Always writes every key, including mStateReason, mEventTypeName and mHeaderBaudrate,
        /// which the restore constructor reads only for newer versions.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new NullReferenceException("Serialization info is null !");
            }
            base.GetObjectData(info, context);
            info.AddValue("mBitCount", this.mBitCount);
            info.AddValue("mStartOfFrame", this.mStartOfFrame);
            info.AddValue("mEventDuration", this.mEventDuration);
            info.AddValue("mTime", this.mTime);
            info.AddValue("mSyncBreakDuration", this.mSyncBreakDuration);
            info.AddValue("mSyncDelDuration", this.mSyncDelDuration);
            info.AddValue("mDataBytes", this.mDataBytes);
            info.AddValue("mTimeStamps", this.mTimeStamps);
            info.AddValue("mDLC", this.mDLC);
            info.AddValue("mHeaderDuration", this.mHeaderDuration);
            info.AddValue("mID", this.mID);
            info.AddValue("mName", this.mName);
            info.AddValue("mBaudrate", this.mBaudrate);
            info.AddValue("mNumValidDataBytes", this.mNumValidDataBytes);
            info.AddValue("mOffendingByte", this.mOffendingByte);
            // Written unconditionally, so data saved by this method carries the key whenever the
            // restore constructor asks for it.
            info.AddValue("mStateReason", this.mStateReason);
            info.AddValue("ChannelIndex", this.mAppChannel.ChannelNumber);
            info.AddValue("BusType", (int) this.mAppChannel.BusType);
            info.AddValue("mEventTypeName", this.mEventTypeName);
            info.AddValue("mHeaderBaudrate", this.mHeaderBaudrate);
        }
        
        /// <summary>
        /// Settable on its own; nothing here keeps it equal to or below the number of bytes in
        /// DataBytes.
        /// </summary>
        public byte NumValidDataBytes
        {
            get
            {
                return this.mNumValidDataBytes;
            }
            set
            {
                this.mNumValidDataBytes = value;
            }
        }
        
        public byte OffendingByte
        {
            get
            {
                return this.mOffendingByte;
            }
            set
            {
                this.mOffendingByte = value;
            }
        }
        
        /// <summary>
        /// Plain byte that this class stores and restores without interpreting it.
        /// </summary>
        public byte StateReason
        {
            get
            {
                return this.mStateReason;
            }
            set
            {
                this.mStateReason = value;
            }
        }
        
        /// <summary>
        /// New read-only wrapper over the live data list on each call.
        /// </summary>
        public ReadOnlyCollection<byte> DataBytes
        {
            get
            {
                return this.mDataBytes.AsReadOnly();
            }
        }
        
        public void AddDataByte(byte data)
        {
            this.mDataBytes.Add(data);
        }
        
        public ReadOnlyCollection<long> TimeStamps
        {
            get
            {
                return this.mTimeStamps.AsReadOnly();
            }
        }
        
        public void AddTimeStamp(long timeStamp)
        {
            this.mTimeStamps.Add(timeStamp);
        }
        
        public byte DLC
        {
            get
            {
                return this.mDLC;
            }
            set
            {
                this.mDLC = value;
            }
        }
        
        public long HeaderDuration
        {
            get
            {
                return this.mHeaderDuration;
            }
            set
            {
                this.mHeaderDuration = value;
            }
        }
        
        public byte ID
        {
            get
            {
                return this.mID;
            }
            set
            {
                this.mID = value;
            }
        }
        
        public long SyncBreakDuration
        {
            get
            {
                return this.mSyncBreakDuration;
            }
            set
            {
                this.mSyncBreakDuration = value;
            }
        }
        
        public long SyncDelDuration
        {
            get
            {
                return this.mSyncDelDuration;
            }
            set
            {
                this.mSyncDelDuration = value;
            }
        }
        
        /// <summary>
        /// Serialized from 1.1.2 on; older data restores it as an empty string.
        /// </summary>
        public string EventTypeName
        {
            get
            {
                return mEventTypeName;
            }
            set
            {
                mEventTypeName = value;
            }
        }
        
        #region ILINBusEvent Members

        public double BitCount
        {
            get
            {
                return this.mBitCount;
            }
            set
            {
                this.mBitCount = value;
            }
        }

        public long StartOfFrame
        {
            get
            {
                return this.mStartOfFrame;
            }
            set
            {
                this.mStartOfFrame = value;
            }
        }

        public long EventDuration
        {
            get
            {
                return this.mEventDuration;
            }
            set
            {
                this.mEventDuration = value;
            }
        }

        #endregion

        public string Name
        {
            get
            {
                return this.mName;
            }
            set
            {
                this.mName = value;
            }
        }

        public ApplicationChannel AppChannel
        {
            get
            {
                return this.mAppChannel;
            }
            set
            {
                this.mAppChannel = value;
            }
        }

        public double Baudrate
        {
            get
            {
                return this.mBaudrate;
            }
            set
            {
                this.mBaudrate = value;
            }
        }

        /// <summary>
        /// Serialized from 1.1.3 on. Data saved before that restores it as 0.
        /// </summary>
        public double HeaderBaudrate
        {
            get
            {
                return this.mHeaderBaudrate;
            }
            set
            {
                this.mHeaderBaudrate = value;
            }
        }

        #region IEvent Members

        public ulong Time
        {
            get
            {
                return this.mTime;
            }
            set
            {
                this.mTime = value;
            }
        }

        #endregion

        #region ILINScopeParsableError Members

        /// <summary>
        /// Double dispatch: calling ParseReceiveResponseError with this event tells the visitor the
        /// concrete error type without a type test on its side. A null visitor throws
        /// NullReferenceException.
        /// </summary>
        public void ParseErrorForScope(ILINScopeParserVisitor visitor)
        {
            visitor.ParseReceiveResponseError(this);
        }

        #endregion
    }

    /// <summary>
    /// Value type pairing the break and delimiter lengths, returned by
    /// ILINNetworkInfo.GetBreakLength. As a struct it is copied on return, and default(BreakLength)
    /// has both lengths at 0.
    /// </summary>
    public struct BreakLength
    {
        public double SyncBreakLength { get; set; }
        public double SyncDelimiterLength { get; set; }
    }

    /// <summary>
    /// Carries a channel number and its new startup state to handlers of
    /// ILINNMWindow.ChannelStartUpStateChanged. The private setters fix both values at
    /// construction.
    /// </summary>
    public class ChannelStartUpStateEventArgs : EventArgs
    {
        public uint Channel { get; private set; }
        public ChannelStartUpState ChannelStartUpState { get; private set; }

        public ChannelStartUpStateEventArgs(uint channel, ChannelStartUpState startUpState)
        {
            Channel = channel;
            ChannelStartUpState = startUpState;
        }
    }
    
    /// <summary>
    /// common auxiliary class for versioning support
    /// </summary>
    public class VersionHelper
    {
        /// <summary>
        /// Checks the class type for a Versionable attribute and determines the given version
        /// </summary>
        /// <param name="type">The type to examine</param>
        /// <param name="version">the returned version</param>
        /// <returns>if the class provides a versioninfo</returns>
        public static bool CheckForVersionableComponent(Type type, out Version version)
        {
            // The false argument limits the search to attributes declared on the type itself, so a
            // subclass with no Versionable attribute of its own reports no version even if its
            // base class has one.
            object[] attributes = type.GetCustomAttributes(typeof(Versionable), false);

            if (attributes.Length > 0)
            {
                // Only the first entry is used. Example: for VNETLINReceiveResponseError this
                // yields version 1.1.3 and true; for a type without the attribute it yields 0.0.0
                // and false.
                if (attributes[0] is Versionable versionableAttribute)
                {
                    // Built from three parts, so Revision is -1, the same shape as the three-part
                    // versions the restore constructors compare against.
                    version = new Version(versionableAttribute.Major, versionableAttribute.Minor, versionableAttribute.Patch);
                    return true;
                }

                // The out value is set on every return path, as C# requires, so callers get 0.0.0
                // whenever the result is false.
                version = new Version(0, 0, 0);
                return false;
            }

            version = new Version(0, 0, 0);
            return false;
        }
    }
    
    /// <summary>
    /// Awake is 0, so a field or array element of this type that was never set reads as Awake.
    /// </summary>
    public enum ChannelStartUpState
    {
        Awake = 0,
        Asleep = 1,
    }
    
    /// <summary>
    /// ISerializable and IDisposable are part of the contract, so every implementer must provide
    /// GetObjectData and Dispose. FilterEventType can only be read through this interface.
    /// </summary>
    public interface IConfiguredLINEvent : IConfiguredEvent, ISerializable, IDisposable
    {
        uint ChannelNumber
        {
            get;
            set;
        }
        int FilterEventType
        {
            get;
        }
    }

    /// <summary>
    /// Describes conditions on a LIN frame: channel, direction flag, frame ID, error and validity
    /// flags, supplier and function IDs, initial and configured NAD each paired with a Consider
    /// flag, and response content paired with ConsiderResponseContent.
    /// </summary>
    public interface IConfiguredLINFrame : IConfiguredEvent, ISerializable, IDisposable
    {
        uint ChannelNumber { get; set; }
        int DirFlag { get; set; }
        uint LINFrameID { get; set; }
        bool CSError { get; set; }
        bool IllegalResponse { get; set; }
        bool NoResponse { get; set; }
        bool ValidFrame { get; set; }
        bool ConsiderInitalNAD { get; set; }
        byte InitialNAD { get; set; }
        bool ConsiderConfiguredNAD { get; set; }
        byte ConfiguredNAD { get; set; }
        uint SupplierID { get; set; }
        uint FunctionID { get; set; }
        bool ConsiderResponseContent { get; set; }
 
        /// <summary>
        /// The content to compare is built one byte at a time and emptied by ClearContentList;
        /// StartComparePosition is a separate int setting.
        /// </summary>
        void ComparedContentListAdd(byte elem);
        void ClearContentList();
        int StartComparePosition { get; set; }
    }

    /// <summary>
    /// Entry point to the LIN services: each property exposes one event source or service object,
    /// GetLinNetworkInfo gives details for one channel, and CreateLINFilterBlockHook makes a filter
    /// hook for a runtime component.
    /// </summary>
    public interface ILINApplication
    {
        ILINRtEvent LinRtEvent { get; }
        ILINDisturbanceEvent LinDisturbanceEvent { get; }
        ILINChannelStateEvent LinChannelStateEvent { get; }
        ILINRtTransmitter LinRtTransmitter { get; }
        ILINNMWindow LinNMWindow { get; }

        ILINNetworkInfo GetLinNetworkInfo(uint channel);
        event EventHandler LINHardwareCfgChanged;
        /// <summary>
        /// Supplier IDs map to names; SortedList keeps the entries in ascending ID order.
        /// </summary>
        SortedList<ushort, string> GetLINSupplierInfos();
        ILINFilterBlockHook CreateLINFilterBlockHook(IRuntimeComponent client);
    }
    
    /// <summary>
    /// Channel is a ushort in these argument interfaces, while ILINNetworkInfo and ILINNMWindow use
    /// uint.
    /// </summary>
    public interface ILINBaudrateEventArgs
    {
        ushort Channel { get;}
        uint Baudrate { get;}
    }

    public interface ILINBreakLengthEventArgs
    {
        ushort Channel { get;}
        double SyncBreakLength { get;}
        double SyncDelimiterLength { get;}
    }

    /// <summary>
    /// Read-only view that the three event classes above implement, each with public setters in
    /// addition.
    /// </summary>
    public interface ILINBusEvent : IBusEvent, IEvent
    {
        double BitCount { get; }
        long StartOfFrame { get; }
        long EventDuration { get; }
        string EventTypeName { get; }
        double HeaderBaudrate { get; }
    }
    
    public interface ILINChannelMasterModeEventArgs
    {
        bool MasterMode { get; }
        ushort Channel { get; }
    }

    /// <summary>
    /// Groups the change notifications for a channel's master mode, master node, break length, baud
    /// rate, schedule table and scheduler run state.
    /// </summary>
    public interface ILINChannelStateEvent
    {
        event LINChannelMasterModeEventHandler LINChannelMasterModeChangedHandler;
        event LINMasterNodeEventHandler LINMasterNodeChangedHandler;
        event LINBreakLengthEventHandler LINBreakLengthChangedHandler;
        event LINBaudrateEventHandler LINBaudrateChangedHandler;
        event LINScheduleTableEventHandler LINScheduleTableChangedHandler;
        event LINSchedulerRunStateEventHandler LINSchedulerRunStateChangedHandler;
    }

    /// <summary>
    /// Adds only the checksum byte to the header and response view.
    /// </summary>
    public interface ILINChecksumError : ILINHeaderAndRespFieldEvent, ILINSynchFieldEvent, ILINBusEvent, IBusEvent, IEvent
    {
        byte Checksum { get; }
    }

    /// <summary>
    /// Single notification source for changes of the disturbance state.
    /// </summary>
    public interface ILINDisturbanceEvent
    {
        event LINDisturbanceEventHandler LINDisturbanceStateChangedHandler;
    }

    public interface ILINDisturbanceEventArgs
    {
        ushort Channel { get; }
        bool ActiveDisturbance { get; }
    }

    /// <summary>
    /// A hook into the host application's LIN filter block, made for a runtime component by
    /// ILINApplication.CreateLINFilterBlockHook.
    /// </summary>
    public interface ILINFilterBlockHook
    {
    }

    /// <summary>
    /// Same members as ILINChecksumError: header, response data and a checksum byte.
    /// </summary>
    public interface ILINFrame : ILINHeaderAndRespFieldEvent, ILINSynchFieldEvent, ILINBusEvent, IBusEvent, IEvent
    {
        byte Checksum { get; }
    }

    /// <summary>
    /// Data and time stamps are exposed as ReadOnlyCollection, so readers cannot add or change
    /// entries; only the implementing classes add to them.
    /// </summary>
    public interface ILINHeaderAndRespFieldEvent : ILINSynchFieldEvent, ILINBusEvent, IBusEvent, IEvent
    {
        ReadOnlyCollection<byte> DataBytes
        {
            get;
        }
        ReadOnlyCollection<long> TimeStamps
        {
            get;
        }
        byte DLC
        {
            get;
        }
        long HeaderDuration
        {
            get;
        }
        byte ID
        {
            get;
        }
    }

    /// <summary>
    /// Extends the interactive generator with one call that hands over the native configuration
    /// object.
    /// </summary>
    public interface ILINInteractiveScheduler : IInteractiveGenerator
    {
        void SetInteractiveSchedulerNativeConfiguration(ILINInteractiveSchedulerNativeConfiguration data);
    }

    /// <summary>
    /// Each of the two events matches one property: AssignedSimulationNetworkChanged with
    /// AssignedSimulationNetworkName, and IsSelectedCANalyzerSimulationNodeChanged with
    /// IsSelectedCANalyzerSimulationNode.
    /// </summary>
    public interface ILINInteractiveSchedulerNativeConfiguration
    {
        event EventHandler AssignedSimulationNetworkChanged;
        event EventHandler IsSelectedCANalyzerSimulationNodeChanged;
        string AssignedSimulationNetworkName { get; }
        string AssignedDatabasePath { get; }
        bool IsSelectedCANalyzerSimulationNode { get; }
        void SetCaplCommandFilters(bool filterSchedulerCommands, bool filterMasterCommands);
        uint RuntimeNodeClientIndex { get; }
        void SetMasterSimulationChannel(uint channelNumber);
    }

    /// <summary>
    /// Adds no members to the bus event view; the type alone marks the event kind.
    /// </summary>
    public interface ILINLongDominantSignal : ILINBusEvent, IBusEvent, IEvent
    {
    }

    public interface ILINMasterNodeEventArgs
    {
        ushort Channel { get;}
        uint ClientIndex { get;} 
    }

    /// <summary>
    /// Gets and sets the startup state per channel; ChannelStartUpStateChanged passes the channel
    /// and state in ChannelStartUpStateEventArgs.
    /// </summary>
    public interface ILINNMWindow
    {
        event EventHandler<ChannelStartUpStateEventArgs> ChannelStartUpStateChanged;
        ChannelStartUpState GetChannelStartUpState(uint channel);
        void SetChannelStartUpState(uint channel, ChannelStartUpState startUpState);
    }

    /// <summary>
    /// Per-channel network details, obtained through ILINApplication.GetLinNetworkInfo.
    /// </summary>
    public interface ILINNetworkInfo
    {
        uint Channel { get; }
        LINProtocolVersion GetProtocolType();
        LINBaseProtocolVersion GetProtocolVersion();
        /// <summary>
        /// Returns a ushort, while ILINBaudrateEventArgs carries a uint and the event classes store
        /// a double.
        /// </summary>
        ushort GetBaudrate();
        bool IsDisturbanceSupportedByHardware();
        bool IsMasterNodeSimulated();
        bool IsMasterModeActivated();
        /// <summary>
        /// Takes the data as a ReadOnlyCollection, the same type DataBytes returns on the event
        /// classes, so an event's bytes can be passed straight in.
        /// </summary>
        byte GetChecksumValue(byte frameId, ushort dlc, LinChecksumModel csModel, ReadOnlyCollection<byte> dataBytes);
        BreakLength GetBreakLength();
    }

    /// <summary>
    /// Does not extend ILINHeaderAndRespFieldEvent, so a header error exposes no ID, DLC or data
    /// bytes, only the sync field view and these three values.
    /// </summary>
    public interface ILINReceiveHeaderError : ILINSynchFieldEvent, ILINBusEvent, IBusEvent, IEvent
    {
        bool IsValidSyncBreak
        {
            get;
        }
        byte OffendingByte
        {
            get;
        }
        byte StateReason
        {
            get;
        }
    }

    /// <summary>
    /// Implemented by VNETLINReceiveResponseError, which adds setters for all three values.
    /// </summary>
    public interface ILINReceiveResponseError : ILINHeaderAndRespFieldEvent, ILINSynchFieldEvent, ILINBusEvent, IBusEvent, IEvent
    {
        byte NumValidDataBytes
        {
            get;
        }
        byte OffendingByte
        {
            get;
        }
        byte StateReason
        {
            get;
        }
    }

    /// <summary>
    /// Single source of LIN runtime events; the argument interface below carries channel and event
    /// type.
    /// </summary>
    public interface ILINRtEvent
    {
        event LINRtEventHandler LINEventHandler;
    }

    public interface ILINRtEventArgs
    {
        ushort Channel { get; }
        LINRtEventType Type { get; }
    }

    /// <summary>
    /// Marker interface with no members beyond the bus event view.
    /// </summary>
    public interface ILINSpike : ILINBusEvent, IBusEvent, IEvent
    {
    }

    /// <summary>
    /// Adds nothing to the sync field view; the type alone marks a sync error.
    /// </summary>
    public interface ILINSyncError : ILINSynchFieldEvent, ILINBusEvent, IBusEvent, IEvent
    {
    }

    /// <summary>
    /// Adds no members; VNETLINTransmissionError implements it, and the type alone tells it apart
    /// from other header and response events.
    /// </summary>
    public interface ILINTransmissionError : ILINHeaderAndRespFieldEvent, ILINSynchFieldEvent, ILINBusEvent, IBusEvent, IEvent
    {
    }

    /// <summary>
    /// Marker interface with no members beyond the bus event view.
    /// </summary>
    public interface ILINWakeupFrame : ILINBusEvent, IBusEvent, IEvent
    {
    }

}
