using System;
using System.Text;
using System.Runtime.Serialization;
using Vector.CANalyzer.Serialization;

namespace Vector.CANalyzer.LIN
{
	/// <summary>
	/// This class numbers from 1.1.x, so its version thresholds differ from the 1.0.x checks in the
	/// sibling events; bump this when adding a stored member.
	/// </summary>
	[Versionable(1, 1, 3)]
	[Serializable]
	public class VNETLINReceiveHeaderError : VNETVersionableEvent, ILINReceiveHeaderError, ILINScopeParsableError
	{
		#region Member Variables

		private double mBitCount;
		private long mStartOfFrame;
		private long mEventDuration;
		private ApplicationChannel mAppChannel;
		private ulong mTime;
		private long mSyncBreakDuration;
		private long mSyncDelDuration;
		private bool mIsValidSyncBreak;
		private byte mOffendingByte;
		private double mBaudrate;
		private double mHeaderBaudrate;
		private byte mStateReason;
		private string mName = string.Empty;
		private string mEventTypeName = string.Empty;

		#endregion

		#region Auto Generated Properties

		/// <summary>
		/// Indicates if the sync break is valid (true) or not (false).
		/// </summary>
		public bool IsValidSyncBreak
		{
			get
			{
				return mIsValidSyncBreak;
			}
			set
			{
				mIsValidSyncBreak = value;
			}
		}

		/// <summary>
		/// The byte an error occurred with, if the IsValidSyncBreak flag (inherited from ReceiveHeaderError) is false.
		/// In this case the reported error refers to one of the IDENTIFIER, SYNCH, or CHECKSUM bytes, but the exact
		/// location cannot be determined.
		/// </summary>
		public byte OffendingByte
		{
			get
			{
				return mOffendingByte;
			}
			set
			{
				mOffendingByte = value;
			}
		}

		/// <summary>
		/// This function returns a code indicating why a CAPL entry function was called, Used only in LIN
		/// 2.0 Event API for CAPL receive header error.
		/// For more details please see the CANalyzer.CAPL Developer Manual, chapter "LIN 2.0 Event API"
		/// chapter "on LinReceiveHeaderError - Event Procedure".
		/// </summary>
		public byte StateReason
		{
			get
			{
				return mStateReason;
			}
			set
			{
				mStateReason = value;
			}
		}

		/// <summary>
		/// The duration of the synch break.
		/// For a receive header error the sync break duration returned may not correctly reflect
		/// the sync duration in the stream. In that case the return value for the sync break duration
		/// is not valid.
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
		/// For a receive header error the sync delimiter duration returned may not correctly reflect
		/// the sync delimiter duration in the stream. In that case the return value for the sync
		/// delimiter duration is not valid.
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
		public VNETLINReceiveHeaderError()
			: base()
		{
		}

		/// <summary>
		/// Restore a event from serialized information
		/// </summary>
		protected VNETLINReceiveHeaderError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Reset before loading, so a document older than 1.1.2 ends with an empty event type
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
			if (this.mStoredVersion >= new System.Version(1, 1, 1))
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
			mSyncBreakDuration = System.Convert.ToInt64(info.GetValue("mSyncBreakDuration", typeof(long)));
			mSyncDelDuration = System.Convert.ToInt64(info.GetValue("mSyncDelDuration", typeof(long)));
			mIsValidSyncBreak = System.Convert.ToBoolean(info.GetValue("mIsValidSyncBreak", typeof(bool)));
			mOffendingByte = System.Convert.ToByte(info.GetValue("mOffendingByte", typeof(byte)));
			mName = (string)(info.GetValue("mName", typeof(string)));
			mBaudrate = System.Convert.ToDouble(info.GetValue("mBaudrate", typeof(double)));

			// mStateReason is present from 1.1.0; documents saved as 1.1.0 carried the older
			// SerializationVersion, so that exact value is matched, while newer documents are
			// caught by the System.Version comparison. Any other old version leaves StateReason at
			// 0.
			if (this.mOldVersion == new Vector.CANalyzer.Serialization.SerializationVersion(1, 1, 0)
				|| this.mStoredVersion >= new System.Version(1, 1, 1))
			{
				mStateReason = System.Convert.ToByte(info.GetValue("mStateReason", typeof(byte)));
			}
			// mEventTypeName exists only from 1.1.2; reading it from an older document would throw
			// because the key is absent.
			if (this.mStoredVersion >= new System.Version(1, 1, 2))
			{
				mEventTypeName = info.GetString("mEventTypeName");
			}

			// mHeaderBaudrate is stored from 1.1.3 on; an older document leaves it at 0.
			if (this.mStoredVersion >= new System.Version(1, 1, 3))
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
			info.AddValue("mIsValidSyncBreak", mIsValidSyncBreak);
			info.AddValue("mOffendingByte", mOffendingByte);
			info.AddValue("mName", mName);
			info.AddValue("mBaudrate", mBaudrate);
			// Always written now, so reloading a current document takes the 1.1.1 branch of the
			// state reason check.
			info.AddValue("mStateReason", mStateReason);

			// Saved as index and bus type, matching the 1.1.1 branch of the loading constructor.
			info.AddValue("ChannelIndex", mAppChannel.ChannelNumber);
			info.AddValue("BusType", (int)(mAppChannel.BusType));

			info.AddValue("mEventTypeName", mEventTypeName);
			info.AddValue("mHeaderBaudrate", mHeaderBaudrate);
		}
		#endregion

		#region Scope Parsing

		/// <summary>
		/// Let the visitor parse this receive header error
		/// </summary>
		/// <param name="visitor">Scope parser visitor</param>
		public void ParseErrorForScope(ILINScopeParserVisitor visitor)
		{
			// Double dispatch: the visitor picks its receive header error handling from the
			// overload called here.
			visitor.ParseReceiveHeaderError(this);
		}
		#endregion
	}
}
