// Stand-in for allalor.common.log.Log from the maker's shared library allalor.common:
// each call writes one line, the level and the formatted message, to standard error.
using System;

namespace allalor.common.log
{
public static class Log
{
	/// <summary> writes an informational line to standard error. <br/></summary>
	public static void Info(string format, params object[] args)
	{
		Console.Error.WriteLine("INFO " + string.Format(format, args));
	}

	/// <summary> writes an error line to standard error. <br/></summary>
	public static void Error(string format, params object[] args)
	{
		Console.Error.WriteLine("ERROR " + string.Format(format, args));
	}
}
}
