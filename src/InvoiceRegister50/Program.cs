/*
 * Entry point: stores the command line arguments, then runs the invoice register window until it
 * closes and disposes it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Telbetec.Utils;

namespace Telbetec.InvoiceRegister50 {
	static class Program {
		[STAThread]
		private static void Main (string[] arguments) {
			// Must run first: InvRegCfg reads these switches once, on first use, and sees none if
			// they are not set yet.
			MyConfiguration.SetCommandLineArguments (arguments);
			Application.EnableVisualStyles ();
			Application.SetCompatibleTextRenderingDefault (false);
			using (var main = new InvoiceRegisterDlg ()) {
				Application.Run (main);
			}
		}
	}
}
