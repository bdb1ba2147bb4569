/*
 * A dialog holds two sets of edge-detection parameters, one for a gauge's first edge and one for
 * its second. Each set has polarity boxes, a minimum step, a minimum slope and a maximum span (0
 * to 255 each), and a four-way choice of which found edge to return. Changing most settings sets
 * Module1.ForceProcess and refreshes parentPanel, so parentPanel must be assigned before the user
 * touches the form. "Same" boxes copy first-edge values into the second set, and Apply later
 * copies every control's value onto a SnakeGauge.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace solveVio
{
	public partial class AdvancedSettings : Form
	{
		private System.Windows.Forms.GroupBox groupBox1;

		private System.Windows.Forms.Label label7;

		private System.Windows.Forms.CheckBox checkBoxFalling;

		private System.Windows.Forms.NumericUpDown numericUpDownMinSlope;

		private System.Windows.Forms.NumericUpDown numericUpDownMaxSpan;

		private System.Windows.Forms.CheckBox checkBoxRaising;

		private System.Windows.Forms.Label label3;

		private System.Windows.Forms.Label label20;

		private System.Windows.Forms.NumericUpDown numericUpDownMinStep;

		private System.Windows.Forms.Button button1;

		private System.Windows.Forms.ToolTip toolTip1;

		private System.Windows.Forms.RadioButton radioButtonBestSpan;

		private System.Windows.Forms.RadioButton radioButtonBestSlope;

		private System.Windows.Forms.RadioButton radioButtonBestStep;

		public System.Windows.Forms.GroupBox groupBox2;

		private System.Windows.Forms.RadioButton radioButtonBestSpan2;

		private System.Windows.Forms.RadioButton radioButtonBestSlope2;

		private System.Windows.Forms.RadioButton radioButtonBestStep2;

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.CheckBox checkBoxFalling2;

		private System.Windows.Forms.NumericUpDown numericUpDownMinSlope2;

		private System.Windows.Forms.NumericUpDown numericUpDownMaxSpan2;

		private System.Windows.Forms.CheckBox checkBoxRaising2;

		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.Label label4;

		private System.Windows.Forms.NumericUpDown numericUpDownMinStep2;

		private System.Windows.Forms.CheckBox checkBoxSameSelection;

		private System.Windows.Forms.CheckBox checkBoxSameSpan;

		private System.Windows.Forms.CheckBox checkBoxSameSlope;

		private System.Windows.Forms.CheckBox checkBoxSameStep;

		private System.Windows.Forms.RadioButton radioButtonOverCenter;

		private System.Windows.Forms.RadioButton radioButtonOverCenter2;

		private IContainer components;

		public System.Windows.Forms.Panel parentPanel;

		/// <summary>
		/// Marks a selection change made by code rather than by the user, so the second-edge radio
		/// handlers skip clearing the Same selection box. It is static, so all instances of this
		/// form share it.
		/// </summary>
		public static bool Locked = false;

		public AdvancedSettings()
		{
			bool initialized = false;
			try
			{
				this.InitializeComponent();
				initialized = true;
			}
			finally
			{
				// If InitializeComponent throws, the partly built form is disposed here and the
				// exception still propagates to the caller.
				if (!initialized)
				{
					base.Dispose(true);
				}
			}
		}

		private void DisposeComponents()
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}

		/// <summary>
		/// Each control's initial Checked value is set before its event handler is attached, so no
		/// handler runs here and a null parentPanel is harmless during construction.
		/// </summary>
		public void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButtonOverCenter = new System.Windows.Forms.RadioButton();
			this.radioButtonBestSpan = new System.Windows.Forms.RadioButton();
			this.radioButtonBestSlope = new System.Windows.Forms.RadioButton();
			this.radioButtonBestStep = new System.Windows.Forms.RadioButton();
			this.label7 = new System.Windows.Forms.Label();
			this.checkBoxFalling = new System.Windows.Forms.CheckBox();
			this.numericUpDownMinSlope = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownMaxSpan = new System.Windows.Forms.NumericUpDown();
			this.checkBoxRaising = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.numericUpDownMinStep = new System.Windows.Forms.NumericUpDown();
			this.button1 = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.radioButtonOverCenter2 = new System.Windows.Forms.RadioButton();
			this.checkBoxSameSelection = new System.Windows.Forms.CheckBox();
			this.checkBoxSameSpan = new System.Windows.Forms.CheckBox();
			this.checkBoxSameSlope = new System.Windows.Forms.CheckBox();
			this.checkBoxSameStep = new System.Windows.Forms.CheckBox();
			this.radioButtonBestSpan2 = new System.Windows.Forms.RadioButton();
			this.radioButtonBestSlope2 = new System.Windows.Forms.RadioButton();
			this.radioButtonBestStep2 = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBoxFalling2 = new System.Windows.Forms.CheckBox();
			this.numericUpDownMinSlope2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownMaxSpan2 = new System.Windows.Forms.NumericUpDown();
			this.checkBoxRaising2 = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.numericUpDownMinStep2 = new System.Windows.Forms.NumericUpDown();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.numericUpDownMinSlope).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.numericUpDownMaxSpan).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.numericUpDownMinStep).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.numericUpDownMinSlope2).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.numericUpDownMaxSpan2).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.numericUpDownMinStep2).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButtonOverCenter);
			this.groupBox1.Controls.Add(this.radioButtonBestSpan);
			this.groupBox1.Controls.Add(this.radioButtonBestSlope);
			this.groupBox1.Controls.Add(this.radioButtonBestStep);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.checkBoxFalling);
			this.groupBox1.Controls.Add(this.numericUpDownMinSlope);
			this.groupBox1.Controls.Add(this.numericUpDownMaxSpan);
			this.groupBox1.Controls.Add(this.checkBoxRaising);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label20);
			this.groupBox1.Controls.Add(this.numericUpDownMinStep);
			this.groupBox1.Location = new System.Drawing.Point(14, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(158, 264);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Edge Parameters";
			this.toolTip1.SetToolTip(this.groupBox1, "Reserved to solve harder cases");
			// 
			// radioButtonOverCenter
			// 
			this.radioButtonOverCenter.AutoSize = true;
			this.radioButtonOverCenter.Location = new System.Drawing.Point(21, 239);
			this.radioButtonOverCenter.Name = "radioButtonOverCenter";
			this.radioButtonOverCenter.Size = new System.Drawing.Size(56, 17);
			this.radioButtonOverCenter.TabIndex = 31;
			this.radioButtonOverCenter.Text = "Center";
			this.toolTip1.SetToolTip(this.radioButtonOverCenter, "Return the edge closest to the center");
			this.radioButtonOverCenter.UseVisualStyleBackColor = true;
			this.radioButtonOverCenter.CheckedChanged += new System.EventHandler(this.radioButtonOverCenter_CheckedChanged);
			// 
			// radioButtonBestSpan
			// 
			this.radioButtonBestSpan.AutoSize = true;
			this.radioButtonBestSpan.Location = new System.Drawing.Point(21, 216);
			this.radioButtonBestSpan.Name = "radioButtonBestSpan";
			this.radioButtonBestSpan.Size = new System.Drawing.Size(74, 17);
			this.radioButtonBestSpan.TabIndex = 30;
			this.radioButtonBestSpan.Text = "Best Span";
			this.toolTip1.SetToolTip(this.radioButtonBestSpan, "Return the edge with the shortest span");
			this.radioButtonBestSpan.UseVisualStyleBackColor = true;
			this.radioButtonBestSpan.CheckedChanged += new System.EventHandler(this.radioButtonBestSpan_CheckedChanged);
			// 
			// radioButtonBestSlope
			// 
			this.radioButtonBestSlope.AutoSize = true;
			this.radioButtonBestSlope.Location = new System.Drawing.Point(21, 193);
			this.radioButtonBestSlope.Name = "radioButtonBestSlope";
			this.radioButtonBestSlope.Size = new System.Drawing.Size(76, 17);
			this.radioButtonBestSlope.TabIndex = 29;
			this.radioButtonBestSlope.Text = "Best Slope";
			this.toolTip1.SetToolTip(this.radioButtonBestSlope, "Return the edge with the largest slope");
			this.radioButtonBestSlope.UseVisualStyleBackColor = true;
			this.radioButtonBestSlope.CheckedChanged += new System.EventHandler(this.radioButtonBestSlope_CheckedChanged);
			// 
			// radioButtonBestStep
			// 
			this.radioButtonBestStep.AutoSize = true;
			this.radioButtonBestStep.Checked = true;
			this.radioButtonBestStep.Location = new System.Drawing.Point(21, 170);
			this.radioButtonBestStep.Name = "radioButtonBestStep";
			this.radioButtonBestStep.Size = new System.Drawing.Size(71, 17);
			this.radioButtonBestStep.TabIndex = 28;
			this.radioButtonBestStep.TabStop = true;
			this.radioButtonBestStep.Text = "Best Step";
			this.toolTip1.SetToolTip(this.radioButtonBestStep, "Return the edge with the largest step");
			this.radioButtonBestStep.UseVisualStyleBackColor = true;
			this.radioButtonBestStep.CheckedChanged += new System.EventHandler(this.radioButtonBestStep_CheckedChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(55, 106);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(92, 16);
			this.label7.TabIndex = 27;
			this.label7.Text = "Minimum Slope";
			this.toolTip1.SetToolTip(this.label7, "Edges with a lower slope are ignored");
			// 
			// checkBoxFalling
			// 
			this.checkBoxFalling.Location = new System.Drawing.Point(6, 44);
			this.checkBoxFalling.Name = "checkBoxFalling";
			this.checkBoxFalling.Size = new System.Drawing.Size(141, 18);
			this.checkBoxFalling.TabIndex = 24;
			this.checkBoxFalling.Text = "Falling (white to black)";
			this.toolTip1.SetToolTip(this.checkBoxFalling, "Select the light to dark edges");
			this.checkBoxFalling.CheckedChanged += new System.EventHandler(this.checkBoxFalling_CheckedChanged);
			// 
			// numericUpDownMinSlope
			// 
			this.numericUpDownMinSlope.Location = new System.Drawing.Point(6, 104);
			this.numericUpDownMinSlope.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
			this.numericUpDownMinSlope.Name = "numericUpDownMinSlope";
			this.numericUpDownMinSlope.Size = new System.Drawing.Size(40, 20);
			this.numericUpDownMinSlope.TabIndex = 26;
			this.toolTip1.SetToolTip(this.numericUpDownMinSlope, "Edges with a lower slope are ignored");
			this.numericUpDownMinSlope.ValueChanged += new System.EventHandler(this.numericUpDownMinSlope_ValueChanged);
			// 
			// numericUpDownMaxSpan
			// 
			this.numericUpDownMaxSpan.Location = new System.Drawing.Point(6, 131);
			this.numericUpDownMaxSpan.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
			this.numericUpDownMaxSpan.Name = "numericUpDownMaxSpan";
			this.numericUpDownMaxSpan.Size = new System.Drawing.Size(40, 20);
			this.numericUpDownMaxSpan.TabIndex = 20;
			this.toolTip1.SetToolTip(this.numericUpDownMaxSpan, "Edges with a longer span are split");
			this.numericUpDownMaxSpan.ValueChanged += new System.EventHandler(this.numericUpDownMaxSpan_ValueChanged);
			// 
			// checkBoxRaising
			// 
			this.checkBoxRaising.Location = new System.Drawing.Point(6, 14);
			this.checkBoxRaising.Name = "checkBoxRaising";
			this.checkBoxRaising.Size = new System.Drawing.Size(141, 24);
			this.checkBoxRaising.TabIndex = 8;
			this.checkBoxRaising.Text = "Raising (black to white)";
			this.toolTip1.SetToolTip(this.checkBoxRaising, "Select the dark to light edges");
			this.checkBoxRaising.CheckedChanged += new System.EventHandler(this.checkBoxRaising_CheckedChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(55, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(92, 16);
			this.label3.TabIndex = 13;
			this.label3.Text = "Minimum Step";
			this.toolTip1.SetToolTip(this.label3, "Edges with a lower step are ignored");
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(55, 132);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(104, 16);
			this.label20.TabIndex = 3;
			this.label20.Text = "Maximum Span";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip1.SetToolTip(this.label20, "Edges with a longer span are split");
			// 
			// numericUpDownMinStep
			// 
			this.numericUpDownMinStep.Location = new System.Drawing.Point(6, 78);
			this.numericUpDownMinStep.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
			this.numericUpDownMinStep.Name = "numericUpDownMinStep";
			this.numericUpDownMinStep.Size = new System.Drawing.Size(40, 20);
			this.numericUpDownMinStep.TabIndex = 12;
			this.toolTip1.SetToolTip(this.numericUpDownMinStep, "Edges with a lower step are ignored");
			this.numericUpDownMinStep.ValueChanged += new System.EventHandler(this.numericUpDownMinStep_ValueChanged);
			// 
			// button1
			// 
			this.button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(153, 284);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 24);
			this.button1.TabIndex = 9;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.radioButtonOverCenter2);
			this.groupBox2.Controls.Add(this.checkBoxSameSelection);
			this.groupBox2.Controls.Add(this.checkBoxSameSpan);
			this.groupBox2.Controls.Add(this.checkBoxSameSlope);
			this.groupBox2.Controls.Add(this.checkBoxSameStep);
			this.groupBox2.Controls.Add(this.radioButtonBestSpan2);
			this.groupBox2.Controls.Add(this.radioButtonBestSlope2);
			this.groupBox2.Controls.Add(this.radioButtonBestStep2);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.checkBoxFalling2);
			this.groupBox2.Controls.Add(this.numericUpDownMinSlope2);
			this.groupBox2.Controls.Add(this.numericUpDownMaxSpan2);
			this.groupBox2.Controls.Add(this.checkBoxRaising2);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.numericUpDownMinStep2);
			this.groupBox2.Location = new System.Drawing.Point(179, 12);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(216, 264);
			this.groupBox2.TabIndex = 10;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "2nd Edge Parameters";
			this.toolTip1.SetToolTip(this.groupBox2, "Reserved to solve hard caseL");
			// 
			// radioButtonOverCenter2
			// 
			this.radioButtonOverCenter2.AutoSize = true;
			this.radioButtonOverCenter2.Location = new System.Drawing.Point(88, 241);
			this.radioButtonOverCenter2.Name = "radioButtonOverCenter2";
			this.radioButtonOverCenter2.Size = new System.Drawing.Size(56, 17);
			this.radioButtonOverCenter2.TabIndex = 32;
			this.radioButtonOverCenter2.Text = "Center";
			this.toolTip1.SetToolTip(this.radioButtonOverCenter2, "Return the edge closest to the center");
			this.radioButtonOverCenter2.UseVisualStyleBackColor = true;
			this.radioButtonOverCenter2.CheckedChanged += new System.EventHandler(this.radioButtonOverCenter2_CheckedChanged);
			// 
			// checkBoxSameSelection
			// 
			this.checkBoxSameSelection.Location = new System.Drawing.Point(6, 200);
			this.checkBoxSameSelection.Name = "checkBoxSameSelection";
			this.checkBoxSameSelection.Size = new System.Drawing.Size(61, 24);
			this.checkBoxSameSelection.TabIndex = 34;
			this.checkBoxSameSelection.Text = "Same";
			this.toolTip1.SetToolTip(this.checkBoxSameSelection, "Second edge like the first");
			this.checkBoxSameSelection.CheckedChanged += new System.EventHandler(this.checkBoxSameSelection_CheckedChanged);
			// 
			// checkBoxSameSpan
			// 
			this.checkBoxSameSpan.Location = new System.Drawing.Point(6, 129);
			this.checkBoxSameSpan.Name = "checkBoxSameSpan";
			this.checkBoxSameSpan.Size = new System.Drawing.Size(61, 24);
			this.checkBoxSameSpan.TabIndex = 33;
			this.checkBoxSameSpan.Text = "Same";
			this.toolTip1.SetToolTip(this.checkBoxSameSpan, "Second edge like the first");
			this.checkBoxSameSpan.CheckedChanged += new System.EventHandler(this.checkBoxSpan_CheckedChanged);
			// 
			// checkBoxSameSlope
			// 
			this.checkBoxSameSlope.Location = new System.Drawing.Point(6, 101);
			this.checkBoxSameSlope.Name = "checkBoxSameSlope";
			this.checkBoxSameSlope.Size = new System.Drawing.Size(61, 24);
			this.checkBoxSameSlope.TabIndex = 32;
			this.checkBoxSameSlope.Text = "Same";
			this.toolTip1.SetToolTip(this.checkBoxSameSlope, "Second edge like the first");
			this.checkBoxSameSlope.CheckedChanged += new System.EventHandler(this.checkBoxSameSlope_CheckedChanged);
			// 
			// checkBoxSameStep
			// 
			this.checkBoxSameStep.Location = new System.Drawing.Point(6, 75);
			this.checkBoxSameStep.Name = "checkBoxSameStep";
			this.checkBoxSameStep.Size = new System.Drawing.Size(61, 24);
			this.checkBoxSameStep.TabIndex = 31;
			this.checkBoxSameStep.Text = "Same";
			this.toolTip1.SetToolTip(this.checkBoxSameStep, "Second edge like the first");
			this.checkBoxSameStep.CheckedChanged += new System.EventHandler(this.checkBoxSameStep_CheckedChanged);
			// 
			// radioButtonBestSpan2
			// 
			this.radioButtonBestSpan2.AutoSize = true;
			this.radioButtonBestSpan2.Location = new System.Drawing.Point(88, 216);
			this.radioButtonBestSpan2.Name = "radioButtonBestSpan2";
			this.radioButtonBestSpan2.Size = new System.Drawing.Size(74, 17);
			this.radioButtonBestSpan2.TabIndex = 30;
			this.radioButtonBestSpan2.Text = "Best Span";
			this.toolTip1.SetToolTip(this.radioButtonBestSpan2, "Return the edge with the shortest span");
			this.radioButtonBestSpan2.UseVisualStyleBackColor = true;
			this.radioButtonBestSpan2.CheckedChanged += new System.EventHandler(this.radioButtonBestSpan2_CheckedChanged);
			// 
			// radioButtonBestSlope2
			// 
			this.radioButtonBestSlope2.AutoSize = true;
			this.radioButtonBestSlope2.Location = new System.Drawing.Point(88, 193);
			this.radioButtonBestSlope2.Name = "radioButtonBestSlope2";
			this.radioButtonBestSlope2.Size = new System.Drawing.Size(76, 17);
			this.radioButtonBestSlope2.TabIndex = 29;
			this.radioButtonBestSlope2.Text = "Best Slope";
			this.toolTip1.SetToolTip(this.radioButtonBestSlope2, "Return the edge with the largest slope");
			this.radioButtonBestSlope2.UseVisualStyleBackColor = true;
			this.radioButtonBestSlope2.CheckedChanged += new System.EventHandler(this.radioButtonBestSlope2_CheckedChanged);
			// 
			// radioButtonBestStep2
			// 
			this.radioButtonBestStep2.AutoSize = true;
			this.radioButtonBestStep2.Checked = true;
			this.radioButtonBestStep2.Location = new System.Drawing.Point(88, 170);
			this.radioButtonBestStep2.Name = "radioButtonBestStep2";
			this.radioButtonBestStep2.Size = new System.Drawing.Size(71, 17);
			this.radioButtonBestStep2.TabIndex = 28;
			this.radioButtonBestStep2.TabStop = true;
			this.radioButtonBestStep2.Text = "Best Step";
			this.toolTip1.SetToolTip(this.radioButtonBestStep2, "Return the edge with the largest step");
			this.radioButtonBestStep2.UseVisualStyleBackColor = true;
			this.radioButtonBestStep2.CheckedChanged += new System.EventHandler(this.radioButtonBestStep2_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(122, 106);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 27;
			this.label1.Text = "Minimum Slope";
			this.toolTip1.SetToolTip(this.label1, "Edges with a lower slope are ignored");
			// 
			// checkBoxFalling2
			// 
			this.checkBoxFalling2.Location = new System.Drawing.Point(73, 44);
			this.checkBoxFalling2.Name = "checkBoxFalling2";
			this.checkBoxFalling2.Size = new System.Drawing.Size(141, 18);
			this.checkBoxFalling2.TabIndex = 24;
			this.checkBoxFalling2.Text = "Falling (white to black)";
			this.toolTip1.SetToolTip(this.checkBoxFalling2, "Select the light to dark edges");
			this.checkBoxFalling2.CheckedChanged += new System.EventHandler(this.checkBoxFalling2_CheckedChanged);
			// 
			// numericUpDownMinSlope2
			// 
			this.numericUpDownMinSlope2.Location = new System.Drawing.Point(73, 104);
			this.numericUpDownMinSlope2.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
			this.numericUpDownMinSlope2.Name = "numericUpDownMinSlope2";
			this.numericUpDownMinSlope2.Size = new System.Drawing.Size(40, 20);
			this.numericUpDownMinSlope2.TabIndex = 26;
			this.toolTip1.SetToolTip(this.numericUpDownMinSlope2, "Edges with a lower slope are ignored");
			// 
			// numericUpDownMaxSpan2
			// 
			this.numericUpDownMaxSpan2.Location = new System.Drawing.Point(73, 131);
			this.numericUpDownMaxSpan2.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
			this.numericUpDownMaxSpan2.Name = "numericUpDownMaxSpan2";
			this.numericUpDownMaxSpan2.Size = new System.Drawing.Size(40, 20);
			this.numericUpDownMaxSpan2.TabIndex = 20;
			this.toolTip1.SetToolTip(this.numericUpDownMaxSpan2, "Edges with a longer span are split");
			// 
			// checkBoxRaising2
			// 
			this.checkBoxRaising2.Location = new System.Drawing.Point(73, 14);
			this.checkBoxRaising2.Name = "checkBoxRaising2";
			this.checkBoxRaising2.Size = new System.Drawing.Size(141, 24);
			this.checkBoxRaising2.TabIndex = 8;
			this.checkBoxRaising2.Text = "Raising (black to white)";
			this.toolTip1.SetToolTip(this.checkBoxRaising2, "Select the dark to light edges");
			this.checkBoxRaising2.CheckedChanged += new System.EventHandler(this.checkBoxRaising2_CheckedChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(122, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 18);
			this.label2.TabIndex = 13;
			this.label2.Text = "Minimum Step";
			this.toolTip1.SetToolTip(this.label2, "Edges with a lower step are ignored");
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(122, 132);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 16);
			this.label4.TabIndex = 3;
			this.label4.Text = "Maximum Span";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip1.SetToolTip(this.label4, "Edges with a longer span are split");
			// 
			// numericUpDownMinStep2
			// 
			this.numericUpDownMinStep2.Location = new System.Drawing.Point(73, 78);
			this.numericUpDownMinStep2.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
			this.numericUpDownMinStep2.Name = "numericUpDownMinStep2";
			this.numericUpDownMinStep2.Size = new System.Drawing.Size(40, 20);
			this.numericUpDownMinStep2.TabIndex = 12;
			this.toolTip1.SetToolTip(this.numericUpDownMinStep2, "Edges with a lower step are ignored");
			// 
			// AdvancedSettings
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(410, 320);
			this.ControlBox = false;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AdvancedSettings";
			this.Text = "Edge Settings";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.numericUpDownMinSlope).EndInit();
			((System.ComponentModel.ISupportInitialize)this.numericUpDownMaxSpan).EndInit();
			((System.ComponentModel.ISupportInitialize)this.numericUpDownMinStep).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.numericUpDownMinSlope2).EndInit();
			((System.ComponentModel.ISupportInitialize)this.numericUpDownMaxSpan2).EndInit();
			((System.ComponentModel.ISupportInitialize)this.numericUpDownMinStep2).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Ticking the box copies the first value once. Later edits of the first control keep it in
		/// step through numericUpDownMinStep_ValueChanged. Unticking leaves the second value as it
		/// was.
		/// </summary>
		private void checkBoxSameStep_CheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxSameStep.Checked)
			{
				this.numericUpDownMinStep2.Value = this.numericUpDownMinStep.Value;
			}
		}

		private void checkBoxSameSlope_CheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxSameSlope.Checked)
			{
				this.numericUpDownMinSlope2.Value = this.numericUpDownMinSlope.Value;
			}
		}

		private void checkBoxSpan_CheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxSameSpan.Checked)
			{
				this.numericUpDownMaxSpan2.Value = this.numericUpDownMaxSpan.Value;
			}
		}

		/// <summary>
		/// Only ticking copies the selection; unticking leaves the second choice unchanged. Each
		/// assignment below fires CheckedChanged on the newly checked second radio and on the one
		/// it unchecks. Without Locked, those handlers would clear this box again, which would
		/// re-enter this handler with Checked false.
		/// </summary>
		private void checkBoxSameSelection_CheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxSameSelection.Checked)
			{
				Locked = true;
				if (this.radioButtonBestStep.Checked)
				{
					this.radioButtonBestStep2.Checked = true;
				}
				if (this.radioButtonBestSlope.Checked)
				{
					this.radioButtonBestSlope2.Checked = true;
				}
				if (this.radioButtonBestSpan.Checked)
				{
					this.radioButtonBestSpan2.Checked = true;
				}
				if (this.radioButtonOverCenter.Checked)
				{
					this.radioButtonOverCenter2.Checked = true;
				}
				Locked = false;
				Module1.ForceProcess = true;
				this.parentPanel.Refresh();
			}
		}

		/// <summary>
		/// A radio group fires CheckedChanged on both the button being checked and the one being
		/// unchecked. The Checked test ensures only the newly chosen button is mirrored, but the
		/// refresh runs for both events.
		/// </summary>
		private void radioButtonBestStep_CheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxSameSelection.Checked)
			{
				Locked = true;
				if (this.radioButtonBestStep.Checked)
				{
					this.radioButtonBestStep2.Checked = true;
				}
				Locked = false;
			}
			Module1.ForceProcess = true;
			this.parentPanel.Refresh();
		}

		private void radioButtonBestSlope_CheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxSameSelection.Checked)
			{
				Locked = true;
				if (this.radioButtonBestSlope.Checked)
				{
					this.radioButtonBestSlope2.Checked = true;
				}
				Locked = false;
			}
			Module1.ForceProcess = true;
			this.parentPanel.Refresh();
		}

		private void radioButtonBestSpan_CheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxSameSelection.Checked)
			{
				Locked = true;
				if (this.radioButtonBestSpan.Checked)
				{
					this.radioButtonBestSpan2.Checked = true;
				}
				Locked = false;
			}
			Module1.ForceProcess = true;
			this.parentPanel.Refresh();
		}

		private void radioButtonOverCenter_CheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxSameSelection.Checked)
			{
				Locked = true;
				if (this.radioButtonOverCenter.Checked)
				{
					this.radioButtonOverCenter2.Checked = true;
				}
				Locked = false;
			}
			Module1.ForceProcess = true;
			this.parentPanel.Refresh();
		}

		/// <summary>
		/// Choosing a second-edge selection by hand breaks the link to the first edge, so the Same
		/// box is cleared. When Locked is set, the change came from mirroring and is ignored.
		/// </summary>
		private void radioButtonBestStep2_CheckedChanged(object sender, EventArgs e)
		{
			if (!Locked)
			{
				this.checkBoxSameSelection.Checked = false;
				Module1.ForceProcess = true;
				this.parentPanel.Refresh();
			}
		}

		private void radioButtonBestSlope2_CheckedChanged(object sender, EventArgs e)
		{
			if (!Locked)
			{
				this.checkBoxSameSelection.Checked = false;
				Module1.ForceProcess = true;
				this.parentPanel.Refresh();
			}
		}

		private void radioButtonBestSpan2_CheckedChanged(object sender, EventArgs e)
		{
			if (!Locked)
			{
				this.checkBoxSameSelection.Checked = false;
				Module1.ForceProcess = true;
				this.parentPanel.Refresh();
			}
		}

		private void radioButtonOverCenter2_CheckedChanged(object sender, EventArgs e)
		{
			if (!Locked)
			{
				this.checkBoxSameSelection.Checked = false;
				Module1.ForceProcess = true;
				this.parentPanel.Refresh();
			}
		}

		/// <summary>
		/// Hiding instead of closing keeps the form and its control values alive, so Apply can
		/// still read them and the dialog can be shown again.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			this.Visible = false;
		}

		/// <summary>
		/// Locked is held during the copy, matching how the other first-edge value handlers guard
		/// their copies.
		/// </summary>
		private void numericUpDownMinStep_ValueChanged(object sender, EventArgs e)
		{
			if (this.checkBoxSameStep.Checked)
			{
				Locked = true;
				this.numericUpDownMinStep2.Value = this.numericUpDownMinStep.Value;
				Locked = false;
			}
			Module1.ForceProcess = true;
			this.parentPanel.Refresh();
		}

		private void numericUpDownMinSlope_ValueChanged(object sender, EventArgs e)
		{
			Locked = true;
			if (this.checkBoxSameSlope.Checked)
			{
				this.numericUpDownMinSlope2.Value = this.numericUpDownMinSlope.Value;
			}
			Locked = false;
			Module1.ForceProcess = true;
			this.parentPanel.Refresh();
		}

		private void numericUpDownMaxSpan_ValueChanged(object sender, EventArgs e)
		{
			Locked = true;
			if (this.checkBoxSameSpan.Checked)
			{
				this.numericUpDownMaxSpan2.Value = this.numericUpDownMaxSpan.Value;
			}
			Locked = false;
			Module1.ForceProcess = true;
			this.parentPanel.Refresh();
		}

		/// <summary>
		/// A polarity takes effect at the next processing, which the repaint of the image runs.
		/// </summary>
		private void checkBoxRaising_CheckedChanged(object sender, EventArgs e)
		{
			Module1.ForceProcess = true;
			this.parentPanel.Refresh();
		}

		private void checkBoxFalling_CheckedChanged(object sender, EventArgs e)
		{
			Module1.ForceProcess = true;
			this.parentPanel.Refresh();
		}

		private void checkBoxRaising2_CheckedChanged(object sender, EventArgs e)
		{
			Module1.ForceProcess = true;
			this.parentPanel.Refresh();
		}

		private void checkBoxFalling2_CheckedChanged(object sender, EventArgs e)
		{
			Module1.ForceProcess = true;
			this.parentPanel.Refresh();
		}

		/// <summary>
		/// Sets the first and second edge parameters of a gauge from the dialog; with no polarity
		/// ticked, edges of both polarities are taken.
		/// </summary>
		internal void Apply(miriRexNET.SnakeGauge Gauge)
		{
			// Each ticked box contributes one flag, so ticking both gives Raising | Falling.
			Gauge.Polarity = (this.checkBoxRaising.Checked ? miriRexNET.Polarities.Raising : 0) | (this.checkBoxFalling.Checked ? miriRexNET.Polarities.Falling : 0);
			// The NumericUpDown controls use the default zero decimal places and minimum, with a
			// maximum of 255, so each cast gives an int from 0 to 255.
			Gauge.MinimumStep = (int)this.numericUpDownMinStep.Value;
			Gauge.MinimumSlope = (int)this.numericUpDownMinSlope.Value;
			Gauge.MaximumSpan = (int)this.numericUpDownMaxSpan.Value;
			Gauge.Selection = Selection(this.radioButtonBestStep, this.radioButtonBestSlope, this.radioButtonBestSpan);
			Gauge.Polarity2 = (this.checkBoxRaising2.Checked ? miriRexNET.Polarities.Raising : 0) | (this.checkBoxFalling2.Checked ? miriRexNET.Polarities.Falling : 0);
			Gauge.MinimumStep2 = (int)this.numericUpDownMinStep2.Value;
			Gauge.MinimumSlope2 = (int)this.numericUpDownMinSlope2.Value;
			Gauge.MaximumSpan2 = (int)this.numericUpDownMaxSpan2.Value;
			Gauge.Selection2 = Selection(this.radioButtonBestStep2, this.radioButtonBestSlope2, this.radioButtonBestSpan2);
		}

		/// <summary>
		/// Tests the buttons in the order step, slope, span. When none of the three is checked, the
		/// group's fourth button (Center) is the one selected, so OverCenter is returned. For
		/// example, with only radioButtonBestSpan checked the first two tests fail and BestSpan is
		/// returned.
		/// </summary>
		private static int Selection(RadioButton BestStep, RadioButton BestSlope, RadioButton BestSpan)
		{
			return (int)(BestStep.Checked ? miriRexNET.EdgeSelection.BestStep : BestSlope.Checked ? miriRexNET.EdgeSelection.BestSlope
				: BestSpan.Checked ? miriRexNET.EdgeSelection.BestSpan : miriRexNET.EdgeSelection.OverCenter);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Only on explicit disposal are the designer components
			// freed, and base disposal still runs if that throws.
			if (disposing)
			{
				try
				{
					this.DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
