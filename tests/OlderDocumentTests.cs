/*
 * Hands hand-built documents in older layouts to the non-public restore constructors through
 * EventDocuments and checks what comes back. The layouts are: a channel stored whole, the older
 * SerializationVersion type, a missing type name, a missing header baud rate, and a bare
 * long-dominant-signal document. Each test fills an event with distinct values, copies its current
 * document while dropping entries or replacing the version, then restores and compares selected
 * properties with the source. The last test checks that a null SerializationInfo throws in both
 * directions.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using Vector.CANalyzer.Serialization;
using Xunit;

namespace Vector.CANalyzer.LIN.Tests
{
	/// <summary>
	/// Older documents handed to the restore constructors, and the null checks of both directions.
	/// </summary>
	public class OlderDocumentTests
	{
		/// <summary>
		/// VNETLINLongDominantSignal is not listed; its oldest layout is covered by
		/// LongDominantSignalBefore101LoadsDefaults.
		/// </summary>
		[Theory]
		[InlineData(typeof(VNETLINFrame))]
		[InlineData(typeof(VNETLINChecksumError))]
		[InlineData(typeof(VNETLINTransmissionError))]
		[InlineData(typeof(VNETLINReceiveResponseError))]
		[InlineData(typeof(VNETLINReceiveHeaderError))]
		[InlineData(typeof(VNETLINSyncError))]
		[InlineData(typeof(VNETLINSpike))]
		[InlineData(typeof(VNETLINWakeupFrame))]
		public void ChannelStoredWholeComesBack(Type type)
		{
			VNETVersionableEvent evt = EventDocuments.Filled(type);
			// Patch 0 gives 1.0.0 or 1.1.0 on the class's own line; the document drops
			// ChannelIndex, BusType and mEventTypeName and stores the channel object under
			// mAppChannel instead.
			SerializationInfo document = EventDocuments.WholeChannelDocument(evt, EventDocuments.OnLine(type, 0));

			ApplicationChannel channel = (ApplicationChannel)EventDocuments.Get(EventDocuments.Restore(type, document), "AppChannel");

			ApplicationChannel saved = (ApplicationChannel)EventDocuments.Get(evt, "AppChannel");
			Assert.Equal(saved.ChannelNumber, channel.ChannelNumber);
			Assert.Equal(saved.BusType, channel.BusType);
		}

		/// <summary>
		/// Documents of the older version type. The state reason came in with 1.1.0; any other old
		/// version, and a document with no version at all, loads without it, as the oldest layout.
		/// </summary>
		[Theory]
		[InlineData(typeof(VNETLINReceiveHeaderError), "1.1.0", true)]
		[InlineData(typeof(VNETLINReceiveHeaderError), "1.0.1", false)]
		[InlineData(typeof(VNETLINReceiveHeaderError), null, false)]
		[InlineData(typeof(VNETLINReceiveResponseError), "1.1.0", true)]
		[InlineData(typeof(VNETLINReceiveResponseError), "1.0.1", false)]
		[InlineData(typeof(VNETLINReceiveResponseError), null, false)]
		public void StateReasonOnlyFromOldVersion110(Type type, string oldVersion, bool restored)
		{
			VNETVersionableEvent evt = EventDocuments.Filled(type);
			// A null version makes Document add no version entry at all, which is the
			// document-without-version case.
			SerializationVersion version = null;
			if (oldVersion != null)
			{
				Version parsed = Version.Parse(oldVersion);
				// Version.Parse("1.1.0") puts the third number in Build, so this builds
				// SerializationVersion(1, 1, 0).
				version = new SerializationVersion(parsed.Major, parsed.Minor, parsed.Build);
			}

			object loaded = EventDocuments.Restore(type, EventDocuments.WholeChannelDocument(evt, version));

			byte saved = (byte)EventDocuments.Get(evt, "StateReason");
			// This guards against Filled leaving StateReason at 0, which would let the
			// expected-zero cases pass without testing anything.
			Assert.NotEqual(0, saved);
			// For "1.0.1" or no version the expected value is 0 even though the source event holds
			// a nonzero reason.
			Assert.Equal(restored ? saved : 0, (byte)EventDocuments.Get(loaded, "StateReason"));
			Assert.Equal(EventDocuments.Get(evt, "Name"), EventDocuments.Get(loaded, "Name"));
		}

		[Theory]
		[MemberData(nameof(EventDocuments.AllEvents), MemberType = typeof(EventDocuments))]
		public void BeforeTypeNameLoadsWithEmptyTypeName(Type type)
		{
			VNETVersionableEvent evt = EventDocuments.Filled(type);
			// Patch 1 gives a version of 1.0.1 or 1.1.1, and the document has no mEventTypeName
			// entry; the restored type name must be an empty string while Name and Time still
			// load.
			SerializationInfo document = EventDocuments.Document(evt, EventDocuments.OnLine(type, 1), "mEventTypeName");

			object loaded = EventDocuments.Restore(type, document);

			Assert.Equal(string.Empty, EventDocuments.Get(loaded, "EventTypeName"));
			Assert.Equal(EventDocuments.Get(evt, "Name"), EventDocuments.Get(loaded, "Name"));
			Assert.Equal(EventDocuments.Get(evt, "Time"), EventDocuments.Get(loaded, "Time"));
		}

		/// <summary>
		/// Documents saved before the header baud rate was stored (x.x.2) load it as 0.
		/// </summary>
		[Theory]
		[MemberData(nameof(EventDocuments.AllEvents), MemberType = typeof(EventDocuments))]
		public void BeforeHeaderBaudrateLoadsWithZero(Type type)
		{
			VNETVersionableEvent evt = EventDocuments.Filled(type);
			// Patch 2 gives a version of 1.0.2 or 1.1.2 with no mHeaderBaudrate entry; the baud
			// rate must come back as 0.0 and EventTypeName must still load.
			SerializationInfo document = EventDocuments.Document(evt, EventDocuments.OnLine(type, 2), "mHeaderBaudrate");

			object loaded = EventDocuments.Restore(type, document);

			Assert.Equal(0.0, EventDocuments.Get(loaded, "HeaderBaudrate"));
			Assert.Equal(EventDocuments.Get(evt, "EventTypeName"), EventDocuments.Get(loaded, "EventTypeName"));
		}

		[Fact]
		public void LongDominantSignalBefore101LoadsDefaults()
		{
			// The document holds only a 1.0.0 version entry, so the restore may read no other
			// entry without throwing.
			SerializationInfo document = new SerializationInfo(typeof(VNETLINLongDominantSignal), new FormatterConverter());
			document.AddValue("SerializationVersion", new Version(1, 0, 0));

			object loaded = EventDocuments.Restore(typeof(VNETLINLongDominantSignal), document);

			EventDocuments.AssertSameStored(new VNETLINLongDominantSignal(), loaded);
			// Name must be an empty string, not null.
			Assert.Equal(string.Empty, ((VNETLINLongDominantSignal)loaded).Name);
		}

		[Theory]
		[MemberData(nameof(EventDocuments.AllEvents), MemberType = typeof(EventDocuments))]
		public void NullSerializationInfoThrows(Type type)
		{
			VNETVersionableEvent evt = EventDocuments.Filled(type);

			// Saving throws directly, but the restore constructor runs through Activator, so its
			// exception arrives wrapped in TargetInvocationException with the same message inside.
			NullReferenceException saving = Assert.Throws<NullReferenceException>(() => evt.GetObjectData(null, new StreamingContext()));
			TargetInvocationException loading = Assert.Throws<TargetInvocationException>(() => EventDocuments.Restore(type, null));

			Assert.Equal("Serialization info is null !", saving.Message);
			Assert.IsType<NullReferenceException>(loading.InnerException);
			Assert.Equal("Serialization info is null !", loading.InnerException.Message);
		}
	}
}
