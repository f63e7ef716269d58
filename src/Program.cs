/*
 * Starts the editor form on a single-threaded UI apartment, passing it the command-line arguments.
 */
using System;
using System.Windows.Forms;

namespace LorneVia
{
	public class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new LorneVia(args));
		}
	}
}
