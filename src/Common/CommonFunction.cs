using System.Windows.Forms;

namespace ZENLEREX.Win.Common
{
	public class CommonFunction
	{
		/// <summary>
		/// The control of that name anywhere below parent, else null.
		/// </summary>
		public static Control FindControl(Control parent, string name)
		{
			Control[] found = parent.Controls.Find(name, true);
			return found.Length > 0 ? found[0] : null;
		}
	}
}
