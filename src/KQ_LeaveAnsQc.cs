using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.KQ
{
	public partial class KQ_LeaveAnsQc : FrmQueryConditionInput
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Query-condition dialog. The caller reads QueryCondition after ShowDialog returns.
		/// </summary>
		public KQ_LeaveAnsQc()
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
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			// 
			// DefaultButton
			// 
			this.DefaultButton.Name = "DefaultButton";
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			// 
			// OkButton
			// 
			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// KQ_LeaveAnsQc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.InputControlsStylesCode = "KQ_LeaveAnsQc";
			this.Name = "KQ_LeaveAnsQc";
			this.QcInputGridName = "QcInputGrid";
			this.StateExplain = false;
			this.InputComboBoxSelectedIndexChanged += new System.EventHandler(this.KQ_LeaveAnsQc_InputComboBoxSelectedIndexChanged);
			this.Load += new System.EventHandler(this.KQ_LeaveAnsQc_Load);
			this.RadioButtonCheckedChanged += new System.EventHandler(this.KQ_LeaveAnsQc_RadioButtonCheckedChanged);

		}
		#endregion


        /// <summary>
        /// 读取设置信息的按钮响应
        /// </summary>
        private void DefaultButton_Click(object sender, System.EventArgs e)
        {
            // Restores the input controls from the saved settings.
            this.InputControlResume();
        }

        /// <summary>
        /// OK按钮
        /// </summary>
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // The dialog stays open while the condition string cannot be built, so the user can
            // correct the input. Only success closes it.
            if (this.CreateQueryConditionString())
                this.Close();

        }

        private void KQ_LeaveAnsQc_InputComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        private void KQ_LeaveAnsQc_Load(object sender, System.EventArgs e)
        {

        }

        private void KQ_LeaveAnsQc_RadioButtonCheckedChanged(object sender, System.EventArgs e)
        {

        }
    }
}
