using System;
using System.ComponentModel;
using System.Windows.Forms;
using miriRexNET;

namespace dortaTia
{
	/// <summary>
	/// The reader's less common settings. Update(true) loads them from the reader before the dialog
	/// shows; on OK, Update(false) puts them back, so Cancel leaves the reader untouched.
	/// </summary>
	public class AdvancedSettings : System.Windows.Forms.Form
	{
		public System.Windows.Forms.NumericUpDown maxTouching;
		public System.Windows.Forms.CheckBox keepRatio;
		public System.Windows.Forms.NumericUpDown dotFraction;
		public System.Windows.Forms.NumericUpDown gapFraction;
		public System.Windows.Forms.NumericUpDown jitterX;
		public System.Windows.Forms.NumericUpDown jitterY;
		public System.Windows.Forms.CheckBox alignChars;
		public System.Windows.Forms.NumericUpDown masking;
		public System.Windows.Forms.NumericUpDown splitRows;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;

		public AdvancedSettings()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null)
				components.Dispose ();
			base.Dispose (disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.maxTouching = new System.Windows.Forms.NumericUpDown();
			this.keepRatio = new System.Windows.Forms.CheckBox();
			this.dotFraction = new System.Windows.Forms.NumericUpDown();
			this.gapFraction = new System.Windows.Forms.NumericUpDown();
			this.jitterX = new System.Windows.Forms.NumericUpDown();
			this.jitterY = new System.Windows.Forms.NumericUpDown();
			this.alignChars = new System.Windows.Forms.CheckBox();
			this.masking = new System.Windows.Forms.NumericUpDown();
			this.splitRows = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.ok = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.maxTouching)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dotFraction)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gapFraction)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.jitterX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.jitterY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.masking)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitRows)).BeginInit();
			this.SuspendLayout();
			// 
			// maxTouching
			// 
			this.maxTouching.Location = new System.Drawing.Point(12, 12);
			this.maxTouching.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.maxTouching.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.maxTouching.Name = "maxTouching";
			this.maxTouching.Size = new System.Drawing.Size(48, 20);
			this.maxTouching.TabIndex = 0;
			this.maxTouching.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.toolTip1.SetToolTip(this.maxTouching, "The most characters that may touch each other; 1 splits none");
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(68, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 16);
			this.label1.Text = "Max Touching";
			// 
			// dotFraction
			// 
			this.dotFraction.DecimalPlaces = 2;
			this.dotFraction.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
			this.dotFraction.Location = new System.Drawing.Point(12, 40);
			this.dotFraction.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.dotFraction.Name = "dotFraction";
			this.dotFraction.Size = new System.Drawing.Size(48, 20);
			this.dotFraction.TabIndex = 1;
			this.toolTip1.SetToolTip(this.dotFraction, "Smallest blob kept as a character, as a fraction of the character size");
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(68, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 16);
			this.label2.Text = "Dot Fraction";
			// 
			// gapFraction
			// 
			this.gapFraction.DecimalPlaces = 2;
			this.gapFraction.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
			this.gapFraction.Location = new System.Drawing.Point(12, 68);
			this.gapFraction.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.gapFraction.Name = "gapFraction";
			this.gapFraction.Size = new System.Drawing.Size(48, 20);
			this.gapFraction.TabIndex = 2;
			this.toolTip1.SetToolTip(this.gapFraction, "Usual spacing between characters, as a fraction of the character width");
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(68, 70);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 16);
			this.label3.Text = "Gap Fraction";
			// 
			// jitterX
			// 
			this.jitterX.Location = new System.Drawing.Point(12, 96);
			this.jitterX.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
			this.jitterX.Name = "jitterX";
			this.jitterX.Size = new System.Drawing.Size(48, 20);
			this.jitterX.TabIndex = 3;
			this.toolTip1.SetToolTip(this.jitterX, "Horizontal shift allowed when matching a character");
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(68, 98);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(120, 16);
			this.label4.Text = "Jitter X";
			// 
			// jitterY
			// 
			this.jitterY.Location = new System.Drawing.Point(12, 124);
			this.jitterY.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
			this.jitterY.Name = "jitterY";
			this.jitterY.Size = new System.Drawing.Size(48, 20);
			this.jitterY.TabIndex = 4;
			this.toolTip1.SetToolTip(this.jitterY, "Vertical shift allowed when matching a character");
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(68, 126);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(120, 16);
			this.label5.Text = "Jitter Y";
			// 
			// masking
			// 
			this.masking.Location = new System.Drawing.Point(12, 152);
			this.masking.Name = "masking";
			this.masking.Size = new System.Drawing.Size(48, 20);
			this.masking.TabIndex = 5;
			this.toolTip1.SetToolTip(this.masking, "Size of the background cleanup, wider than the strokes; 0 disables it");
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(68, 154);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(120, 16);
			this.label6.Text = "Masking";
			// 
			// splitRows
			// 
			this.splitRows.Location = new System.Drawing.Point(12, 180);
			this.splitRows.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.splitRows.Name = "splitRows";
			this.splitRows.Size = new System.Drawing.Size(48, 20);
			this.splitRows.TabIndex = 6;
			this.toolTip1.SetToolTip(this.splitRows, "The exact number of touching text lines to split; 0 disables it");
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(68, 182);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(120, 16);
			this.label7.Text = "Split Rows";
			// 
			// keepRatio
			// 
			this.keepRatio.Location = new System.Drawing.Point(12, 206);
			this.keepRatio.Name = "keepRatio";
			this.keepRatio.Size = new System.Drawing.Size(176, 24);
			this.keepRatio.TabIndex = 7;
			this.keepRatio.Text = "Keep Ratio";
			this.toolTip1.SetToolTip(this.keepRatio, "When guessing the character size, keep its aspect ratio");
			// 
			// alignChars
			// 
			this.alignChars.Location = new System.Drawing.Point(12, 230);
			this.alignChars.Name = "alignChars";
			this.alignChars.Size = new System.Drawing.Size(176, 24);
			this.alignChars.TabIndex = 8;
			this.alignChars.Text = "Align Characters";
			this.toolTip1.SetToolTip(this.alignChars, "Give the characters of a row the same top and bottom");
			// 
			// ok
			// 
			this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ok.Location = new System.Drawing.Point(12, 264);
			this.ok.Name = "ok";
			this.ok.Size = new System.Drawing.Size(80, 24);
			this.ok.TabIndex = 9;
			this.ok.Text = "OK";
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Location = new System.Drawing.Point(108, 264);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(80, 24);
			this.cancel.TabIndex = 10;
			this.cancel.Text = "Cancel";
			// 
			// AdvancedSettings
			// 
			this.AcceptButton = this.ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(200, 300);
			this.Controls.Add(this.maxTouching);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.dotFraction);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.gapFraction);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.jitterX);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.jitterY);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.masking);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.splitRows);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.keepRatio);
			this.Controls.Add(this.alignChars);
			this.Controls.Add(this.ok);
			this.Controls.Add(this.cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AdvancedSettings";
			this.ShowInTaskbar = false;
			this.Text = "Advanced Settings";
			((System.ComponentModel.ISupportInitialize)(this.maxTouching)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dotFraction)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gapFraction)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.jitterX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.jitterY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.masking)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.splitRows)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Input true puts the reader's settings into the controls, false the reverse.
		/// </summary>
		public void Update (bool Input)
		{
			CharReader	Reader = Form1.Reader;
			if (Input)
			{
				maxTouching.Value	= Form1.Clamp (maxTouching, Reader.MaxTouching);
				keepRatio.Checked	= Reader.KeepRatio;
				dotFraction.Value	= Form1.Clamp (dotFraction, Reader.DotFraction);
				gapFraction.Value	= Form1.Clamp (gapFraction, Reader.GapFraction);
				jitterX.Value		= Form1.Clamp (jitterX, Reader.JitterX);
				jitterY.Value		= Form1.Clamp (jitterY, Reader.JitterY);
				alignChars.Checked	= Reader.AlignChars;
				masking.Value		= Form1.Clamp (masking, Reader.Masking);
				splitRows.Value		= Form1.Clamp (splitRows, Reader.SplitRows);
			}
			else
			{
				Reader.MaxTouching	= (int) maxTouching.Value;
				Reader.KeepRatio	= keepRatio.Checked;
				Reader.DotFraction	= (double) dotFraction.Value;
				Reader.GapFraction	= (double) gapFraction.Value;
				Reader.JitterX		= (int) jitterX.Value;
				Reader.JitterY		= (int) jitterY.Value;
				Reader.AlignChars	= alignChars.Checked;
				Reader.Masking		= (int) masking.Value;
				Reader.SplitRows	= (int) splitRows.Value;
			}
		}
	}
}
