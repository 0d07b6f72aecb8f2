/*
 * Round-trips events through BinaryFormatter in memory and checks that every stored property
 * survives. The frame is filled and checked by hand with explicit values. The other classes are
 * filled by EventDocuments.Filled and compared property by property with AssertSameStored.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace Vector.CANalyzer.LIN.Tests
{
	/// <summary>
	/// Events saved with BinaryFormatter and read back, as the host application does with its
	/// documents.
	/// </summary>
	public class SaveRestoreTests
	{
		/// <summary>
		/// Serialization and deserialization use one formatter over one stream, and the result is a
		/// new object graph rather than the original instance.
		/// </summary>
		public static T RoundTrip<T>(T value)
		{
			BinaryFormatter formatter = new BinaryFormatter();
			using (MemoryStream stream = new MemoryStream())
			{
				formatter.Serialize(stream, value);
				// Serialize leaves the stream at its end, so it must be rewound before Deserialize
				// can read anything.
				stream.Position = 0;
				return (T)formatter.Deserialize(stream);
			}
		}

		[Fact]
		public void FrameKeepsEveryStoredField()
		{
			// Every field gets a distinct value so that two fields swapped on save or load would
			// fail an assertion; DLC 3 matches the three data bytes.
			VNETLINFrame frame = new VNETLINFrame();
			frame.ID = 0x21;
			frame.DLC = 3;
			frame.Checksum = 0x5C;
			frame.AddDataByte(0x0A);
			frame.AddDataByte(0x0B);
			frame.AddDataByte(0x0C);
			frame.AddTimeStamp(1000);
			frame.AddTimeStamp(2000);
			frame.AppChannel = new ApplicationChannel(2, BusType.LIN);
			frame.Time = 123456789;
			frame.Name = "MotorFrame";
			frame.EventTypeName = "LINFrame";
			frame.Baudrate = 19200;
			// A fractional bit count shows the value stays a double and is not rounded.
			frame.BitCount = 54.5;
			frame.StartOfFrame = 11;
			frame.EventDuration = 22;
			frame.HeaderDuration = 33;
			frame.SyncBreakDuration = 44;
			frame.SyncDelDuration = 55;
			// HeaderBaudrate 19230 differs from Baudrate 19200, so mixing up the two fields is
			// caught.
			frame.HeaderBaudrate = 19230;

			VNETLINFrame restored = RoundTrip(frame);

			Assert.Equal(0x21, restored.ID);
			Assert.Equal(3, restored.DLC);
			Assert.Equal(0x5C, restored.Checksum);
			Assert.Equal(new byte[] { 0x0A, 0x0B, 0x0C }, restored.DataBytes);
			// Time stamps must come back in the order they were added.
			Assert.Equal(new long[] { 1000, 2000 }, restored.TimeStamps);
			Assert.Equal(2u, restored.AppChannel.ChannelNumber);
			Assert.Equal(BusType.LIN, restored.AppChannel.BusType);
			Assert.Equal(123456789ul, restored.Time);
			Assert.Equal("MotorFrame", restored.Name);
			Assert.Equal("LINFrame", restored.EventTypeName);
			Assert.Equal(19200, restored.Baudrate);
			Assert.Equal(54.5, restored.BitCount);
			Assert.Equal(11, restored.StartOfFrame);
			Assert.Equal(22, restored.EventDuration);
			Assert.Equal(33, restored.HeaderDuration);
			Assert.Equal(44, restored.SyncBreakDuration);
			Assert.Equal(55, restored.SyncDelDuration);
			Assert.Equal(19230, restored.HeaderBaudrate);
		}

		/// <summary>
		/// The other eight classes; the frame is the test above.
		/// </summary>
		[Theory]
		[InlineData(typeof(VNETLINChecksumError))]
		[InlineData(typeof(VNETLINTransmissionError))]
		[InlineData(typeof(VNETLINReceiveResponseError))]
		[InlineData(typeof(VNETLINReceiveHeaderError))]
		[InlineData(typeof(VNETLINSyncError))]
		[InlineData(typeof(VNETLINSpike))]
		[InlineData(typeof(VNETLINLongDominantSignal))]
		[InlineData(typeof(VNETLINWakeupFrame))]
		public void EventKeepsEveryStoredField(Type type)
		{
			// Filled gives each writable property its own number n, starting at 2, plus data byte
			// 0xA5 and time stamp 987654321 where the class has them. ApplicationChannel has no
			// Equals override, so channels are compared by number and bus type.
			VNETVersionableEvent evt = EventDocuments.Filled(type);

			EventDocuments.AssertSameStored(evt, RoundTrip(evt));
		}
	}
}
