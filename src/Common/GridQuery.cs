using System.Data;
using System.Windows.Forms;

namespace ZENLEREX.Win.Common
{
	/// <summary>
	/// Read-only query grid whose columns and header rows come from its style tables.
	/// </summary>
	public class GridQuery : DataGridView
	{
		/// <summary>
		/// One row: FixRows (header rows) and FixRowHeight.
		/// </summary>
		public DataTable StylesData = new DataTable();

		/// <summary>
		/// A row per column: ColumnID and HeaderText1..3.
		/// </summary>
		public DataTable StylesDataColmns = new DataTable();

		private GridRows rows;

		public GridQuery()
		{
			ReadOnly = true;
			AllowUserToAddRows = false;
			AutoGenerateColumns = false;
			ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			StylesData.Columns.Add("FixRows", typeof(int));
			StylesData.Columns.Add("FixRowHeight", typeof(int));
			StylesData.Rows.Add(1, 22);
			foreach (string name in new string[] { "ColumnID", "HeaderText1", "HeaderText2", "HeaderText3" })
				StylesDataColmns.Columns.Add(name);
			rows = new GridRows(this);
		}

		public DataGridViewColumnCollection Cols
		{
			get { return Columns; }
		}

		public new GridRows Rows
		{
			get { return rows; }
		}

		private int FixRows
		{
			get { return (int)StylesData.Rows[0]["FixRows"]; }
		}

		/// <summary>
		/// Rebuilds the columns from StylesDataColmns, a header line per header row.
		/// </summary>
		public void StylesInitialize()
		{
			Columns.Clear();
			foreach (DataRow dr in StylesDataColmns.Rows)
			{
				string[] header = new string[FixRows];
				for (int n = 0; n < header.Length; n++)
					header[n] = dr["HeaderText" + (n + 1)].ToString();
				DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
				column.Name = column.DataPropertyName = dr["ColumnID"].ToString();
				column.HeaderText = string.Join("\n", header);
				Columns.Add(column);
			}
			ColumnHeadersHeight = FixRows * (int)StylesData.Rows[0]["FixRowHeight"];
		}

		/// <summary>
		/// Rows shown, the FixRows header rows included.
		/// </summary>
		public class GridRows
		{
			private GridQuery grid;

			public GridRows(GridQuery grid)
			{
				this.grid = grid;
			}

			public int Count
			{
				get { return grid.RowCount + grid.FixRows; }
				set { grid.RowCount = value - grid.FixRows; }
			}
		}
	}
}
