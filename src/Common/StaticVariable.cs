using System;
using System.Data;
using System.IO;

namespace ZENLEREX.Win.Common
{
	/// <summary>
	/// Values the whole client shares.
	/// </summary>
	public class StaticVariable
	{
		public static ZENLEREXWebService sZENLEREXWebService = new ZENLEREXWebService();

		public static string MessageBoxTitle = "提示";

		/// <summary>
		/// Input-control and grid styles, read once from InputControlsStyles.xml in the program's folder.
		/// </summary>
		public static DataSet InputControlsStyles = ReadInputControlsStyles();

		private static DataSet ReadInputControlsStyles()
		{
			DataSet ds = new DataSet();
			ds.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InputControlsStyles.xml"));
			return ds;
		}
	}
}
