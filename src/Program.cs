/*
 * Starts the Windows Forms message loop with a KQ_LeaveAnsList as the main form.
 */
using System;
using System.Windows.Forms;

namespace ZENLEREX.Client.KQ
{
	public class Program
	{
		[STAThread]
		public static void Main()
		{
			Application.Run(new KQ_LeaveAnsList());
		}
	}
}
