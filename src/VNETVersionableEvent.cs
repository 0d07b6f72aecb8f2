using System;
using System.Runtime.Serialization;
using Vector.CANalyzer.Serialization;

namespace Vector.CANalyzer.LIN
{
	/// <summary>
	/// Versionable events provide mechanisms for supporting additional member variables and
	/// changed class functionality while remaining backwards compatible to loading older
	/// documents.
	/// To use the mechanism on a .NET event class derived from VNETVersionableEvent,
	/// you need only to increment the version information from the VersionableAttribute
	/// attribute associated with the derived class and then make the appropriate code
	/// changes as described below.
	/// To save added variables to a document : Override GetObjectData, at the end of the
	/// routine add variables to the SerializationInfo object to set their values.
	/// To load added variables from a document with a previous serialization version :
	/// Compare the stored version with the version the member was introduced in before
	/// trying to recover it from the file.
	/// </summary>
	[Versionable(1, 0, 0)]
	public abstract class VNETVersionableEvent : ISerializable
	{
		#region Constructors

		/// <summary>
		/// Construct an event
		/// </summary>
		public VNETVersionableEvent()
		{
		}

		#endregion

		#region Protected and Required Versioning Constructor

		/// <summary>
		/// Constructor called by the .NET serialization framework to
		/// load a serialized event.
		/// </summary>
		/// <param name="info">Serialized information</param>
		/// <param name="context">Streaming context</param>
		protected VNETVersionableEvent(SerializationInfo info, StreamingContext context)
		{
			// The version this class declares now, read from its Versionable attribute on the
			// runtime type, so a derived class gets its own number.
			VersionHelper.CheckForVersionableComponent(this.GetType(), out mCurrentVersion);
			try
			{
				// Newer documents store the version as a System.Version; if that read fails the
				// document came from the older scheme.
				mStoredVersion = (Version)(info.GetValue("SerializationVersion", typeof(Version)));
			}
			catch (Exception)
			{
				try
				{
					// Older documents store a SerializationVersion instead; only mOldVersion is
					// set then, and mStoredVersion stays at 0.0.0, so every derived
					// "mStoredVersion >=" check treats the document as the oldest layout.
					mOldVersion = (SerializationVersion)(info.GetValue("SerializationVersion", typeof(SerializationVersion)));
				}
				catch
				{
					// no version information available -> fall back to version 1 0 0
					mOldVersion = new SerializationVersion(1, 0, 0);
				}
			}
		}
		#endregion

		#region Implementation of ISerializable

		//! <inherits/>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new System.NullReferenceException("Serialization info is null !");
			}

			VersionHelper.CheckForVersionableComponent(this.GetType(), out mCurrentVersion);
			// Written under the same key the loading constructor reads first, so documents saved
			// now always load through the System.Version path.
			info.AddValue("SerializationVersion", mCurrentVersion);
		}
		#endregion

		#region Protected Variables
		protected Version mCurrentVersion = new Version(0, 0, 0);
		protected Version mStoredVersion = new Version(0, 0, 0);
		/// <summary>
		/// Stays at 0.0.0 unless a document carried the older version type; derived classes compare
		/// it for exact matches only.
		/// </summary>
		protected SerializationVersion mOldVersion = SerializationVersion.MakeVersion(0, 0, 0);
		#endregion
	}
}
