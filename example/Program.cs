/*
 * Command-line example that writes a LIN frame and three LIN error events to a file and reads them
 * back. "save" builds the four events on application channel 1 and serializes them as one array
 * with BinaryFormatter. "load" deserializes that array and prints each event's type, the version
 * VersionHelper reports for its class, and its channel. For events with header and response fields
 * it also prints the ID and data bytes, then passes every scope-parsable error to a console
 * visitor. Main returns 0 after either command and 2 for any other argument list.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Vector.CANalyzer;
using Vector.CANalyzer.LIN;

namespace LINEventsExample
{
	/// <summary>
	/// Saves LIN events to a file and loads them back, as the host application does with its
	/// documents:
	///   save FILE ID BYTE...   (ID and bytes in hex)
	///   load FILE
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			// With exactly three arguments the data is empty and DLC becomes 0; "save f.bin 21 0A
			// 0B" saves ID 0x21 with data bytes 0x0A and 0x0B.
			if (args.Length >= 3 && args[0] == "save")
			{
				// Skip(3) passes over the command, the file and the ID, so every remaining
				// argument is a data byte.
				byte[] data = args.Skip(3).Select(ParseHex).ToArray();
				Save(args[1], ParseHex(args[2]), data);
				return 0;
			}
			if (args.Length == 2 && args[0] == "load")
			{
				Load(args[1]);
				return 0;
			}
			Console.Error.WriteLine("usage: save FILE ID BYTE... | load FILE");
			return 2;
		}

		private static byte ParseHex(string text)
		{
			// HexNumber accepts no "0x" prefix, so "0x21" throws FormatException, and "1FF" throws
			// OverflowException because it does not fit a byte.
			return byte.Parse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
		}

		private static void Save(string file, byte id, byte[] data)
		{
			// One channel object is shared by all four events.
			ApplicationChannel channel = new ApplicationChannel(1, BusType.LIN);

			VNETLINFrame frame = new VNETLINFrame();
			frame.AppChannel = channel;
			frame.ID = id;
			frame.DLC = (byte)data.Length;

			VNETLINReceiveResponseError responseError = new VNETLINReceiveResponseError();
			responseError.AppChannel = channel;
			responseError.ID = id;
			responseError.DLC = (byte)data.Length;

			// Frame and response error get the same bytes in the same order, so both carry
			// identical data.
			foreach (byte dataByte in data)
			{
				frame.AddDataByte(dataByte);
				responseError.AddDataByte(dataByte);
			}

			// Header and sync errors are given only the channel, with no ID or data.
			VNETLINReceiveHeaderError headerError = new VNETLINReceiveHeaderError();
			headerError.AppChannel = channel;
			VNETLINSyncError syncError = new VNETLINSyncError();
			syncError.AppChannel = channel;

			// The array is typed as the base class so Load can cast the deserialized object back
			// to this exact array type.
			VNETVersionableEvent[] events = { frame, responseError, headerError, syncError };
			using (FileStream stream = File.Create(file))
			{
				new BinaryFormatter().Serialize(stream, events);
			}
			Console.WriteLine("saved {0} events to {1}", events.Length, file);
		}

		private static void Load(string file)
		{
			VNETVersionableEvent[] events;
			using (FileStream stream = File.OpenRead(file))
			{
				// The cast expects the array type Save writes; any other object in the file throws
				// InvalidCastException here.
				events = (VNETVersionableEvent[])new BinaryFormatter().Deserialize(stream);
			}

			foreach (VNETVersionableEvent evt in events)
			{
				Version version;
				VersionHelper.CheckForVersionableComponent(evt.GetType(), out version);
				ApplicationChannel channel = ChannelOf(evt);
				Console.WriteLine("{0} version {1} channel {2} {3}", evt.GetType().Name, version, channel.ChannelNumber, channel.BusType);
				if (evt is ILINHeaderAndRespFieldEvent fields)
				{
					// X2 prints each value as two uppercase hex digits, for example "0A 0B".
					Console.WriteLine("  ID {0:X2} data [{1}]", fields.ID, string.Join(" ", fields.DataBytes.Select(b => b.ToString("X2"))));
				}
			}

			ScopePrinter scope = new ScopePrinter();
			// Each error chooses which ScopePrinter method it calls, so no type test is needed
			// here.
			foreach (ILINScopeParsableError error in events.OfType<ILINScopeParsableError>())
			{
				error.ParseErrorForScope(scope);
			}
		}

		/// <summary>
		/// Reads AppChannel from whichever of the four saved classes evt is; any other type throws
		/// ArgumentException, which stops Load for files holding other events.
		/// </summary>
		private static ApplicationChannel ChannelOf(VNETVersionableEvent evt)
		{
			switch (evt)
			{
				case VNETLINFrame frame:
					return frame.AppChannel;
				case VNETLINReceiveResponseError responseError:
					return responseError.AppChannel;
				case VNETLINReceiveHeaderError headerError:
					return headerError.AppChannel;
				case VNETLINSyncError syncError:
					return syncError.AppChannel;
				default:
					throw new ArgumentException("not an event this example saves: " + evt.GetType().Name);
			}
		}

		/// <summary>
		/// Stands where a scope view would: each error picks its own parse method.
		/// </summary>
		private class ScopePrinter : ILINScopeParserVisitor
		{
			public void ParseReceiveHeaderError(VNETLINReceiveHeaderError receiveHeaderError)
			{
				Console.WriteLine("scope: ParseReceiveHeaderError");
			}

			public void ParseReceiveResponseError(VNETLINReceiveResponseError receiveResponseError)
			{
				// The ID prints as two hex digits, matching the format used in Load.
				Console.WriteLine("scope: ParseReceiveResponseError ID {0:X2}", receiveResponseError.ID);
			}

			public void ParseSyncError(VNETLINSyncError syncError)
			{
				Console.WriteLine("scope: ParseSyncError");
			}
		}
	}
}
