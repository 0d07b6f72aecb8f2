using System;
using System.Text;
using System.Runtime.Serialization;
using Vector.CANalyzer.Serialization;

namespace Vector.CANalyzer.LIN
{
	/// <summary>
	/// Bump this when adding a stored member, and guard its read in the loading constructor with
	/// the version it first appears in.
	/// </summary>
	[Versionable(1, 0, 3)]
	[Serializable]
	public class VNETLINSyncError : VNETVersionableEvent, ILINSyncError, ILINScopeParsableError
	{
		#region Member Variables

		private double mBitCount;
		private long mStartOfFrame;
		private long mEventDuration;
		private ApplicationChannel mAppChannel;
		private ulong mTime;
		private long mSyncBreakDuration;
		private long mSyncDelDuration;
		private double mBaudrate;
		private double mHeaderBaudrate;
		private string mName = string.Empty;
		private string mEventTypeName = string.Empty;

		#endregion

		#region Auto Generated Properties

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

		/// <summary>
		/// The duration of the synch break.
		/// For a sync error, the synch break duration returned may not correctly reflect
		/// the sync break length. In that case the sync break length returned is not valid.
		/// </summary>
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

		/// <summary>
		/// The duration of the synch delimiter.
		/// For a sync error, the synch delimiter duration returned may not correctly reflect
		/// the delimiter length. In that case the delimiter length returned is not valid.
		/// </summary>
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

		/// <summary>
		/// The name of the event (Optional).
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

		#endregion

		#region Constructors

		/// <summary>
		/// Construct a event
		/// </summary>
		public VNETLINSyncError()
			: base()
		{
		}

		/// <summary>
		/// Restore a event from serialized information
		/// </summary>
		protected VNETLINSyncError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Reset before loading, so a document older than 1.0.2 ends with an empty event type
			// name.
			mName = string.Empty;
			mEventTypeName = string.Empty;
			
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
				UInt32 channelIndex;
				channelIndex = System.Convert.ToUInt32(info.GetValue("ChannelIndex", typeof(UInt32)));
				BusType busType;
				busType = (BusType)(System.Convert.ToInt32(info.GetValue("BusType", typeof(int))));

				mAppChannel = new ApplicationChannel(channelIndex, busType);
			}
			else
			{
				// Older layout only; this key is never written any more.
				mAppChannel = (ApplicationChannel)(info.GetValue("mAppChannel", typeof(ApplicationChannel)));
			}

			mTime = System.Convert.ToUInt64(info.GetValue("mTime", typeof(ulong)));
			// Both sync durations are read unguarded, so every stored version of this class must
			// contain them.
			mSyncBreakDuration = System.Convert.ToInt64(info.GetValue("mSyncBreakDuration", typeof(long)));
			mSyncDelDuration = System.Convert.ToInt64(info.GetValue("mSyncDelDuration", typeof(long)));
			mName = (string)(info.GetValue("mName", typeof(string)));
			mBaudrate = System.Convert.ToDouble(info.GetValue("mBaudrate", typeof(double)));

			// mEventTypeName exists only from 1.0.2; reading it from an older document would throw
			// because the key is absent.
			if (this.mStoredVersion >= new System.Version(1, 0, 2))
			{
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
		/// Serialize the event
		/// </summary>
		/// <param name="info">Serialized information</param>
		/// <param name="context">Streaming context</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new System.NullReferenceException("Serialization info is null !");
			}

			// Base first so the version entry is present for the loading constructor's checks.
			base.GetObjectData(info, context);

			info.AddValue("mBitCount", mBitCount);
			info.AddValue("mStartOfFrame", mStartOfFrame);
			info.AddValue("mEventDuration", mEventDuration);
			info.AddValue("mTime", mTime);
			info.AddValue("mSyncBreakDuration", mSyncBreakDuration);
			info.AddValue("mSyncDelDuration", mSyncDelDuration);
			info.AddValue("mName", mName);
			info.AddValue("mBaudrate", mBaudrate);

			// Saved as index and bus type, matching the 1.0.1 branch of the loading constructor.
			info.AddValue("ChannelIndex", mAppChannel.ChannelNumber);
			info.AddValue("BusType", (int)(mAppChannel.BusType));

			info.AddValue("mEventTypeName", mEventTypeName);
			info.AddValue("mHeaderBaudrate", mHeaderBaudrate);
		}
		#endregion

		#region Scope Parsing

		/// <summary>
		/// Let the visitor parse this sync error
		/// </summary>
		/// <param name="visitor">Scope parser visitor</param>
		public void ParseErrorForScope(ILINScopeParserVisitor visitor)
		{
			// Double dispatch: the visitor picks its sync error handling from the overload called
			// here, not from a type test.
			visitor.ParseSyncError(this);
		}
		#endregion
	}
}
