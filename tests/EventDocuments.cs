using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Xunit;

namespace Vector.CANalyzer.LIN.Tests
{
	/// <summary>
	/// Builds events and documents for the tests, and hands documents to the restore constructors
	/// as a formatter does.
	/// </summary>
	public static class EventDocuments
	{
		public static readonly TheoryData<Type> AllEvents = new TheoryData<Type>
		{
			typeof(VNETLINFrame), typeof(VNETLINChecksumError), typeof(VNETLINTransmissionError),
			typeof(VNETLINReceiveResponseError), typeof(VNETLINReceiveHeaderError), typeof(VNETLINSyncError),
			typeof(VNETLINSpike), typeof(VNETLINLongDominantSignal), typeof(VNETLINWakeupFrame),
		};

		/// <summary>
		/// A new event with a distinct value in every settable property, and with data bytes and time
		/// stamps where the class has them.
		/// </summary>
		public static VNETVersionableEvent Filled(Type type)
		{
			VNETVersionableEvent evt = (VNETVersionableEvent)Activator.CreateInstance(type);
			int n = 1;
			foreach (PropertyInfo property in type.GetProperties())
			{
				if (!property.CanWrite)
				{
					continue;
				}
				n++;
				Type propertyType = property.PropertyType;
				object value = propertyType == typeof(ApplicationChannel) ? new ApplicationChannel((uint)n, BusType.LIN)
					: propertyType == typeof(string) ? "text " + n
					: propertyType == typeof(bool) ? (object)true
					: Convert.ChangeType(n, propertyType);
				property.SetValue(evt, value);
			}
			type.GetMethod("AddDataByte")?.Invoke(evt, new object[] { (byte)0xA5 });
			type.GetMethod("AddTimeStamp")?.Invoke(evt, new object[] { 987654321L });
			return evt;
		}

		public static object Get(object evt, string property)
		{
			return evt.GetType().GetProperty(property).GetValue(evt);
		}

		public static void AssertSameStored(object expected, object actual)
		{
			foreach (PropertyInfo property in expected.GetType().GetProperties())
			{
				object expectedValue = property.GetValue(expected);
				object actualValue = property.GetValue(actual);
				if (expectedValue is ApplicationChannel channel)
				{
					Assert.Equal(channel.ChannelNumber, ((ApplicationChannel)actualValue).ChannelNumber);
					Assert.Equal(channel.BusType, ((ApplicationChannel)actualValue).BusType);
				}
				else if (expectedValue is IEnumerable sequence && !(expectedValue is string))
				{
					Assert.Equal(sequence.Cast<object>(), ((IEnumerable)actualValue).Cast<object>());
				}
				else
				{
					Assert.True(Equals(expectedValue, actualValue), property.Name + ": " + expectedValue + " != " + actualValue);
				}
			}
		}

		/// <summary>
		/// A document as the event writes it now, with its version entry replaced by the given one
		/// (none where it is null) and the named entries left out.
		/// </summary>
		public static SerializationInfo Document(object evt, object version, params string[] leftOut)
		{
			SerializationInfo current = new SerializationInfo(evt.GetType(), new FormatterConverter());
			((ISerializable)evt).GetObjectData(current, new StreamingContext());
			SerializationInfo document = new SerializationInfo(evt.GetType(), new FormatterConverter());
			foreach (SerializationEntry entry in current)
			{
				if (entry.Name != "SerializationVersion" && Array.IndexOf(leftOut, entry.Name) < 0)
				{
					document.AddValue(entry.Name, entry.Value, entry.ObjectType);
				}
			}
			if (version != null)
			{
				document.AddValue("SerializationVersion", version);
			}
			return document;
		}

		/// <summary>
		/// A document of the layout before 1.0.1 (1.1.1 for the 1.1.x classes): the channel stored
		/// whole under "mAppChannel", and no event type name.
		/// </summary>
		public static SerializationInfo WholeChannelDocument(object evt, object version)
		{
			SerializationInfo document = Document(evt, version, "ChannelIndex", "BusType", "mEventTypeName");
			document.AddValue("mAppChannel", Get(evt, "AppChannel"));
			return document;
		}

		public static object Restore(Type type, SerializationInfo info)
		{
			return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic, null,
				new object[] { info, new StreamingContext() }, null);
		}

		/// <summary>
		/// Version major.minor.patch on the class's own line: 1.1.x for the receive header and
		/// response errors, 1.0.x for the others.
		/// </summary>
		public static Version OnLine(Type type, int patch)
		{
			bool line11 = type == typeof(VNETLINReceiveHeaderError) || type == typeof(VNETLINReceiveResponseError);
			return new Version(1, line11 ? 1 : 0, patch);
		}
	}
}
