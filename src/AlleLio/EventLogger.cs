using System;
using System.Diagnostics;

namespace AlleLio
{
	/// <summary>
	/// Schreibt Meldungen über System.Diagnostics.Trace (es gibt hier kein Windows - Ereignisprotokoll)
	/// </summary>
	public static class EventLogger
	{
		#region public static void WriteWarning(string message, Exception ex)
		/// <summary>
		/// Schreibt eine Warnung mit der Meldung der Ausnahme
		/// </summary>
		public static void WriteWarning(string message, Exception ex)
		{
			Trace.TraceWarning(message + ": " + ex.Message);
		}
		#endregion
	}
}
