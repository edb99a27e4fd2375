/*
 * A list form that runs a server query and shows its result in a grid. The query conditions come
 * from a KQ_LeaveAnsQc dialog. Toolbar clicks are dispatched by each button's Tag: Query opens the
 * dialog first, and Refresh reruns the conditions already held. When ShowFormQuery is set, Load
 * runs the query straight away. Otherwise the first Activated event opens the dialog once, guarded
 * by IsFirstLoad. ChangeGridTitle fetches a report scheme through the web service and uses it to
 * rewrite grid row settings and two column headers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
namespace ZENLEREX.Client.KQ
{
	public class KQ_LeaveAnsList : FrmList
	{
		private System.ComponentModel.IContainer components = null;
//end of design-Time variables

        /// <summary>
        /// 合计栏名称1
        /// </summary>
        string sTotalKey1Name="";
        #region 自动生成部分

        private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton QueryButton;

		public KQ_LeaveAnsList()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KQ_LeaveAnsList));
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.QueryButton = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			// 
			// gridQuery1
			// 
			this.gridQuery1.Name = "gridQuery1";
			this.gridQuery1.Rows.Count = 2;
			// 
			// toolBarBase
			// 
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.QueryButton,
            this.RefreshButton,
            this.toolBarButton4,
            this.SysHelpButton,
            this.ExitButton});
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(1152, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// TitleBar
			// 
			this.TitleBar.Name = "TitleBar";
			// 
			// RefreshButton
			// 
			this.RefreshButton.ImageIndex = 8;
			this.RefreshButton.Tag = "RefreshButton";
			this.RefreshButton.Text = "刷新";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// SysHelpButton
			// 
			this.SysHelpButton.ImageIndex = 9;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
			// 
			// ExitButton
			// 
			this.ExitButton.ImageIndex = 10;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			// 
			// QueryButton
			// 
			this.QueryButton.ImageIndex = 11;
			this.QueryButton.Tag = "QueryButton";
			this.QueryButton.Text = "查询";
			this.QueryButton.ToolTipText = "录入查询条件";
			// 
			// KQ_LeaveAnsList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(592, 323);
			this.InputControlsStylesCode = "KQ_LeaveAnsList";
			this.Name = "KQ_LeaveAnsList";
			this.QueryReturnTableName = "ReturnTable";
			this.ServerQueryOperationObjectCode = "KQ_LeaveAnsList_Query";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Activated += new System.EventHandler(this.KQ_LeaveAnsList_Activated);
			this.Load += new System.EventHandler(this.KQ_LeaveAnsList_Load);
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}
		#endregion
		#endregion

		#region 一、以下各函数都是重写基类中的函数

		#region 1、以下两个函数是实现Query方法
		/// <summary>
		/// 这是按钮的事件响应处理函数 
		/// </summary>
		/// <param name="bShowDialog">默认情况下，QueryCondition表的数据行数量大于零时才调用服务器查询，如果bShowDialog为真，弹出查询窗口获取查询条件，允许QueryCondition为空</param>
        private void QueryButtonOperation(bool bShowDialog)
        {
            if (bShowDialog)
            {
                using (KQ_LeaveAnsQc frm = new KQ_LeaveAnsQc())
                {
                    frm.ShowDialog();
                    // The dialog's OK handler only closes it once CreateQueryConditionString
                    // succeeds. A null condition here returns at once and leaves the current
                    // conditions and grid unchanged.
                    if (frm.QueryCondition != null)
                    {
                        QueryCondition = frm.QueryCondition;
                        new CommonProcess().BrowseRowData(TitleBar, "QueryCondition", frm.TitleCondition);
                    }
                    else
                        return;
                }
            }
            // On the Refresh path with no earlier condition, nothing is queried.
            if (QueryCondition != null)
            {

                base.QueryOperation();
                // The columns are hidden after the base query has loaded the new results, and only
                // when the control named Type holds "1" after trimming.
                if (CommonFunction.FindControl(this, "Type").Text.Trim() == "1")
                {
                    gridQuery1.Cols["LeaveBeginTime"].Visible = false;
                    gridQuery1.Cols["LeaveEndTime"].Visible = false;
                    gridQuery1.Cols["Approver"].Visible = false;
                }
            }
        }

		#endregion

		#region 2、以下三个函数是实现FrmList基类中工具按钮事件处理的函数
		/// <summary>
		/// 这是按钮的事件响应处理函数 
		/// </summary>
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
            //工具栏点击事件
            if (e.Button.Tag != null)
            {
                // Buttons without a Tag, such as the separator, are skipped by the null check
                // above. A Tag not listed here does nothing.
                switch (e.Button.Tag.ToString())
                {
                    case "QueryButton": //通过弹出的查询窗口录入条件查询
                        QueryButtonOperation(true);
                        break;
                    case "RefreshButton": //刷新按钮
                        QueryButtonOperation(false);
                        break;
                    case "SysHelpButton": //系统帮助
                        // Help is raised by sending an F1 keypress, the key named in the button's
                        // tooltip.
                        SendKeys.Send("{F1}");
                        break;
                    case "ExitButton": //退出
                        this.Close();
                        break;
                }
            }
		}
		#endregion
		#endregion

		#region 三、这里是用户自动扩展的代码区 1、没有用到的系统生成函数 2、FormLoad时的附加操作 3、自定义函数
        private void KQ_LeaveAnsList_Activated(object sender, EventArgs e)
        {
            // When ShowFormQuery is set, Load has already run the query without a dialog, so
            // activation must not open one.
            if (ShowFormQuery)
                return;
            if (IsFirstLoad)
            {
                // The form is repainted so it appears before the modal dialog blocks.
                this.Refresh();
                // The flag is cleared before the dialog opens. Closing a modal dialog reactivates
                // this form, and with the flag still set the dialog would open again.
                IsFirstLoad = false;
                QueryButtonOperation(true);
            }
        }

        private void KQ_LeaveAnsList_Load(object sender, EventArgs e)
        {
            if (ShowFormQuery)
            {
                QueryButtonOperation(false);
            }
        }
        private void ChangeGridTitle()
        {

            //调用数据集创建函数
            DataSet dataSet = new AccessDataSet().CreatInDataSet("PM_ReportScheme_QueryOne");

            // The request carries a QueryCondition table of Name/Value rows. Its only row holds
            // ReportSchemeCode, read from the current QueryCondition, so a query must already have
            // set it.
            DataTable dt = new DataTable("QueryCondition");
            dt.Columns.Add("Name");
            dt.Columns.Add("Value");

            DataRow dr = dt.NewRow();
            dr["Name"] = "ReportSchemeCode";
            dr["Value"] = GetQueryConditionValue.GetValue(QueryCondition.Tables["QueryCondition"], "ReportSchemeCode");
            dt.Rows.Add(dr);

            dataSet.Tables.Add(dt);

            DataSet rds = new DataSet();
            if (StaticVariable.sZENLEREXWebService.Execute(dataSet, ref rds))
            {
                DataTable dtbm = rds.Tables["BillMainDataTable"];
                // If the scheme comes back with no rows, the grid keeps its current styles.
                if (dtbm.Rows.Count != 0)
                {
                    // FixRows and FixRowHeight come from the first scheme row. int.Parse throws if
                    // either field is not a whole number.
                    int nFixRows = int.Parse(dtbm.Rows[0]["FixRows"].ToString().Trim());
                    int nFixRowHeight = int.Parse(dtbm.Rows[0]["FixRowHeight"].ToString().Trim());
                    gridQuery1.StylesData.Rows[0]["FixRows"] = nFixRows;
                    gridQuery1.StylesData.Rows[0]["FixRowHeight"] = nFixRowHeight;
                    for (int n = 0; n < gridQuery1.StylesDataColmns.Rows.Count; n++)
                    {
                        // Every style row whose ColumnID is TotalKey1Code gets the same text in
                        // all three header levels. That text is sTotalKey1Name followed by a fixed
                        // suffix.
                        if (gridQuery1.StylesDataColmns.Rows[n]["ColumnID"].ToString().Trim() == "TotalKey1Code")
                        {
                            gridQuery1.StylesDataColmns.Rows[n]["HeaderText1"] = sTotalKey1Name + "编码";
                            gridQuery1.StylesDataColmns.Rows[n]["HeaderText2"] = sTotalKey1Name + "编码";
                            gridQuery1.StylesDataColmns.Rows[n]["HeaderText3"] = sTotalKey1Name + "编码";
                            
                        }
                        // This mirrors the TotalKey1Code case above for the name column, using a
                        // different suffix.
                        if (gridQuery1.StylesDataColmns.Rows[n]["ColumnID"].ToString().Trim() == "TotalKey1Name")
                        {
                            gridQuery1.StylesDataColmns.Rows[n]["HeaderText1"] = sTotalKey1Name + "名称";
                            gridQuery1.StylesDataColmns.Rows[n]["HeaderText2"] = sTotalKey1Name + "名称";
                            gridQuery1.StylesDataColmns.Rows[n]["HeaderText3"] = sTotalKey1Name + "名称";
                        }
                    }

                    // The edits above only change the style tables. This call applies them to the
                    // grid.
                    this.gridQuery1.StylesInitialize();
                }
            }
            else
                ZENLEREX.Win.Common.MessageWindow.Show(rds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);

        }

        #endregion

    }
}
