/*
 * Runs the list screen and its dialog on a real message loop. When starts a 50 ms Windows Forms
 * timer that acts once on a form found by its type name; this is how modal windows opened by
 * clicks or activation get filled, closed or read. ShownMessage and OpenedDialog wrap an action in
 * such a timer and return what it caught. Click, Activate and the key test call protected methods
 * through reflection instead of sending input. Tests run one at a time because they share the
 * open-form list.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.KQ;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KQ.Tests
{
	/// <summary>
	/// Drives the list screen and its dialog as the program joins them; a timer answers each modal
	/// window it finds in Application.OpenForms.
	/// </summary>
	public class LeaveListTests
	{
		/// <summary>
		/// Flags for reaching the protected and private instance members the tests call or read.
		/// </summary>
		const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

		static Timer When(string formType, Action<Form> act)
		{
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				// Matching by type name finds forms the tests hold no type for, such as the
				// platform's message box form.
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == formType);
				if (form != null)
				{
					// Stopping before act keeps the same form, or a modal loop that act itself
					// enters, from being handled on a later tick.
					timer.Stop();
					act(form);
				}
			};
			timer.Start();
			return timer;
		}

		static string ShownMessage(Action act)
		{
			string text = null;
			Timer timer = When("MessageBoxForm", box =>
			{
				// msgbox_text is the text field of Mono's MessageBoxForm, read by reflection.
				// Closing the box ends its modal loop, so the action that showed it can return.
				text = (string)box.GetType().GetField("msgbox_text", Hidden).GetValue(box);
				box.Close();
			});
			act();
			// If act returns before a box was caught, messages are pumped for up to 100 × 20 ms,
			// about two seconds. The result stays null when no box appears.
			for (int n = 0; text == null && n < 100; n++)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			// Stopping here keeps the timer from catching a later, unrelated message box.
			timer.Stop();
			return text;
		}

		static Form OpenedDialog(Action act)
		{
			Form opened = null;
			// The dialog is closed at once, as if cancelled. Because act blocks in the dialog's
			// modal loop, null means no dialog opened while act ran.
			Timer timer = When("KQ_LeaveAnsQc", qc => { opened = qc; qc.Close(); });
			act();
			timer.Stop();
			return opened;
		}

		static Control Find(Control parent, string name)
		{
			// Indexing the result fails the test with IndexOutOfRangeException when no control has
			// that name.
			return parent.Controls.Find(name, true)[0];
		}

		static DataGridView Grid(Form list)
		{
			return (DataGridView)Find(list, "gridQuery1");
		}

		static void Activate(Form form)
		{
			// Calling the protected OnActivated raises Activated as if the window had gained
			// focus. Invoke still runs any override in the screen.
			typeof(Form).GetMethod("OnActivated", Hidden).Invoke(form, new object[] { EventArgs.Empty });
		}

		static void Click(Form list, string text)
		{
			ToolBar toolBar = (ToolBar)Find(list, "toolBarBase");
			ToolBarButton button = toolBar.Buttons.Cast<ToolBarButton>().First(b => b.Text == text);
			// OnButtonClick raises the toolbar's ButtonClick event for that button, as a real
			// click would.
			typeof(ToolBar).GetMethod("OnButtonClick", Hidden).Invoke(toolBar, new object[] { new ToolBarButtonClickEventArgs(button) });
		}

		static void Fill(Form qc, string begin, string end, string type, string leaveType = "")
		{
			Find(qc, "BeginDate").Text = begin;
			Find(qc, "EndDate").Text = end;
			((ComboBox)Find(qc, "LeaveType")).SelectedItem = leaveType;
			foreach (RadioButton radio in Find(qc, "Type").Controls)
				radio.Checked = (string)radio.Tag == type;
		}

		static void Query(Action open, string begin, string end, string type, string leaveType = "")
		{
			// The timer must start before open, because open blocks in the dialog's modal loop.
			// The handler fills the dialog and clicks OK from inside that loop.
			When("KQ_LeaveAnsQc", qc =>
			{
				Fill(qc, begin, end, type, leaveType);
				((Button)Find(qc, "OkButton")).PerformClick();
			});
			open();
		}

		static KQ_LeaveAnsList Open()
		{
			KQ_LeaveAnsList list = new KQ_LeaveAnsList();
			// Show creates the window and raises Load, so the toolbar, title bar and grid are
			// built before the test goes on.
			list.Show();
			return list;
		}

		[Fact]
		public void StartShowsMaximizedScreenWithToolbarTitleBarAndGrid()
		{
			using (KQ_LeaveAnsList list = new KQ_LeaveAnsList())
			{
				// WindowState is checked before Show, so Maximized must be set by the constructor.
				Assert.Equal(FormWindowState.Maximized, list.WindowState);
				list.Show();
				Assert.Equal(5, ((ToolBar)Find(list, "toolBarBase")).Buttons.Count);
				Assert.True(((TextBox)Find(Find(list, "TitleBar"), "BeginDate")).ReadOnly);
				Assert.Equal(7, Grid(list).Columns.Count);
			}
		}

		[Fact]
		public void FirstActivationQueriesThroughTheDialogOnlyOnce()
		{
			using (KQ_LeaveAnsList list = Open())
			{
				// The first activation opens the dialog and queries. The chosen end date then
				// appears in the title bar, and a second activation must open no dialog.
				Query(() => Activate(list), "2026-11-01", "2026-11-30", "0");
				Assert.Equal(4, Grid(list).RowCount);
				Assert.Equal("2026-11-30", Find(list, "EndDate").Text);
				Assert.Null(OpenedDialog(() => Activate(list)));
			}
		}

		[Fact]
		public void QueryDialogClosedWithoutOkKeepsConditionAndGrid()
		{
			using (KQ_LeaveAnsList list = Open())
			{
				Query(() => Click(list, "查询"), "2026-10-01", "2026-11-30", "0", "年假");
				DataSet condition = list.QueryCondition;
				// A dialog closed from a modal loop is only hidden, so IsDisposed shows the screen
				// disposed it. Cancelling must also keep the earlier condition object and the 2
				// filtered rows.
				Assert.True(OpenedDialog(() => Click(list, "查询")).IsDisposed);
				Assert.Same(condition, list.QueryCondition);
				Assert.Equal(2, Grid(list).RowCount);
			}
		}

		[Fact]
		public void TotalsPerEmployeeAndLeaveTypeHideDetailColumnsUntilDetailQuery()
		{
			using (KQ_LeaveAnsList list = Open())
			{
				// Type 1 asks for totals per employee and leave type: Days becomes a sum, and the
				// time and approver columns carry no data. The detail query over the same range
				// brings back all 6 rows and shows those columns again.
				Query(() => Click(list, "查询"), "2026-10-01", "2026-11-30", "1");
				DataGridView grid = Grid(list);
				Assert.Equal(4, grid.RowCount);
				Assert.Equal("1.5", grid.Rows[0].Cells["Days"].Value);
				Assert.False(grid.Columns["LeaveBeginTime"].Visible);
				Assert.False(grid.Columns["Approver"].Visible);

				Query(() => Click(list, "查询"), "2026-10-01", "2026-11-30", "0");
				Assert.Equal(6, grid.RowCount);
				Assert.True(grid.Columns["Approver"].Visible);
			}
		}

		[Fact]
		public void RefreshRerunsTheLastConditionAndDoesNothingBeforeOne()
		{
			using (KQ_LeaveAnsList list = Open())
			{
				// With no condition yet, refresh must leave the grid unbound.
				Click(list, "刷新");
				Assert.Null(Grid(list).DataSource);

				Query(() => Click(list, "查询"), "2026-11-01", "2026-11-15", "0");
				// Unbinding first proves the 2 rows after refresh come from a new query with the
				// stored condition.
				Grid(list).DataSource = null;
				Click(list, "刷新");
				Assert.Equal(2, Grid(list).RowCount);
			}
		}

		[Fact]
		public void OkWithEmptyRequiredInputNamesItAndKeepsTheDialogOpen()
		{
			using (KQ_LeaveAnsQc qc = new KQ_LeaveAnsQc())
			{
				qc.Show();
				Fill(qc, "2026-11-01", "", "0");
				// ShownMessage is needed because the warning box is modal and would otherwise
				// block PerformClick.
				Assert.Equal("请输入结束日期", ShownMessage(() => ((Button)Find(qc, "OkButton")).PerformClick()));
				Assert.True(qc.Visible);
				Assert.Null(qc.QueryCondition);
			}
		}

		[Fact]
		public void DefaultRestoresTheSavedSettings()
		{
			using (KQ_LeaveAnsQc qc = new KQ_LeaveAnsQc())
			{
				qc.Show();
				// Every input is moved off its default first, so each assert proves that input was
				// reset.
				Fill(qc, "2026-11-01", "2026-11-30", "1", "年假");
				((Button)Find(qc, "DefaultButton")).PerformClick();
				Assert.Equal("", Find(qc, "BeginDate").Text);
				Assert.Equal(0, ((ComboBox)Find(qc, "LeaveType")).SelectedIndex);
				Assert.Equal("0", Find(qc, "Type").Controls.Cast<RadioButton>().Single(r => r.Checked).Tag);
			}
		}

		[Fact]
		public void F1ShowsEachToolbarButtonWithItsToolTip()
		{
			using (KQ_LeaveAnsList list = Open())
			{
				// Mono's SendKeys, which 帮助 uses, needs a window manager and sends {F1} as P.
				Message key = Message.Create(Grid(list).Handle, 0x100, (IntPtr)Keys.F1, IntPtr.Zero);
				// The raw key-down message built above goes through the grid's key handling. With
				// KeyPreview on, the form's OnKeyDown sees it first.
				string help = ShownMessage(() => typeof(Control).GetMethod("ProcessKeyMessage", Hidden).Invoke(Grid(list), new object[] { key }));
				Assert.Contains("查询\t录入查询条件", help);
				Assert.Contains("帮助\t系统帮助信息(F1)", help);
			}
		}

		[Fact]
		public void ExitClosesTheScreen()
		{
			KQ_LeaveAnsList list = Open();
			// No using block here: the exit button must close and dispose the form on its own.
			Click(list, "退出");
			Assert.True(list.IsDisposed);
		}

		[Fact]
		public void ServerErrorShowsItsMessageAndKeepsTheGrid()
		{
			using (KQ_LeaveAnsList list = Open())
			{
				Query(() => Click(list, "查询"), "2026-11-01", "2026-11-30", "0");
				// ShownMessage wraps the whole Query, so its timer is already running when the
				// server's error box opens after OK. The slash-separated begin date is what the
				// server rejects.
				string message = ShownMessage(() => Query(() => Click(list, "查询"), "2026/11/01", "2026-11-30", "0"));
				Assert.Equal("日期应为 yyyy-MM-dd", message);
				Assert.Equal(4, Grid(list).RowCount);
			}
		}

		[Fact]
		public void CallerConditionQueriesOnLoadWithoutDialog()
		{
			DataSet condition = new DataSet();
			DataTable dt = condition.Tables.Add("QueryCondition");
			dt.Columns.Add("Name");
			dt.Columns.Add("Value");
			dt.Rows.Add("BeginDate", "2026-10-01");
			dt.Rows.Add("EndDate", "2026-10-31");
			using (KQ_LeaveAnsList list = new KQ_LeaveAnsList())
			{
				// Both are set before Show, so loading queries with the caller's condition at
				// once. Activation afterwards must open no dialog.
				list.QueryCondition = condition;
				list.ShowFormQuery = true;
				list.Show();
				Assert.Equal(2, Grid(list).RowCount);
				Assert.Null(OpenedDialog(() => Activate(list)));
			}
		}
	}
}
