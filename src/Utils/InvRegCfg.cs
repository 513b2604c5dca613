/*
 * Works out the refund mode once per process. The static constructor reads the /DirectRefund and
 * /warning switches through MyConfiguration, so the arguments must be stored before InvRegCfg is
 * first used. If either switch is present, the command line wins and settings-file values are only
 * stored. Payment refund is simply the absence of direct refund.
 */
using System.Globalization;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Telbetec.Utils
{
	// static class, holds data on InvoiceRegister configuration
	internal static class InvRegCfg
	{
		static InvRegCfg ()
		{
			DirectRefundMode = MyConfiguration.FindCmdLineArg ("/DirectRefund");

			WarningRefundMode = MyConfiguration.FindCmdLineArg ("/warning");

			commandLineConfig = DirectRefundMode || WarningRefundMode;
		}

		#region DirectRefund, PaymentRefund, WarningRefund

		private static bool directRefundMode;
		internal static bool DirectRefundMode
		{
			[DebuggerStepThrough]
			get { return directRefundMode; }
			[DebuggerStepThrough]
			private set { directRefundMode = value; }
		}

		private static bool warningRefundMode;
		internal static bool WarningRefundMode
		{
			[DebuggerStepThrough]
			get { return warningRefundMode; }
			[DebuggerStepThrough]
			private set { warningRefundMode = value; }
		}

		internal static bool PaymentRefundMode
		{
			[DebuggerStepThrough]
			get { return !DirectRefundMode; }
		}

		#endregion DirectRefund, PaymentRefund, WarningRefund

		#region CommandLineConfig

		private static readonly bool commandLineConfig;
		internal static bool CommandLineConfig
		{
			[DebuggerStepThrough]
			get { return commandLineConfig; }
		}

		#endregion CommandLineConfig

		#region CfgFileValue

		private static string cfgFileValue;
		internal static string CfgFileValue
		{
			[DebuggerStepThrough]
			get { return cfgFileValue; }
			set
			{
				cfgFileValue = value;

				if (CommandLineConfig)
					return;

				int iValue;
				if (int.TryParse (value, NumberStyles.Number, CultureInfo.InvariantCulture, out iValue))
				{
					// Only 1 to 3 change the modes: 1 gives direct refund, 2 gives direct refund
					// with warning, and 3 gives payment refund with both flags false; other or
					// unparsable values leave the modes as they were.
					if (iValue > 0 && iValue < 4)
					{
						DirectRefundMode = iValue < 3;
						WarningRefundMode = iValue == 2;
					}
				}
			}
		}

		#endregion CfgFileValue
	}
}
