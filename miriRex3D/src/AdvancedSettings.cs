/*
 * A fixed-border modal settings dialog whose three option controls are public, so code outside the
 * form can read them. Its OK button returns DialogResult.OK and is also the accept button for
 * Enter.
 */
namespace miriRex3D
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Runtime.ExceptionServices;
	using System.Runtime.InteropServices;

	public class AdvancedSettings : Form
	{
		private Button button1;

		/// <summary>
		/// Static, so one flag is shared by every instance of the dialog.
		/// </summary>
		public static bool Locked;

		private ToolTip toolTip1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		public CheckBox checkBoxUseNormals;

		public CheckBox checkBoxProgressive;

		/// <summary>
		/// Accepts whole values from 1 up to the control's default maximum of 100, and starts at
		/// 20.
		/// </summary>
		public NumericUpDown numericUpDownMaxIterations;

		private Label label1;

		public Panel parentPanel;

		public AdvancedSettings() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// The finally makes base.Dispose(true) run even if releasing components throws.
				// The return skips the later base.Dispose(false).
				try
				{
					this.DisposeComponents();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
		private void DisposeComponents()
		{
			if (components != null)
			{
				components.Dispose();
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Form Designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		public void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.button1 = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.checkBoxUseNormals = new System.Windows.Forms.CheckBox();
			this.checkBoxProgressive = new System.Windows.Forms.CheckBox();
			this.numericUpDownMaxIterations = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxIterations)).BeginInit();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(46, 158);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 24);
			this.button1.TabIndex = 9;
			this.button1.Text = "OK";
			// 
			// checkBoxUseNormals
			// 
			this.checkBoxUseNormals.AutoSize = true;
			this.checkBoxUseNormals.Location = new System.Drawing.Point(46, 23);
			this.checkBoxUseNormals.Name = "checkBoxUseNormals";
			this.checkBoxUseNormals.Size = new System.Drawing.Size(86, 17);
			this.checkBoxUseNormals.TabIndex = 10;
			this.checkBoxUseNormals.Text = "Use Normals";
			this.toolTip1.SetToolTip(this.checkBoxUseNormals, "Match points to the local tangent planes");
			this.checkBoxUseNormals.UseVisualStyleBackColor = true;
			// 
			// checkBoxProgressive
			// 
			this.checkBoxProgressive.AutoSize = true;
			this.checkBoxProgressive.Location = new System.Drawing.Point(46, 58);
			this.checkBoxProgressive.Name = "checkBoxProgressive";
			this.checkBoxProgressive.Size = new System.Drawing.Size(81, 17);
			this.checkBoxProgressive.TabIndex = 11;
			this.checkBoxProgressive.Text = "Progressive";
			this.toolTip1.SetToolTip(this.checkBoxProgressive, "Accelerate by using less points initially");
			this.checkBoxProgressive.UseVisualStyleBackColor = true;
			// 
			// numericUpDownMaxIterations
			// 
			this.numericUpDownMaxIterations.Location = new System.Drawing.Point(46, 94);
			this.numericUpDownMaxIterations.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownMaxIterations.Name = "numericUpDownMaxIterations";
			this.numericUpDownMaxIterations.Size = new System.Drawing.Size(52, 20);
			this.numericUpDownMaxIterations.TabIndex = 12;
			this.toolTip1.SetToolTip(this.numericUpDownMaxIterations, "Number of pose improvement steps");
			this.numericUpDownMaxIterations.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(104, 96);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(73, 13);
			this.label1.TabIndex = 13;
			this.label1.Text = "Max Iterations";
			// 
			// AdvancedSettings
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(189, 208);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.numericUpDownMaxIterations);
			this.Controls.Add(this.checkBoxProgressive);
			this.Controls.Add(this.checkBoxUseNormals);
			this.Controls.Add(this.button1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AdvancedSettings";
			this.Text = "Inspection Settings";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxIterations)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public void Update([MarshalAs(UnmanagedType.U1)] bool Input)
		{
			// When Input is true, Locked is set and then cleared at once. When it is false,
			// nothing changes.
			if (Input)
			{
				AdvancedSettings.Locked = true;
				AdvancedSettings.Locked = false;
			}
		}
	}
}
