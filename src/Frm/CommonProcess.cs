using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Win.Frm
{
	public class CommonProcess
	{
		/// <summary>
		/// Puts each column of the table's first row, as text, into the control of that name in container.
		/// </summary>
		public void BrowseRowData(Control container, string tableName, DataSet data)
		{
			DataTable dt = data.Tables[tableName];
			foreach (DataColumn dc in dt.Columns)
			{
				Control control = CommonFunction.FindControl(container, dc.ColumnName);
				if (control != null)
					control.Text = dt.Rows[0][dc].ToString();
			}
		}
	}
}
