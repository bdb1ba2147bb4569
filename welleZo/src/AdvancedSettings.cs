namespace welleZo
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// The aligners that Reset Reference places: a number of them on the most distinctive spots, or
	/// an array of columns and rows when Array is checked.
	/// </summary>
	public class AdvancedSettings : Form
	{
		private Button buttonOK;

		private Button buttonCancel;

		/// <summary>
		/// Public so the main form can read the choices after ShowDialog returns, and relabel the
		/// controls when Array changes.
		/// </summary>
		public CheckBox checkBoxArray;

		public Label labelNumber;

		public NumericUpDown numericUpDownNumber;

		public Label labelRows;

		public NumericUpDown numericUpDownRows;

		public AdvancedSettings() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBoxArray = new System.Windows.Forms.CheckBox();
			this.labelNumber = new System.Windows.Forms.Label();
			this.numericUpDownNumber = new System.Windows.Forms.NumericUpDown();
			this.labelRows = new System.Windows.Forms.Label();
			this.numericUpDownRows = new System.Windows.Forms.NumericUpDown();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRows)).BeginInit();
			this.SuspendLayout();
			// 
			// checkBoxArray
			// 
			this.checkBoxArray.AutoSize = true;
			this.checkBoxArray.Location = new System.Drawing.Point(20, 16);
			this.checkBoxArray.Name = "checkBoxArray";
			this.checkBoxArray.Size = new System.Drawing.Size(50, 17);
			this.checkBoxArray.TabIndex = 0;
			this.checkBoxArray.Text = "Array";
			this.checkBoxArray.UseVisualStyleBackColor = true;
			// 
			// labelNumber
			// 
			this.labelNumber.AutoSize = true;
			this.labelNumber.Location = new System.Drawing.Point(20, 48);
			this.labelNumber.Name = "labelNumber";
			this.labelNumber.Size = new System.Drawing.Size(44, 13);
			this.labelNumber.TabIndex = 1;
			this.labelNumber.Text = "Number";
			// 
			// numericUpDownNumber
			// 
			this.numericUpDownNumber.Location = new System.Drawing.Point(90, 46);
			this.numericUpDownNumber.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
			this.numericUpDownNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownNumber.Name = "numericUpDownNumber";
			this.numericUpDownNumber.Size = new System.Drawing.Size(53, 20);
			this.numericUpDownNumber.TabIndex = 2;
			this.numericUpDownNumber.Value = new decimal(new int[] { 2, 0, 0, 0 });
			// 
			// labelRows
			// 
			this.labelRows.AutoSize = true;
			this.labelRows.Location = new System.Drawing.Point(20, 78);
			this.labelRows.Name = "labelRows";
			this.labelRows.Size = new System.Drawing.Size(34, 13);
			this.labelRows.TabIndex = 3;
			this.labelRows.Text = "Rows";
			this.labelRows.Visible = false;
			// 
			// numericUpDownRows
			// 
			this.numericUpDownRows.Location = new System.Drawing.Point(90, 76);
			this.numericUpDownRows.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
			this.numericUpDownRows.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownRows.Name = "numericUpDownRows";
			this.numericUpDownRows.Size = new System.Drawing.Size(53, 20);
			this.numericUpDownRows.TabIndex = 4;
			this.numericUpDownRows.Value = new decimal(new int[] { 2, 0, 0, 0 });
			this.numericUpDownRows.Visible = false;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(20, 112);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(60, 24);
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(90, 112);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(60, 24);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			// 
			// AdvancedSettings
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(172, 150);
			this.Controls.Add(this.checkBoxArray);
			this.Controls.Add(this.labelNumber);
			this.Controls.Add(this.numericUpDownNumber);
			this.Controls.Add(this.labelRows);
			this.Controls.Add(this.numericUpDownRows);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AdvancedSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Aligners";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRows)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
