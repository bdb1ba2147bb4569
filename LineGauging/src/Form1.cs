/*
 * Windows Forms tool that measures the straight edges of a graduated scale image. On the first
 * activation the form loads the image and a saved gauge, then runs Calibrate to turn pixels into
 * micrometers from the known mark spacing. It then calls Process, which detects the edge picked by
 * index and polarity and shows its center and angle. Each control event calls Process again, and
 * the panel repaint draws the image and the fitted gauge.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
namespace LineGauging
{
	/// <summary>
	/// Provides a one-dimensional gauging (measurement) tool.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ToolTip toolTip;
		private System.ComponentModel.Container components;
		private void DisposeComponents()
		{
			if(components!=null) components.Dispose();
		}
		private System.Windows.Forms.Panel srcSubPanel;
		private System.Windows.Forms.Panel srcPanel;
		private DataTable resultsDataTable;
		private System.Windows.Forms.GroupBox modeGroupBox;
		private System.Windows.Forms.RadioButton darkToLight;
		private System.Windows.Forms.RadioButton edgesMode;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		/// <summary>
		/// Static, so the loading in Form1_Activated runs once even though Activated fires each
		/// time the form regains focus.
		/// </summary>
		private static bool FirstTime=true;
		private System.Windows.Forms.Label indexLabel;
		private System.Windows.Forms.GroupBox angleGroup;
		private System.Windows.Forms.TrackBar indexTrackBar;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label calibrationLabel;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label xLabel;
		private System.Windows.Forms.Label yLabel;
		private System.Windows.Forms.Label angleLabel;
		/// <summary>
		/// The track bar runs from 0 to 19, and its value is used directly as the edge selection
		/// index.
		/// </summary>
		private void indexTrackBar_Scroll(object sender, System.EventArgs e)
		{
			Process();
		}
		/// <summary>
		/// Only this radio button is wired, but switching between the two buttons changes its
		/// Checked state both ways, so one handler catches every polarity change.
		/// </summary>
		private void edgesMode_CheckedChanged(object sender, System.EventArgs e)
		{
			Process();
		}
	    private System.Windows.Forms.CheckBox showPointsCheckBox;
		private void showPointsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			Process();
		}
		public Form1()
		{
			// If InitializeComponent throws, the finally block disposes the half-built form before
			// the exception propagates.
			bool initialized=false;try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				initialized=true;
			}
			finally
			{
				if(!initialized)
				{
					base.Dispose(true);
				}
			}
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.srcSubPanel = new System.Windows.Forms.Panel();
			this.srcPanel = new System.Windows.Forms.Panel();
			this.indexTrackBar = new System.Windows.Forms.TrackBar();
			this.indexLabel = new System.Windows.Forms.Label();
			this.angleGroup = new System.Windows.Forms.GroupBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.modeGroupBox = new System.Windows.Forms.GroupBox();
			this.edgesMode = new System.Windows.Forms.RadioButton();
			this.darkToLight = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.calibrationLabel = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.angleLabel = new System.Windows.Forms.Label();
			this.yLabel = new System.Windows.Forms.Label();
			this.xLabel = new System.Windows.Forms.Label();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.showPointsCheckBox = new System.Windows.Forms.CheckBox();
			this.srcSubPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.indexTrackBar)).BeginInit();
			this.angleGroup.SuspendLayout();
			this.modeGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// srcSubPanel
			// 
			this.srcSubPanel.AutoScroll = true;
			this.srcSubPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.srcSubPanel.Controls.Add(this.srcPanel);
			this.srcSubPanel.Location = new System.Drawing.Point(0, 0);
			this.srcSubPanel.Name = "srcSubPanel";
			this.srcSubPanel.Size = new System.Drawing.Size(772, 580);
			this.srcSubPanel.TabIndex = 0;
			// 
			// srcPanel
			// 
			this.srcPanel.Location = new System.Drawing.Point(0, 0);
			this.srcPanel.Name = "srcPanel";
			this.srcPanel.Size = new System.Drawing.Size(200, 200);
			this.srcPanel.TabIndex = 0;
			this.toolTip.SetToolTip(this.srcPanel, "Source image, try other edges");
			this.srcPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.srcPanel_Paint);
			// 
			// indexTrackBar
			// 
			this.indexTrackBar.Location = new System.Drawing.Point(56, 16);
			this.indexTrackBar.Maximum = 19;
			this.indexTrackBar.Name = "indexTrackBar";
			this.indexTrackBar.Size = new System.Drawing.Size(344, 45);
			this.indexTrackBar.TabIndex = 3;
			this.toolTip.SetToolTip(this.indexTrackBar, "Adjust to select another edge");
			this.indexTrackBar.Scroll += new System.EventHandler(this.indexTrackBar_Scroll);
			// 
			// indexLabel
			// 
			this.indexLabel.Location = new System.Drawing.Point(8, 24);
			this.indexLabel.Name = "indexLabel";
			this.indexLabel.Size = new System.Drawing.Size(40, 24);
			this.indexLabel.TabIndex = 9;
			this.indexLabel.Text = "value";
			this.toolTip.SetToolTip(this.indexLabel, "Current index value, 0 on the left");
			// 
			// angleGroup
			// 
			this.angleGroup.Controls.Add(this.indexTrackBar);
			this.angleGroup.Controls.Add(this.indexLabel);
			this.angleGroup.Location = new System.Drawing.Point(784, 8);
			this.angleGroup.Name = "angleGroup";
			this.angleGroup.Size = new System.Drawing.Size(408, 64);
			this.angleGroup.TabIndex = 10;
			this.angleGroup.TabStop = false;
			this.angleGroup.Text = "Edge Index";
			// 
			// modeGroupBox
			// 
			this.modeGroupBox.Controls.Add(this.edgesMode);
			this.modeGroupBox.Controls.Add(this.darkToLight);
			this.modeGroupBox.Location = new System.Drawing.Point(784, 80);
			this.modeGroupBox.Name = "modeGroupBox";
			this.modeGroupBox.Size = new System.Drawing.Size(120, 64);
			this.modeGroupBox.TabIndex = 14;
			this.modeGroupBox.TabStop = false;
			this.modeGroupBox.Text = "Edge Polarity";
			this.toolTip.SetToolTip(this.modeGroupBox, "Select edges based on polarity");
			// 
			// edgesMode
			// 
			this.edgesMode.Location = new System.Drawing.Point(24, 40);
			this.edgesMode.Name = "edgesMode";
			this.edgesMode.Size = new System.Drawing.Size(88, 16);
			this.edgesMode.TabIndex = 1;
			this.edgesMode.Text = "Light to dark";
			this.toolTip.SetToolTip(this.edgesMode, "Falling transition");
			this.edgesMode.CheckedChanged += new System.EventHandler(this.edgesMode_CheckedChanged);
			// 
			// darkToLight
			// 
			this.darkToLight.Checked = true;
			this.darkToLight.Location = new System.Drawing.Point(24, 16);
			this.darkToLight.Name = "darkToLight";
			this.darkToLight.Size = new System.Drawing.Size(88, 16);
			this.darkToLight.TabIndex = 0;
			this.darkToLight.TabStop = true;
			this.darkToLight.Text = "Dark to light";
			this.toolTip.SetToolTip(this.darkToLight, "Raising transition");
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.calibrationLabel);
			this.groupBox1.Location = new System.Drawing.Point(784, 152);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(128, 56);
			this.groupBox1.TabIndex = 15;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Calibration";
			this.toolTip.SetToolTip(this.groupBox1, "Measured calibration factor");
			// 
			// calibrationLabel
			// 
			this.calibrationLabel.Location = new System.Drawing.Point(16, 24);
			this.calibrationLabel.Name = "calibrationLabel";
			this.calibrationLabel.Size = new System.Drawing.Size(104, 16);
			this.calibrationLabel.TabIndex = 0;
			this.calibrationLabel.Text = "µm per pixels";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.angleLabel);
			this.groupBox2.Controls.Add(this.yLabel);
			this.groupBox2.Controls.Add(this.xLabel);
			this.groupBox2.Controls.Add(this.showPointsCheckBox);
			this.groupBox2.Location = new System.Drawing.Point(784, 216);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(240, 96);
			this.groupBox2.TabIndex = 16;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Measurement";
			this.toolTip.SetToolTip(this.groupBox2, "Measured calibration factor");
			// 
			// angleLabel
			// 
			this.angleLabel.Location = new System.Drawing.Point(16, 72);
			this.angleLabel.Name = "angleLabel";
			this.angleLabel.Size = new System.Drawing.Size(112, 16);
			this.angleLabel.TabIndex = 2;
			this.angleLabel.Text = "Angle: °";
			// 
			// yLabel
			// 
			this.yLabel.Location = new System.Drawing.Point(16, 48);
			this.yLabel.Name = "yLabel";
			this.yLabel.Size = new System.Drawing.Size(112, 16);
			this.yLabel.TabIndex = 1;
			this.yLabel.Text = "Center Y: µm";
			// 
			// xLabel
			// 
			this.xLabel.Location = new System.Drawing.Point(16, 24);
			this.xLabel.Name = "xLabel";
			this.xLabel.Size = new System.Drawing.Size(112, 16);
			this.xLabel.TabIndex = 0;
			this.xLabel.Text = "Center X: µm";
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "Bitmap Image Files (*.bmp)|*.bmp";
			this.openFileDialog1.Multiselect = true;
			// 
			// showPointsCheckBox
			// 
			this.showPointsCheckBox.Location = new System.Drawing.Point(144, 16);
			this.showPointsCheckBox.Name = "showPointsCheckBox";
			this.showPointsCheckBox.Size = new System.Drawing.Size(88, 24);
			this.showPointsCheckBox.TabIndex = 17;
			this.showPointsCheckBox.Text = "Show Points";
			this.showPointsCheckBox.CheckedChanged += new System.EventHandler(this.showPointsCheckBox_CheckedChanged);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1200, 586);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.modeGroupBox);
			this.Controls.Add(this.srcSubPanel);
			this.Controls.Add(this.angleGroup);
			this.Name = "Form1";
			this.Text = "Line Gauging";
			this.Activated += new System.EventHandler(this.Form1_Activated);
			this.srcSubPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.indexTrackBar)).EndInit();
			this.angleGroup.ResumeLayout(false);
			this.modeGroupBox.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// The scale image, the gauge placed over its marks by its file, and the calibration (the simple one,
		/// measured on the marks) through which the gauge reports micrometers.
		/// </summary>
		private miriRexNET.Image Src = new miriRexNET.Image();
		private miriRexNET.EdgeLine Gauge = new miriRexNET.EdgeLine();
		private miriRexNET.Geometry Calibrator = new miriRexNET.Geometry();
		/// <summary>
		/// Distance between neighbouring marks in micrometers, 0.5 mm.
		/// </summary>
		private const double MarkSpacing = 500;
		/// <summary>
		/// Used both to size srcPanel and as the drawing zoom in srcPanel_Paint, so the drawn image
		/// fills the panel exactly.
		/// </summary>
		private const int Zoom = 2;
		[STAThread]
		static void Main()
		{
			Application.Run(new Form1());
		}
		private void Form1_Activated(object sender, System.EventArgs e)
		{
			if(FirstTime)
			{
				FirstTime=false;
				// The image folder is resolved from the working directory, two levels up.
				string Images = System.IO.Path.Combine("..", "..", "Images");
				Src.Read(System.IO.Path.Combine(Images, "Scale.bmp"), miriRexNET.PixelTypes.Gray);
				Gauge.Read(System.IO.Path.Combine(Images, "Scale.gauge"));
				srcPanel.Size = new Size(Src.Width*Zoom, Src.Height*Zoom);
				// Set before Process, so FittedAngle is shown in degrees.
				miriRexNET.Status.UnitAngle = miriRexNET.Status.ToDegrees;
				Calibrate();
				Process();
				MessageBox.Show(this, "How to gauge the straight edges of a graduated scale, the marks of which are 0.5 mm apart: choose an edge by its index and polarity", "Line Gauging");
				// Toggling TopMost brings the window to the front after the message box closes.
				this.TopMost = true;
				this.TopMost = false;
			}
		}
		/// <summary>
		/// Measures the distance between the first and the last raising edges, in pixels and across the
		/// marks, and sets the simple calibration from the known spacing of the marks.
		/// </summary>
		private unsafe void Calibrate()
		{
			miriRexNET.Geometry.SimpleCalibration();
			Gauge.Polarity = miriRexNET.Polarities.Raising;
			double X0 = 0, Y0 = 0, Angle = 0, Distance = 0;
			int Marks = 0;
			// The loop counter is cast to an edge selection, and the loop stops at the first index
			// where Detect fails, so Marks ends up as the number of edges found.
			for(; Gauge.Detect(Src, Calibrator, (miriRexNET.EdgeSelection)Marks); Marks++)
			{
				// The center of each edge is the midpoint of its fitted segment.
				double X = (Gauge.This->FittedX0+Gauge.This->FittedX1)/2, Y = (Gauge.This->FittedY0+Gauge.This->FittedY1)/2;
				if(Marks==0)
				{
					X0 = X; Y0 = Y;
					Angle = Math.Atan2(Gauge.This->FittedY1-Gauge.This->FittedY0, Gauge.This->FittedX1-Gauge.This->FittedX0);
				}
				else Distance = Math.Abs((X-X0)*Math.Sin(Angle)-(Y-Y0)*Math.Cos(Angle));
			}
			// For example, with 5 edges found and the last one 400 pixels from the first, the span
			// is 4 × 500 = 2000 µm, which gives 5.00 µm per pixel.
			miriRexNET.Geometry.SimpleCalibration(Distance, (Marks-1)*MarkSpacing);
			calibrationLabel.Text = string.Format("{0:F2} µm per pixel", (Marks-1)*MarkSpacing/Distance);
		}
		private unsafe void Process()
		{
			indexLabel.Text = indexTrackBar.Value.ToString();
			// The polarity is read from the radio buttons on every call, overriding the Raising
			// polarity that Calibrate left.
			Gauge.Polarity = darkToLight.Checked ? miriRexNET.Polarities.Raising : miriRexNET.Polarities.Falling;
			if(Gauge.Detect(Src, Calibrator, (miriRexNET.EdgeSelection)indexTrackBar.Value))
			{
				xLabel.Text = string.Format("Center X: {0:F1} µm", (Gauge.This->FittedX0+Gauge.This->FittedX1)/2);
				yLabel.Text = string.Format("Center Y: {0:F1} µm", (Gauge.This->FittedY0+Gauge.This->FittedY1)/2);
				angleLabel.Text = string.Format("Angle: {0:F2}°", Gauge.FittedAngle);
			}
			else
			{
				xLabel.Text = "Center X: no edge";
				yLabel.Text = "Center Y: no edge";
				angleLabel.Text = "Angle: no edge";
			}
			// Repaints the panel so the drawn gauge matches the edge just detected.
			srcPanel.Invalidate();
		}
		private void srcPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Drawing is bracketed by UseGraphics and ReleaseGraphics on the same Graphics object.
			miriRexNET.Graph.UseGraphics(e.Graphics);
			miriRexNET.Graph.Zoom = Zoom;
			Src.Draw(false);
			miriRexNET.Graph.LineColor = miriRexNET.PredefinedColors.Green;
			miriRexNET.Graph.DotColor = miriRexNET.PredefinedColors.Red;
			Gauge.Draw(Calibrator, false, showPointsCheckBox.Checked);
			miriRexNET.Graph.ReleaseGraphics(e.Graphics);
		}
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			try
			{
				if (disposing)
				{
					DisposeComponents();
				}
			}
			finally
			{
				// In finally, so the base form is still disposed if disposing the components
				// throws.
				base.Dispose(disposing);
			}
		}
	}
}
