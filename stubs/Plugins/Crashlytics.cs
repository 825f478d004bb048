// Stand-in for Fabric's Crashlytics (Fabric.Crashlytics), the crash report service: reports are
// printed on one line instead of being sent.
using System;

namespace Fabric.Crashlytics
{
	public static class Crashlytics
	{
		/// <summary>Prints the report's name and reason; the stack trace is left out.</summary>
		public static void RecordCustomException(string name, string reason, string stackTrace)
		{
			Console.WriteLine("Crashlytics report: " + name + ": " + reason);
		}
	}
}
