/*
 * Starts the shared console routine and copies two optional command-line switch values into the
 * context table.
 */
using System;
using System.Collections;
using Wellenor.Common;

namespace Wellenor.DVRMStoMPEGConsole
{
	public class DVRMStoMPEGConsole:ConsoleBase
	{

		[STAThread]
		static void Main(string[] args)
		{
			AppDomain.CurrentDomain.SetPrincipalPolicy(
				System.Security.Principal.PrincipalPolicy.WindowsPrincipal);

			new DVRMStoMPEGConsole().ConsoleMain(args, "DVRMSToolbox ", "");
		}

		public override void ConsoleFunction(CommandLine cl, Hashtable Context)
		{
			// Keys are written only when a switch is given, so any existing context entry is
			// otherwise left untouched.
			if(cl.Exists("/mfg="))
				Context["MultiplexorFilterGuid"] = cl.Value("/mfg=");

			if(cl.Exists("/fofg="))
				Context["FileOutputFilterGuid"] = cl.Value("/fofg=");
		}

		public override void SpecificHelp()
		{
		}

	}
}
