/*
 * Checks that each scope-parsable error calls exactly one visitor method, its own, passing itself.
 * Also checks that VersionHelper reports the Versionable version declared on the class itself and
 * gives false and 0.0.0 for a subclass without one.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Vector.CANalyzer.LIN.Tests
{
	public class ScopeAndVersionTests
	{
		/// <summary>
		/// Records every call's method name and argument in call order, so a test can check both
		/// how many calls were made and which instance was passed.
		/// </summary>
		private class RecordingVisitor : ILINScopeParserVisitor
		{
			public readonly List<string> Calls = new List<string>();
			public readonly List<object> Errors = new List<object>();

			public void ParseReceiveHeaderError(VNETLINReceiveHeaderError receiveHeaderError)
			{
				Calls.Add("ParseReceiveHeaderError");
				Errors.Add(receiveHeaderError);
			}

			public void ParseReceiveResponseError(VNETLINReceiveResponseError receiveResponseError)
			{
				Calls.Add("ParseReceiveResponseError");
				Errors.Add(receiveResponseError);
			}

			public void ParseSyncError(VNETLINSyncError syncError)
			{
				Calls.Add("ParseSyncError");
				Errors.Add(syncError);
			}
		}

		/// <summary>
		/// Declares no Versionable attribute of its own, only what it inherits from VNETLINFrame.
		/// </summary>
		private class DerivedFrame : VNETLINFrame
		{
		}

		[Theory]
		[InlineData(typeof(VNETLINReceiveHeaderError), "ParseReceiveHeaderError")]
		[InlineData(typeof(VNETLINReceiveResponseError), "ParseReceiveResponseError")]
		[InlineData(typeof(VNETLINSyncError), "ParseSyncError")]
		public void ErrorReachesOnlyItsOwnParseMethod(Type type, string method)
		{
			ILINScopeParsableError error = (ILINScopeParsableError)Activator.CreateInstance(type);
			RecordingVisitor visitor = new RecordingVisitor();

			error.ParseErrorForScope(visitor);

			Assert.Equal(new[] { method }, visitor.Calls);
			// Assert.Same requires the visitor to receive the error instance itself, not a copy.
			Assert.Same(error, visitor.Errors[0]);
		}

		[Theory]
		[InlineData(typeof(VNETLINFrame), true, "1.0.3")]
		[InlineData(typeof(VNETLINReceiveResponseError), true, "1.1.3")]
		[InlineData(typeof(DerivedFrame), false, "0.0.0")]
		public void VersionIsTheClassesOwn(Type type, bool found, string expected)
		{
			Version version;

			// For DerivedFrame the expected result is false with version 0.0.0, so a version
			// declared on the base class does not count.
			Assert.Equal(found, VersionHelper.CheckForVersionableComponent(type, out version));
			Assert.Equal(Version.Parse(expected), version);
		}
	}
}
