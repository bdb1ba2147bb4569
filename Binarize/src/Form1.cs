/*
 * Shows a grayscale image with a movable region of interest, marks the part of that region above a
 * threshold, and plots the region's histogram. Images come from a folder scan on first activation
 * or from a file dialog, and picking a list entry reads the file, places the window and calls
 * Process. Every control change (radio buttons, track bar, dragging the window) goes through
 * Process, which rebuilds the histogram, picks the threshold, binarizes and invalidates both
 * panels. The two paint handlers only draw the shared Src, Binarized, Histo and Threshold fields,
 * so they show whatever the last Process call left there.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using miriRexNET;

namespace Binarize
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Static, so the folder scan and greeting happen on the first activation of any Form1 in
        /// the process, not once per window.
        /// </summary>
        private static bool FirstTime = true;

        public Form1()
        {
            InitializeComponent();

            // Double buffering keeps the panels from flickering, since each Process call and each
            // drag step repaints them.
            SetControlStyle(srcPanel, ControlStyles.AllPaintingInWmPaint, true);
            SetControlStyle(srcPanel, ControlStyles.DoubleBuffer, true);
            SetControlStyle(histoPanel, ControlStyles.AllPaintingInWmPaint, true);
            SetControlStyle(histoPanel, ControlStyles.DoubleBuffer, true);
        }

        private static void SetControlStyle(Control control, ControlStyles style, bool value)
        {
            // SetStyle is protected on Control, so it is reached through reflection to change
            // styles on panels this form does not subclass.
            MethodInfo setStyle = typeof(Control).GetMethod("SetStyle", BindingFlags.Instance | BindingFlags.NonPublic);
            setStyle.Invoke(control, new object[] { style, value });
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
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

        private System.Windows.Forms.Panel srcSubPanel;
        private System.Windows.Forms.Panel srcPanel;
        private System.Windows.Forms.Panel histoPanel;
        private System.Windows.Forms.TrackBar thresholdTrackBar;
        private System.Windows.Forms.RadioButton meanRadioButton;
        private System.Windows.Forms.RadioButton medianRadioButton;
        private System.Windows.Forms.RadioButton autoRadioButton;
        private System.Windows.Forms.RadioButton manualRadioButton;
        private System.Windows.Forms.RadioButton modeRadioButton;
        private System.Windows.Forms.Label thresholdLabel;
        private System.Windows.Forms.GroupBox thresholdGroup;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button loadImagesButton;
        private System.Windows.Forms.ListBox filesListBox1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;

        // The image, whose Window is the region of interest, the part of it above the threshold,
        // and the histogram of the window
        private miriRexNET.Image Src = new miriRexNET.Image();
        private miriRexNET.Region Binarized = new miriRexNET.Region();
        private Histogram Histo = new Histogram();
        /// <summary>
        /// Shared with histoPanel_Paint, which passes this field's address to Plot as the threshold
        /// mark.
        /// </summary>
        private int Threshold;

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
            this.histoPanel = new System.Windows.Forms.Panel();
            this.thresholdTrackBar = new System.Windows.Forms.TrackBar();
            this.meanRadioButton = new System.Windows.Forms.RadioButton();
            this.medianRadioButton = new System.Windows.Forms.RadioButton();
            this.autoRadioButton = new System.Windows.Forms.RadioButton();
            this.manualRadioButton = new System.Windows.Forms.RadioButton();
            this.modeRadioButton = new System.Windows.Forms.RadioButton();
            this.thresholdLabel = new System.Windows.Forms.Label();
            this.thresholdGroup = new System.Windows.Forms.GroupBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.loadImagesButton = new System.Windows.Forms.Button();
            this.filesListBox1 = new System.Windows.Forms.ListBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.srcSubPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.thresholdTrackBar)).BeginInit();
            this.thresholdGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // srcSubPanel
            // 
            this.srcSubPanel.AutoScroll = true;
            this.srcSubPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.srcSubPanel.Controls.Add(this.srcPanel);
            this.srcSubPanel.Location = new System.Drawing.Point(0, 0);
            this.srcSubPanel.Name = "srcSubPanel";
            this.srcSubPanel.Size = new System.Drawing.Size(768, 576);
            this.srcSubPanel.TabIndex = 0;
            // 
            // srcPanel
            // 
            this.srcPanel.Location = new System.Drawing.Point(0, 0);
            this.srcPanel.Name = "srcPanel";
            this.srcPanel.Size = new System.Drawing.Size(200, 100);
            this.srcPanel.TabIndex = 0;
            this.toolTip.SetToolTip(this.srcPanel, "Source image, move the ROI as you like");
            this.srcPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.srcPanel_Paint);
            this.srcPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.srcPanel_MouseMove);
            // 
            // histoPanel
            // 
            this.histoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.histoPanel.BackColor = System.Drawing.SystemColors.Window;
            this.histoPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.histoPanel.Location = new System.Drawing.Point(776, 120);
            this.histoPanel.Name = "histoPanel";
            this.histoPanel.Size = new System.Drawing.Size(408, 304);
            this.histoPanel.TabIndex = 2;
            this.toolTip.SetToolTip(this.histoPanel, "Image histogram");
            this.histoPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.histoPanel_Paint);
            // 
            // thresholdTrackBar
            // 
            this.thresholdTrackBar.Location = new System.Drawing.Point(56, 16);
            this.thresholdTrackBar.Maximum = 256;
            this.thresholdTrackBar.Name = "thresholdTrackBar";
            this.thresholdTrackBar.Size = new System.Drawing.Size(344, 45);
            this.thresholdTrackBar.TabIndex = 3;
            this.thresholdTrackBar.TickFrequency = 10;
            this.toolTip.SetToolTip(this.thresholdTrackBar, "Adjustable threshold");
            this.thresholdTrackBar.Value = 128;
            this.thresholdTrackBar.Scroll += new System.EventHandler(this.thresholdTrackBar_Scroll);
            // 
            // meanRadioButton
            // 
            this.meanRadioButton.Location = new System.Drawing.Point(172, 72);
            this.meanRadioButton.Name = "meanRadioButton";
            this.meanRadioButton.Size = new System.Drawing.Size(64, 16);
            this.meanRadioButton.TabIndex = 4;
            this.meanRadioButton.Text = "Mean";
            this.toolTip.SetToolTip(this.meanRadioButton, "Mean gray-level");
            this.meanRadioButton.CheckedChanged += new System.EventHandler(this.meanRadioButton_CheckedChanged);
            // 
            // medianRadioButton
            // 
            this.medianRadioButton.Location = new System.Drawing.Point(254, 72);
            this.medianRadioButton.Name = "medianRadioButton";
            this.medianRadioButton.Size = new System.Drawing.Size(64, 16);
            this.medianRadioButton.TabIndex = 5;
            this.medianRadioButton.Text = "Median";
            this.toolTip.SetToolTip(this.medianRadioButton, "Median gray-level");
            this.medianRadioButton.CheckedChanged += new System.EventHandler(this.medianRadioButton_CheckedChanged);
            // 
            // autoRadioButton
            // 
            this.autoRadioButton.Checked = true;
            this.autoRadioButton.Location = new System.Drawing.Point(8, 72);
            this.autoRadioButton.Name = "autoRadioButton";
            this.autoRadioButton.Size = new System.Drawing.Size(64, 16);
            this.autoRadioButton.TabIndex = 6;
            this.autoRadioButton.TabStop = true;
            this.autoRadioButton.Text = "Auto";
            this.toolTip.SetToolTip(this.autoRadioButton, "Best threshold for this image");
            this.autoRadioButton.CheckedChanged += new System.EventHandler(this.autoRadioButton_CheckedChanged);
            // 
            // manualRadioButton
            // 
            this.manualRadioButton.Location = new System.Drawing.Point(90, 72);
            this.manualRadioButton.Name = "manualRadioButton";
            this.manualRadioButton.Size = new System.Drawing.Size(64, 16);
            this.manualRadioButton.TabIndex = 7;
            this.manualRadioButton.Text = "Manual";
            this.toolTip.SetToolTip(this.manualRadioButton, "User-selectable threshold");
            this.manualRadioButton.CheckedChanged += new System.EventHandler(this.manualRadioButton_CheckedChanged);
            // 
            // modeRadioButton
            // 
            this.modeRadioButton.Location = new System.Drawing.Point(336, 72);
            this.modeRadioButton.Name = "modeRadioButton";
            this.modeRadioButton.Size = new System.Drawing.Size(64, 16);
            this.modeRadioButton.TabIndex = 8;
            this.modeRadioButton.Text = "Mode";
            this.toolTip.SetToolTip(this.modeRadioButton, "Most frequent gray-level");
            this.modeRadioButton.CheckedChanged += new System.EventHandler(this.modeRadioButton_CheckedChanged);
            // 
            // thresholdLabel
            // 
            this.thresholdLabel.Location = new System.Drawing.Point(8, 24);
            this.thresholdLabel.Name = "thresholdLabel";
            this.thresholdLabel.Size = new System.Drawing.Size(40, 24);
            this.thresholdLabel.TabIndex = 9;
            this.thresholdLabel.Text = "thresholdLabel";
            this.toolTip.SetToolTip(this.thresholdLabel, "Current threshold value");
            // 
            // thresholdGroup
            // 
            this.thresholdGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.thresholdGroup.Controls.Add(this.thresholdTrackBar);
            this.thresholdGroup.Controls.Add(this.thresholdLabel);
            this.thresholdGroup.Controls.Add(this.meanRadioButton);
            this.thresholdGroup.Controls.Add(this.medianRadioButton);
            this.thresholdGroup.Controls.Add(this.autoRadioButton);
            this.thresholdGroup.Controls.Add(this.manualRadioButton);
            this.thresholdGroup.Controls.Add(this.modeRadioButton);
            this.thresholdGroup.Location = new System.Drawing.Point(776, 8);
            this.thresholdGroup.Name = "thresholdGroup";
            this.thresholdGroup.Size = new System.Drawing.Size(408, 104);
            this.thresholdGroup.TabIndex = 10;
            this.thresholdGroup.TabStop = false;
            this.thresholdGroup.Text = "Threshold";
            // 
            // loadImagesButton
            // 
            this.loadImagesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.loadImagesButton.Location = new System.Drawing.Point(1224, 432);
            this.loadImagesButton.Name = "loadImagesButton";
            this.loadImagesButton.Size = new System.Drawing.Size(80, 24);
            this.loadImagesButton.TabIndex = 12;
            this.loadImagesButton.Text = "Load Images";
            this.toolTip.SetToolTip(this.loadImagesButton, "Add gcnew images to the list");
            this.loadImagesButton.Click += new System.EventHandler(this.loadImagesButton_Click);
            // 
            // filesListBox1
            // 
            this.filesListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.filesListBox1.Location = new System.Drawing.Point(1192, 8);
            this.filesListBox1.Name = "filesListBox1";
            this.filesListBox1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.filesListBox1.Size = new System.Drawing.Size(144, 420);
            this.filesListBox1.TabIndex = 11;
            this.toolTip.SetToolTip(this.filesListBox1, "Select an image from the list");
            this.filesListBox1.SelectedIndexChanged += new System.EventHandler(this.filesListBox1_SelectedIndexChanged);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Bitmap Image Files (*.bmp)|*.bmp";
            this.openFileDialog1.Multiselect = true;
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1344, 578);
            this.Controls.Add(this.loadImagesButton);
            this.Controls.Add(this.filesListBox1);
            this.Controls.Add(this.histoPanel);
            this.Controls.Add(this.srcSubPanel);
            this.Controls.Add(this.thresholdGroup);
            this.Name = "Form1";
            this.Text = "Binarize";
            this.Activated += new System.EventHandler(this.Form1_Activated);
            this.srcSubPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.thresholdTrackBar)).EndInit();
            this.thresholdGroup.ResumeLayout(false);
            this.thresholdGroup.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private void Form1_Activated(object sender, System.EventArgs e)
        {
            if (FirstTime)
            {
                FirstTime = false;

                // The path is relative to the working directory, so it only finds the folder when
                // the program is started from its build output two levels below the project;
                // elsewhere the list starts empty.
                DirectoryInfo dir = new DirectoryInfo("..\\..\\Images");
                // A missing folder gives an empty array instead of an exception from GetFiles.
                FileInfo[] fil = dir.Exists ? dir.GetFiles("*.bmp") : new FileInfo[0];

                for (int i = 0; i < fil.Length; ++i)
                {
                    filesListBox1.Items.Add(fil[i].FullName);
                    // Setting SelectedIndex raises SelectedIndexChanged, which loads and processes
                    // that image; with several matches the last one wins.
                    if (fil[i].Name.StartsWith("Chips"))
                    {
                        filesListBox1.SelectedIndex = i;
                    }
                }

                MessageBox.Show("How to binarize a region in a grayscale image using different thresholds", "Binarize");
                // Switching TopMost on and off brings the form in front after the message box
                // closes.
                TopMost = true;
                TopMost = false;
            }
        }

        private void thresholdTrackBar_Scroll(object sender, System.EventArgs e)
        {
            // Checking Manual raises CheckedChanged on the buttons whose state changes, each
            // calling Process; when Manual is already checked no event fires, so Process is called
            // here as well.
            manualRadioButton.Checked = true;
            Process();
        }

        /// <summary>
        /// Switching mode raises this event on both the button being cleared and the one being set,
        /// so Process runs for each.
        /// </summary>
        private void autoRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            Process();
        }

        private void manualRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            Process();
        }

        private void meanRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            Process();
        }

        private void medianRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            Process();
        }

        private void modeRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            Process();
        }

        private void loadImagesButton_Click(object sender, System.EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The dialog's files replace the list rather than being appended to it.
                filesListBox1.Items.Clear();
                filesListBox1.Items.AddRange(openFileDialog1.FileNames);
                // After Clear the index is -1, so setting 0 always raises SelectedIndexChanged and
                // loads the first file.
                filesListBox1.SelectedIndex = 0;
            }
        }

        private void filesListBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Src.Read((string)filesListBox1.SelectedItem, PixelTypes.Gray);
            // Sizing the inner panel to the image lets the auto-scrolling outer panel scroll over
            // images larger than 768 by 576.
            srcPanel.Size = new Size(Src.Width, Src.Height);
            // The region of interest starts as the middle of the image.
            Src.Window(Src.Width / 4, Src.Height / 4, Src.Width / 2, Src.Height / 2);
            // For a 640 by 480 image the window starts at (160, 120) with size 320 by 240.
            Process();
        }

        private void Process()
        {
            // Nothing to binarize until an image is loaded.
            if (Src.Width == 0)
                return;
            Histo.Compute(Src, true);
            // Auto, Mean, Median and Mode derive the threshold from the histogram; only Manual
            // reads it from the track bar.
            if (autoRadioButton.Checked)
                Threshold = Histo.BestThreshold();
            else if (meanRadioButton.Checked)
                Threshold = (int)Math.Round(Histo.Mean());
            else if (medianRadioButton.Checked)
                Threshold = Histo.Median();
            else if (modeRadioButton.Checked)
                Threshold = Histo.Mode();
            else
                Threshold = thresholdTrackBar.Value;
            thresholdLabel.Text = Threshold.ToString();
            // Setting Value in code does not raise Scroll, so this keeps the bar in step with the
            // computed threshold without looping back into Process, and Manual then starts from
            // the last computed value.
            thresholdTrackBar.Value = Threshold;
            Binarized.Binarize(Threshold, Src, true, 0);
            // Both panels are only invalidated here; the drawing happens in their Paint handlers.
            srcPanel.Invalidate();
            histoPanel.Invalidate();
        }

        private void srcPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graph.UseGraphics(e.Graphics);
            Src.Draw(false);
            // The region lies in the window, so it is drawn from the window origin.
            Graph.Offset(Src.X, Src.Y);
            // Red filled region is drawn after the image so it overlays it.
            Graph.FillColor = PredefinedColors.Red;
            Binarized.Draw();
            // The offset is reset before the window outline, which is drawn in image coordinates.
            Graph.Offset();
            Graph.FillColor = PredefinedColors.NoColor;
            Graph.LineColor = PredefinedColors.Yellow;
            // The window outline is drawn last, with no fill, so it stays visible over the red
            // region.
            Src.DrawWindow(true);
            Graph.ReleaseGraphics(e.Graphics);
        }

        private void srcPanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // While the left button is held the window follows the mouse and the binarization is
            // redone at each move.
            if (e.Button == MouseButtons.Left)
            {
                // The handle hit when the button went down is dragged.
                Src.Drag(e.X, e.Y);
                Process();
                return;
            }
            // Without a button held, the cursor shape shows which window handle, if any, is under
            // the pointer.
            srcPanel.Cursor = Graph.Cursor(Src.HitHandle(e.X, e.Y));
        }

        private unsafe void histoPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graph.UseGraphics(e.Graphics);
            Graph.LineColor = PredefinedColors.Blue;
            Graph.DotColor = PredefinedColors.Red;
            // fixed pins Threshold so its address stays valid while Plot reads it as a single
            // mark.
            fixed (int* Mark = &Threshold)
                Histo.Plot(0, 0, histoPanel.ClientSize.Width - 1, histoPanel.ClientSize.Height - 1, false, 0, 0, (IntPtr)Mark, 1);
            Graph.ReleaseGraphics(e.Graphics);
        }
    }
}
