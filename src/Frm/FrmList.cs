/*
 * Base list screen. The constructor docks the grid, title bar and toolbar. OnLoad then builds the
 * title bar's read-only boxes and the grid columns from the shared style tables for
 * InputControlsStylesCode. QueryOperation sends QueryCondition with ServerQueryOperationObjectCode
 * to the web service and binds the returned QueryReturnTableName table. The code properties must
 * be set before the form loads, because OnLoad reads them. QueryOperation also needs
 * QueryCondition to hold a table named QueryCondition.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Win.Frm
{
	/// <summary>
	/// Base of list screens: toolbar, a title bar showing the condition, and the query grid.
	/// </summary>
	public class FrmList : Form
	{
		protected ToolBar toolBarBase = new ToolBar();
		protected ImageList imageListBase = new ImageList();
		protected Panel TitleBar = new Panel();
		protected GridQuery gridQuery1 = new GridQuery();
		protected DataSet BrowseRowQueryCondition = new DataSet();

		public string InputControlsStylesCode { get; set; }
		public string QueryReturnTableName { get; set; }
		public string ServerQueryOperationObjectCode { get; set; }
		public DataSet QueryCondition { get; set; }
		public bool ShowFormQuery { get; set; }
		protected bool IsFirstLoad { get; set; } = true;

		public FrmList()
		{
			toolBarBase.ImageList = imageListBase;
			toolBarBase.ShowToolTips = true;
			TitleBar.Dock = DockStyle.Top;
			TitleBar.Height = 30;
			gridQuery1.Dock = DockStyle.Fill;
			// Docked controls are laid out from the last added to the first. Adding the grid first
			// means the toolbar and title bar take the top edge and the grid fills the rest.
			Controls.Add(gridQuery1);
			Controls.Add(TitleBar);
			Controls.Add(toolBarBase);
			// KeyPreview sends keys to the form's OnKeyDown first, so F1 works even when the grid
			// or another child has the focus.
			KeyPreview = true;
		}

		/// <summary>
		/// Builds the title bar's boxes and the grid's columns from the styles of InputControlsStylesCode.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// x is the left edge of the next caption and box pair. Each pair takes 170 pixels, so
			// the first starts at 8 and the second at 178.
			int x = 8;
			foreach (DataRow dr in StaticVariable.InputControlsStyles.Tables["InputControls"].Rows)
			{
				if (dr["StylesCode"].ToString() != InputControlsStylesCode)
					continue;
				Label caption = new Label();
				caption.Text = dr["Caption"].ToString();
				caption.SetBounds(x, 8, 60, 20);
				TextBox box = new TextBox();
				// The box is named after the style row, so code that looks controls up by name,
				// such as CommonProcess.BrowseRowData, can fill it from a condition table.
				box.Name = dr["Name"].ToString();
				box.ReadOnly = true;
				box.SetBounds(x + 60, 4, 100, 20);
				TitleBar.Controls.Add(caption);
				TitleBar.Controls.Add(box);
				x += 170;
			}
			foreach (DataRow dr in StaticVariable.InputControlsStyles.Tables["GridColumns"].Rows)
			{
				// ImportRow copies only the columns StylesDataColmns has (ColumnID and
				// HeaderText1..3). Any other column in the style row is dropped.
				if (dr["StylesCode"].ToString() == InputControlsStylesCode)
					gridQuery1.StylesDataColmns.ImportRow(dr);
			}
			// The columns are built before base.OnLoad raises Load, so Load handlers already see
			// them.
			gridQuery1.StylesInitialize();
			base.OnLoad(e);
		}

		/// <summary>
		/// Sends QueryCondition to the server and shows the reply's QueryReturnTableName table.
		/// </summary>
		protected void QueryOperation()
		{
			// The request holds the OperationObject table with the code, plus a copy of the
			// caller's QueryCondition table. It must be a copy because a DataTable can belong to
			// only one DataSet.
			DataSet request = new AccessDataSet().CreatInDataSet(ServerQueryOperationObjectCode);
			request.Tables.Add(QueryCondition.Tables["QueryCondition"].Copy());
			DataSet reply = new DataSet();
			// On false the reply is read as an Exception table whose first row's Message is shown,
			// and the grid keeps its current data.
			if (StaticVariable.sZENLEREXWebService.Execute(request, ref reply))
			{
				// The grid is unbound first and bound last. This way the rebuilt columns, not the
				// old ones, take the returned table's values through DataPropertyName.
				gridQuery1.DataSource = null;
				gridQuery1.StylesInitialize();
				gridQuery1.DataSource = reply.Tables[QueryReturnTableName];
			}
			else
				MessageWindow.Show(reply.Tables["Exception"].Rows[0]["Message"].ToString(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}

		/// <summary>
		/// F1 shows the help: each toolbar button's text and tool tip.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Any other key just goes through the base handler.
			if (e.KeyCode != Keys.F1)
				return;
			StringBuilder help = new StringBuilder();
			foreach (ToolBarButton button in toolBarBase.Buttons)
			{
				// Separators are skipped. Every other button adds a line with its Text and
				// ToolTipText, separated by a tab.
				if (button.Style != ToolBarButtonStyle.Separator)
					help.AppendLine(button.Text + "\t" + button.ToolTipText);
			}
			MessageWindow.Show(help.ToString(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
