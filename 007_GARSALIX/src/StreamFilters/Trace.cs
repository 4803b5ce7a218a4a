namespace StreamFilters
{
	/// <summary>
	/// Diagnostic messages of the viewer's field editing, handed to the framework's trace
	/// listeners.
	/// </summary>
	internal static class Trace
	{
		internal static void WriteLine(string message)
		{
			System.Diagnostics.Trace.WriteLine(message);
		}
	}
}
