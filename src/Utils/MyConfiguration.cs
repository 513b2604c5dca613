/*
 * Keeps one process-wide copy of the command line arguments and answers whether a given switch was
 * passed. SetCommandLineArguments stores a new instance in a static field, and FindCmdLineArg then
 * hands the lookup to that instance's FindArgument. The constructor fixes case sensitivity to
 * false, so every match ignores case and must cover the whole argument.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Telbetec.Utils
{
	// holds the command line arguments given to the program
	internal sealed partial class MyConfiguration
	{
		#region internal static -- fields, properties, methods

		private static MyConfiguration cmdLineArgs;
		internal static MyConfiguration CmdLineArgs
		{
			[DebuggerStepThrough]
			get { return cmdLineArgs; }
			[DebuggerStepThrough]
			private set { cmdLineArgs = value; }
		}

		private static bool AnyCmdLineArgs
		{
			get { return CmdLineArgs != null; }
		}

		internal static bool FindCmdLineArg (string cmdLineArg)
		{
			// Before SetCommandLineArguments runs, the holder is null, so every switch reads as
			// absent.
			if (!AnyCmdLineArgs)
				return false;

			return CmdLineArgs.FindArgument (cmdLineArg);
		}

		/// <summary>
		/// Replaces any earlier instance; a null array is kept and makes every later lookup return
		/// false.
		/// </summary>
		internal static void SetCommandLineArguments (string[] cmdLineArgList)
		{
			CmdLineArgs = new MyConfiguration (cmdLineArgList);
		}

		#endregion internal static -- fields, properties, methods

		#region private fields, properties

		private readonly string[] arguments;
		private string[] Arguments
		{
			[DebuggerStepThrough]
			get { return arguments; }
		}

		private readonly bool caseSensitive;
		internal bool CaseSensitive
		{
			[DebuggerStepThrough]
			get { return caseSensitive; }
		}

		#endregion private fields, properties

		#region constructor

		internal MyConfiguration (string[] configurationArguments)
		{
			arguments = configurationArguments;
			caseSensitive = false;
		}

		#endregion constructor

		internal bool FindArgument (string argToFind)
		{
			if (string.IsNullOrEmpty (argToFind))
				return false;

			if (Arguments == null)
				return false;

			#region case sensitive

			if (CaseSensitive)
			{
				foreach (var arg in Arguments)
				{
					if (argToFind == arg)
						return true;
				}

				return false;
			}

			#endregion case sensitive

			#region case insensitive

			foreach (var arg in Arguments)
			{
				if (string.IsNullOrEmpty (arg))
					continue;

				// Ordinal ignore-case comparison of the whole argument: "/directrefund" matches
				// "/DirectRefund", but "/DirectRefund:1" does not.
				if (argToFind.Equals (arg, StringComparison.OrdinalIgnoreCase))
					return true;
			}

			return false;

			#endregion case insensitive
		}
	}
}
