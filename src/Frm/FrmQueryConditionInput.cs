/*
 * Builds one input per InputControls style row that matches InputControlsStylesCode: a drop-down
 * list, a panel of radio buttons or a text box, each captioned and stacked 30 pixels apart.
 * inputRows keeps those rows in order. InputControlResume and CreateQueryConditionString look each
 * input up by the row's Name, so names must be distinct; a repeated name would also repeat a
 * TitleCondition column. CreateQueryConditionString either replaces both QueryCondition and
 * TitleCondition or leaves both as they were. Combo and radio changes are re-raised as the form's
 * own events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Win.Frm
{
	/// <summary>
	/// Base of query-condition dialogs: builds its inputs from the styles of InputControlsStylesCode
	/// and turns them into QueryCondition and TitleCondition.
	/// </summary>
	public class FrmQueryConditionInput : Form
	{
		protected Button OkButton = new Button();
		protected Button DefaultButton = new Button();
		private Panel inputPanel = new Panel();
		/// <summary>
		/// Matching style rows, in the order their inputs were built; their count sets where the
		/// next input goes.
		/// </summary>
		private List<DataRow> inputRows = new List<DataRow>();

		public string InputControlsStylesCode { get; set; }
		public bool StateExplain { get; set; }
		public DataSet QueryCondition { get; private set; }
		public DataSet TitleCondition { get; private set; }

		public event EventHandler InputComboBoxSelectedIndexChanged;
		public event EventHandler RadioButtonCheckedChanged;

		public FrmQueryConditionInput()
		{
			OkButton.Text = "确定";
			DefaultButton.Text = "默认";
			// AcceptButton makes Enter click OkButton from any input.
			AcceptButton = OkButton;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(inputPanel);
			Controls.Add(OkButton);
			Controls.Add(DefaultButton);
		}

		public string QcInputGridName
		{
			get { return inputPanel.Name; }
			set { inputPanel.Name = value; }
		}

		/// <summary>
		/// Builds a caption and an input per style row, then restores the saved settings.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// The panel takes the client area except a 40-pixel strip at the bottom. The two
			// 75-pixel buttons sit there, right-aligned 85 pixels apart.
			inputPanel.SetBounds(0, 0, ClientSize.Width, ClientSize.Height - 40);
			OkButton.SetBounds(ClientSize.Width - 170, ClientSize.Height - 33, 75, 25);
			DefaultButton.SetBounds(ClientSize.Width - 85, ClientSize.Height - 33, 75, 25);
			foreach (DataRow dr in StaticVariable.InputControlsStyles.Tables["InputControls"].Rows)
			{
				if (dr["StylesCode"].ToString() != InputControlsStylesCode)
					continue;
				// Inputs go down the panel: the first at y = 10, the second at 40, the third at
				// 70.
				int y = 10 + inputRows.Count * 30;
				// Items is a comma-separated list, and an empty Items gives one empty item. For
				// radio rows each item is tag:text, so an item 0:Detail gives Tag 0 and the label
				// Detail.
				string[] items = dr["Items"].ToString().Split(',');
				Control input;
				switch (dr["ControlType"].ToString())
				{
					case "ComboBox":
						ComboBox combo = new ComboBox();
						combo.DropDownStyle = ComboBoxStyle.DropDownList;
						combo.Items.AddRange(items);
						// The lambda re-raises the form's event with the combo as sender. The ?.
						// skips the call when nothing has subscribed.
						combo.SelectedIndexChanged += (sender, args) => InputComboBoxSelectedIndexChanged?.Invoke(sender, args);
						input = combo;
						break;
					case "RadioButton":
						input = new Panel();
						for (int n = 0; n < items.Length; n++)
						{
							string[] item = items[n].Split(':');
							RadioButton radio = new RadioButton();
							// Tag holds the value that goes into the condition; Text is only the
							// label the user sees.
							radio.Tag = item[0];
							radio.Text = item[1];
							radio.SetBounds(n * 80, 0, 75, 24);
							radio.CheckedChanged += (sender, args) => RadioButtonCheckedChanged?.Invoke(sender, args);
							input.Controls.Add(radio);
						}
						break;
					default:
						input = new TextBox();
						break;
				}
				// The style row's Name becomes the key both for finding the input later and for
				// naming its condition.
				input.Name = dr["Name"].ToString();
				input.SetBounds(100, y, 200, 24);
				Label caption = new Label();
				caption.Text = dr["Caption"].ToString();
				caption.SetBounds(10, y + 4, 85, 20);
				inputPanel.Controls.Add(caption);
				inputPanel.Controls.Add(input);
				inputRows.Add(dr);
			}
			// Setting the defaults here can raise the forwarded combo and radio events while the
			// form is still loading.
			InputControlResume();
			base.OnLoad(e);
		}

		/// <summary>
		/// Puts every input back to its saved setting, the style row's DefaultValue.
		/// </summary>
		public void InputControlResume()
		{
			foreach (DataRow dr in inputRows)
			{
				Control input = inputPanel.Controls[dr["Name"].ToString()];
				string value = dr["DefaultValue"].ToString();
				// A value missing from the list makes IndexOf return -1, which clears the
				// selection. In a radio panel only the button whose Tag equals the value is
				// checked, so an unknown value leaves none checked.
				if (input is ComboBox combo)
					combo.SelectedIndex = combo.Items.IndexOf(value);
				else if (input is Panel)
				{
					foreach (RadioButton radio in input.Controls)
						radio.Checked = radio.Tag.ToString() == value;
				}
				else
					input.Text = value;
			}
		}

		/// <summary>
		/// Reads the inputs into QueryCondition (a Name/Value row each) and TitleCondition (one row, a
		/// column each). A required input left empty is named in a message and gets the focus.
		/// </summary>
		public bool CreateQueryConditionString()
		{
			DataSet condition = new DataSet();
			DataTable dt = condition.Tables.Add("QueryCondition");
			dt.Columns.Add("Name");
			dt.Columns.Add("Value");
			DataSet title = new DataSet();
			DataTable titleTable = title.Tables.Add("QueryCondition");
			DataRow titleRow = titleTable.Rows.Add();
			foreach (DataRow dr in inputRows)
			{
				string name = dr["Name"].ToString();
				Control input = inputPanel.Controls[name];
				// For a drop-down list, Text is the selected item's text, or empty when nothing is
				// selected. A radio panel's value comes from the checked button's Tag instead.
				string value = input.Text.Trim();
				if (input is Panel)
				{
					value = "";
					foreach (RadioButton radio in input.Controls)
					{
						if (radio.Checked)
							value = radio.Tag.ToString();
					}
				}
				// Required holds the text 1 for mandatory inputs. The first empty one in display
				// order stops the call before QueryCondition or TitleCondition changes.
				if (value == "" && dr["Required"].ToString() == "1")
				{
					MessageWindow.Show("请输入" + dr["Caption"], StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					input.Focus();
					return false;
				}
				// For example, an input named EmployeeCode holding E01 adds the row (EmployeeCode,
				// E01) here. It also adds an EmployeeCode column holding E01 to the single
				// TitleCondition row.
				dt.Rows.Add(name, value);
				// TitleCondition's table is also named QueryCondition. The column is added after
				// its row already exists, so the row gets its value on the next line.
				titleTable.Columns.Add(name);
				titleRow[name] = value;
			}
			QueryCondition = condition;
			TitleCondition = title;
			return true;
		}
	}
}
