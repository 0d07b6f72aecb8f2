/*
 * Holds one recorded LIN frame as a serializable event. It carries header timing (sync break, sync
 * delimiter, header duration), identifier, DLC, checksum, baud rates, bit count, time, names and
 * the application channel, plus growable lists of data bytes and time stamps. Properties are plain
 * get/set over private fields; the two lists are appended through AddDataByte and AddTimeStamp and
 * read back as read-only views. GetObjectData writes every field under a fixed key after the base
 * class has written its version key. The protected constructor reads the same keys back, skipping
 * those the document's stored version predates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Vector.CANalyzer.Serialization;

namespace Vector.CANalyzer.LIN
{
	/// <summary>
	/// The restoring constructor gates on 1.0.1, 1.0.2 and 1.0.3 against this version, so a new
	/// field needs a higher value here and a matching gate there.
	/// </summary>
	[Versionable(1, 0, 3)]
	[Serializable]
	public class VNETLINFrame : VNETVersionableEvent, ILINFrame
	{
		#region Member Variables

		private double mBitCount;
		private long mStartOfFrame;
		private long mEventDuration;
		private ApplicationChannel mAppChannel;
		private ulong mTime;
		private long mSyncBreakDuration;
		private long mSyncDelDuration;
		private List<byte> mDataBytes;
		private List<long> mTimeStamps;
		private byte mDLC;
		private long mHeaderDuration;
		private byte mID;
		private byte mChecksum;
		private double mBaudrate;
		private double mHeaderBaudrate;
		private string mName = string.Empty;
		private string mEventTypeName = string.Empty;

		#endregion

		#region Auto Generated Properties

		/// <summary>
		/// AsReadOnly wraps the live list, so a view taken earlier still shows bytes appended later
		/// through AddDataByte.
		/// </summary>
		public ReadOnlyCollection<byte> DataBytes { get { return mDataBytes.AsReadOnly(); } }
		public void AddDataByte(byte data) { mDataBytes.Add(data); }

		public ReadOnlyCollection<long> TimeStamps { get { return mTimeStamps.AsReadOnly(); } }
		public void AddTimeStamp(long timeStamp) { mTimeStamps.Add(timeStamp); }

		public byte DLC
		{
			get
			{
				return mDLC;
			}
			set
			{
				mDLC = value;
			}
		}

		public long HeaderDuration
		{
			get
			{
				return mHeaderDuration;
			}
			set
			{
				mHeaderDuration = value;
			}
		}

		public byte ID
		{
			get
			{
				return mID;
			}
			set
			{
				mID = value;
			}
		}

		public long SyncBreakDuration
		{
			get
			{
				return mSyncBreakDuration;
			}
			set
			{
				mSyncBreakDuration = value;
			}
		}

		public long SyncDelDuration
		{
			get
			{
				return mSyncDelDuration;
			}
			set
			{
				mSyncDelDuration = value;
			}
		}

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

		public double BitCount
		{
			get
			{
				return mBitCount;
			}
			set
			{
				mBitCount = value;
			}
		}

		public long StartOfFrame
		{
			get
			{
				return mStartOfFrame;
			}
			set
			{
				mStartOfFrame = value;
			}
		}

		public long EventDuration
		{
			get
			{
				return mEventDuration;
			}
			set
			{
				mEventDuration = value;
			}
		}

		/// <summary>
		/// The name of the frame.
		/// The name of a frame is by default initalized to an empty string.
		/// </summary>
		public string Name
		{
			get
			{
				return mName;
			}
			set
			{
				mName = value;
			}
		}

		public ApplicationChannel AppChannel
		{
			get
			{
				return mAppChannel;
			}
			set
			{
				mAppChannel = value;
			}
		}

		public double Baudrate
		{
			get
			{
				return mBaudrate;
			}
			set
			{
				mBaudrate = value;
			}
		}

		public double HeaderBaudrate
		{
			get
			{
				return mHeaderBaudrate;
			}
			set
			{
				mHeaderBaudrate = value;
			}
		}

		public ulong Time
		{
			get
			{
				return mTime;
			}
			set
			{
				mTime = value;
			}
		}

		public byte Checksum
		{
			get
			{
				return mChecksum;
			}
			set
			{
				mChecksum = value;
			}
		}

		#endregion
		#region Constructors

		/// <summary>
		/// Construct a frame
		/// </summary>
		public VNETLINFrame()
			: base()
		{
			// Both lists must exist before AddDataByte or AddTimeStamp is called; the restoring
			// constructor takes them from the document instead.
			mDataBytes = new List<byte>();
			mTimeStamps = new List<long>();
		}

		/// <summary>
		/// Restore a frame from serialized information
		/// </summary>
		protected VNETLINFrame(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The base constructor has already set mStoredVersion; if the document held no
			// System.Version it stays 0.0.0, every gate below fails and the oldest layout is read.
			mName = string.Empty;
			mEventTypeName = string.Empty;

			// A null info gets past the base constructor, whose reads sit inside catch blocks, and
			// is rejected here.
			if (info == null)
			{
				throw new System.NullReferenceException("Serialization info is null !");
			}

			mBitCount = System.Convert.ToDouble(info.GetValue("mBitCount", typeof(double)));
			mStartOfFrame = System.Convert.ToInt64(info.GetValue("mStartOfFrame", typeof(long)));
			mEventDuration = System.Convert.ToInt64(info.GetValue("mEventDuration", typeof(long)));

			// Store the channel index and bustype.
			if (this.mStoredVersion >= new System.Version(1, 0, 1))
			{
				// From 1.0.1 on the channel is stored as ChannelIndex plus an integer BusType, the
				// pair GetObjectData writes; a 1.0.2 document, for example, rebuilds it here.
				UInt32 channelIndex;
				channelIndex = System.Convert.ToUInt32(info.GetValue("ChannelIndex", typeof(UInt32)));
				BusType busType;
				busType = (BusType)(System.Convert.ToInt32(info.GetValue("BusType", typeof(int))));

				mAppChannel = new ApplicationChannel(channelIndex, busType);
			}
			else
			{
				// Only documents older than 1.0.1 come here, where the channel was stored whole
				// under mAppChannel; current writes never use that key.
				mAppChannel = (ApplicationChannel)(info.GetValue("mAppChannel", typeof(ApplicationChannel)));
			}

			mTime = System.Convert.ToUInt64(info.GetValue("mTime", typeof(ulong)));
			mSyncBreakDuration = System.Convert.ToInt64(info.GetValue("mSyncBreakDuration", typeof(long)));
			mSyncDelDuration = System.Convert.ToInt64(info.GetValue("mSyncDelDuration", typeof(long)));
			// The deserialized lists replace what the default constructor would have created, so a
			// restored frame keeps its stored bytes and time stamps.
			mDataBytes = (List<byte>)(info.GetValue("mDataBytes", typeof(List<byte>)));
			mTimeStamps = (List<long>)(info.GetValue("mTimeStamps", typeof(List<long>)));
			mDLC = System.Convert.ToByte(info.GetValue("mDLC", typeof(byte)));
			mHeaderDuration = System.Convert.ToInt64(info.GetValue("mHeaderDuration", typeof(long)));
			mID = System.Convert.ToByte(info.GetValue("mID", typeof(byte)));
			mName = (string)(info.GetValue("mName", typeof(string)));
			mChecksum = System.Convert.ToByte(info.GetValue("mChecksum", typeof(byte)));
			mBaudrate = System.Convert.ToDouble(info.GetValue("mBaudrate", typeof(double)));

			if (this.mStoredVersion >= new System.Version(1, 0, 2))
			{
				// A document before 1.0.2 has no mEventTypeName key, so the empty string set at
				// the top remains.
				mEventTypeName = info.GetString("mEventTypeName");
			}

			// mHeaderBaudrate is stored from 1.0.3 on; an older document leaves it at 0.
			if (this.mStoredVersion >= new System.Version(1, 0, 3))
			{
				mHeaderBaudrate = System.Convert.ToDouble(info.GetValue("mHeaderBaudrate", typeof(double)));
			}
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Serialize the frame
		/// </summary>
		/// <param name="info">Serialized information</param>
		/// <param name="context">Streaming context</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new System.NullReferenceException("Serialization info is null !");
			}

			// Runs first so the SerializationVersion key is in info; the restoring constructor
			// chooses its gates from it.
			base.GetObjectData(info, context);

			// Each key must match what the restoring constructor reads; renaming one makes
			// documents written under the old name fail to load.
			info.AddValue("mBitCount", mBitCount);
			info.AddValue("mStartOfFrame", mStartOfFrame);
			info.AddValue("mEventDuration", mEventDuration);
			info.AddValue("mTime", mTime);
			info.AddValue("mSyncBreakDuration", mSyncBreakDuration);
			info.AddValue("mSyncDelDuration", mSyncDelDuration);
			info.AddValue("mDataBytes", mDataBytes);
			info.AddValue("mTimeStamps", mTimeStamps);
			info.AddValue("mDLC", mDLC);
			info.AddValue("mHeaderDuration", mHeaderDuration);
			info.AddValue("mID", mID);
			info.AddValue("mName", mName);
			info.AddValue("mChecksum", mChecksum);
			info.AddValue("mBaudrate", mBaudrate);

			// The channel goes out as its number and its bus type cast to int, the layout read
			// back for 1.0.1 and later.
			info.AddValue("ChannelIndex", mAppChannel.ChannelNumber);
			info.AddValue("BusType", (int)(mAppChannel.BusType));

			info.AddValue("mEventTypeName", mEventTypeName);
			info.AddValue("mHeaderBaudrate", mHeaderBaudrate);
		}
		#endregion
	}
}
