/*
 * A Windows Forms viewer that reads a bitmap as gray pixels and splits it into blobs at the
 * threshold set on a track bar. It outlines every blob and, when one is clicked, shows that blob's
 * measures and plots its gray-level histogram. Choosing a file reads the image and calls Process,
 * which segments the image and clears the selection. A click hit-tests the blobs and calls
 * ShowFeatures, which stores blobIndex; both paint handlers read that field. Segmentation must
 * therefore happen before any click, and the blob measures follow it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using miriRexNET;


/// <summary>
/// Makes the protected SetStyle callable from the form. InitializeComponent creates srcPanel and
/// histoPanel as this type, so the constructor's casts on those two fields succeed.
/// </summary>
public class Panel : System.Windows.Forms.Panel
{
    public void SetStyle(ControlStyles flag, bool value)
    { base.SetStyle(flag, value); }
}


namespace ImageAnalysis
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public partial class Form1 : System.Windows.Forms.Form
    {
        System.Windows.Forms.Panel srcSubPanel;
        System.Windows.Forms.Panel srcPanel;
        System.Windows.Forms.Panel histoPanel;
        System.Windows.Forms.ToolTip toolTip;
        System.Windows.Forms.Button loadImagesButton;
        System.Windows.Forms.ListBox filesListBox1;
        System.Windows.Forms.OpenFileDialog openFileDialog1;
        System.Windows.Forms.GroupBox thresholdGroup;
        System.Windows.Forms.TrackBar thresholdTrackBar;
        System.Windows.Forms.Label thresholdLabel;

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label areaLabel;
        private System.Windows.Forms.Label centerXLabel;
        private System.Windows.Forms.Label centroidXLabel;
        private System.Windows.Forms.Label centroidYLabel;
        private System.Windows.Forms.Label centerYLabel;
        private System.Windows.Forms.Label massLabel;
        private System.Windows.Forms.Label grayMADLabel;
        private System.Windows.Forms.Label medianGrayLabel;
        private System.ComponentModel.IContainer components;

        // The image, its blobs, the clicked blob (-1: none) and its gray-level histogram
        miriRexNET.Image image = new miriRexNET.Image();
        Blobs blobs = new Blobs();
        /// <summary>
        /// Assigned only through ShowFeatures, so the feature labels, the histogram and the red
        /// outline always refer to the same blob.
        /// </summary>
        int blobIndex = -1;
        Histogram histogram = new Histogram();

        /// <summary>
        /// Activated fires each time the window gains focus. FirstTime lets the list fill and the
        /// message box run only once.
        /// </summary>
        private void Form1_Activated(object sender, System.EventArgs e)
        {
            if (FirstTime)
            {
                FirstTime = false;
                // The path is relative to the working directory, so it only finds the folder when
                // run from a build output two levels below it; elsewhere the list starts empty.
                System.IO.DirectoryInfo dir1 = new System.IO.DirectoryInfo("..\\..\\" + "Images");
                System.IO.FileInfo[] filesInDir = dir1.Exists ? dir1.GetFiles("*.bmp") : new System.IO.FileInfo[0];
                for (int i = 0; i < filesInDir.Length; ++ i)
                {
                    filesListBox1.Items.Add(filesInDir[i].FullName);
                    // Setting SelectedIndex here raises SelectedIndexChanged, which reads and
                    // segments that image at once. If several names match, the last one stays
                    // selected.
                    if(filesInDir[i].Name.StartsWith("Black Spots"))
                        filesListBox1.SelectedIndex = i;
                }
                MessageBox.Show(this,"How to detect blobs and measure them in different ways. Click on the blobs.", "Image Analysis");
                // Make our window topmost, then non-topmost to get focus above any other applications.
                this.TopMost = true;
                this.TopMost = false;
            }
        }

        private void filesListBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Clearing the list before Load Images fills it again selects nothing.
            if (filesListBox1.SelectedIndex < 0)
                return;
            // ShowFeatures relies on the gray pixel type when it reads and writes PixelGray
            // values.
            image.Read((string)filesListBox1.SelectedItem, PixelTypes.Gray);
            // Sizing the panel to the image lets the AutoScroll srcSubPanel (768x576) scroll over
            // larger images. It also makes mouse coordinates equal pixel coordinates.
            srcPanel.Size = new Size(image.Width, image.Height);
            Process();
        }

        private void Process()
        {
            thresholdLabel.Text = thresholdTrackBar.Value.ToString();
            // Dark spots on a light background, 8-connected, of five pixels or more
            blobs.Segment(thresholdTrackBar.Value, image, false, true, 5, image.Width * image.Height);
            // Indices from the previous segmentation no longer hold, so the selection and the
            // labels are cleared.
            ShowFeatures(-1);
            srcPanel.Invalidate();
        }

        /// <summary>
        /// Blobs are drawn after the image so outlines stay visible. The selected blob is drawn
        /// again in red after the green pass, so red covers its green outline.
        /// </summary>
        private void srcPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graph.UseGraphics(e.Graphics);
            image.Draw(false);
            Graph.LineColor = PredefinedColors.Green;
            blobs.DrawOutline(BlobSelection.All, false);
            if (blobIndex >= 0)
            {
                Graph.LineColor = PredefinedColors.Red;
                blobs.DrawOutline((BlobSelection)blobIndex, false);
            }
            // Pairs with UseGraphics above, so the library stops drawing on this Graphics once the
            // handler returns.
            Graph.ReleaseGraphics(e.Graphics);
        }

        private void srcPanel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // ShowFeatures treats any negative index as no selection.
            ShowFeatures(blobs.HitBlob(e.X, e.Y, BlobSelection.All));
            srcPanel.Invalidate();
        }

        // Fills the Blob Features labels with the measures of a blob and computes its histogram, or clears them (-1)
        private void ShowFeatures(int index)
        {
            blobIndex = index;
            // Empty values leave only the caption on each label when the selection is cleared.
            string area = "", centerX = "", centerY = "", centroidX = "", centroidY = "", mass = "", median = "", mad = "";
            if (index >= 0)
            {
                // Evaluating center and centroid for this blob comes before the FloatFeature reads
                // of those values below.
                blobs.Evaluate(Features.BlobCenter, image, (BlobSelection)index);
                blobs.Evaluate(Features.BlobCentroid, image, (BlobSelection)index);
                int medianGray = blobs.Median(index, image);
                // The gray MAD is the median of the blob's distances to its median gray level.
                using (miriRexNET.Image deviation = new miriRexNET.Image())
                {
                    // The deviation image has the same size as the source, so the blob's pixel
                    // positions index it in the same way for the Median call.
                    deviation.Set(image.Width, image.Height, PixelTypes.Gray, IntPtr.Zero, 0, 0);
                    for (int y = 0; y < image.Height; y++)
                        for (int x = 0; x < image.Width; x++)
                            deviation.PixelGray(x, y, (byte)Math.Abs(image.PixelGray(x, y) - medianGray));
                    mad = blobs.Median(index, deviation).ToString();
                }
                area = blobs.Area(index).ToString();
                centerX = blobs.FloatFeature(index, Features.BlobCenterX).ToString("F1");
                centerY = blobs.FloatFeature(index, Features.BlobCenterY).ToString("F1");
                centroidX = blobs.FloatFeature(index, Features.BlobCentroidX).ToString("F1");
                centroidY = blobs.FloatFeature(index, Features.BlobCentroidY).ToString("F1");
                mass = blobs.Mass(index, image).ToString();
                median = medianGray.ToString();
                // Fills the shared histogram field that histoPanel_Paint plots after the
                // Invalidate below.
                blobs.PixelHistogram(index, image, histogram, true);
            }
            areaLabel.Text = "Area: " + area;
            centerXLabel.Text = "Center X: " + centerX;
            centerYLabel.Text = "Center Y: " + centerY;
            centroidXLabel.Text = "Centroid X: " + centroidX;
            centroidYLabel.Text = "Centroid Y: " + centroidY;
            massLabel.Text = "Mass: " + mass;
            medianGrayLabel.Text = "Median Gray: " + median;
            grayMADLabel.Text = "Gray MAD: " + mad;
            histoPanel.Invalidate();
        }

        private void histoPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // With no blob selected nothing is plotted, so the panel shows only its window
            // background.
            if (blobIndex < 0)
                return;
            Graph.UseGraphics(e.Graphics);
            Graph.LineColor = PredefinedColors.Blue;
            // The plot is stretched to the panel's current client size, so it follows resizing.
            histogram.Plot(0, 0, histoPanel.ClientSize.Width, histoPanel.ClientSize.Height, false, 0, 0, IntPtr.Zero, 0);
            Graph.ReleaseGraphics(e.Graphics);
        }

        private void thresholdTrackBar_Scroll(object sender, System.EventArgs e)
        {
            // Scroll is raised while the thumb is dragged, so each step re-segments and clears the
            // selection.
            Process();
        }

        private void loadImagesButton_Click(object sender, System.EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Clearing sets SelectedIndex to -1, and the handler returns early on that.
                filesListBox1.Items.Clear();
                filesListBox1.Items.AddRange(openFileDialog1.FileNames);
                // Selecting the first file raises SelectedIndexChanged, which reads and segments
                // it.
                filesListBox1.SelectedIndex = 0;
            }
        }

        public Form1()
        {
            // If InitializeComponent or a SetStyle call throws, bOK stays false and the finally
            // block disposes the form before the exception propagates.
            bool bOK = false;
            try
            {
                // Required for Windows Form Designer support
                InitializeComponent();
                
                // Add any constructor code after InitializeComponent call
                ((global::Panel)this.srcPanel).SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                ((global::Panel)this.srcPanel).SetStyle(ControlStyles.DoubleBuffer, true);
                ((global::Panel)this.histoPanel).SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                ((global::Panel)this.histoPanel).SetStyle(ControlStyles.DoubleBuffer, true);

                bOK = true;
            }
            finally
            {
                if (!bOK)
                {
                	base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) 
        {
          // Disposing the components container also disposes the tooltip created with it. The
          // finally block makes sure base.Dispose still runs if that throws.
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
            // Finalizer path: only the base class is released, and managed components are left
            // alone.
            base.Dispose(false);
          }
        }
        private void DisposeComponents()
        {
          if (this.components != null)
          {
            this.components.Dispose();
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
            this.srcPanel = new global::Panel();
            this.histoPanel = new global::Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.loadImagesButton = new System.Windows.Forms.Button();
            this.filesListBox1 = new System.Windows.Forms.ListBox();
            this.thresholdTrackBar = new System.Windows.Forms.TrackBar();
            this.thresholdLabel = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.thresholdGroup = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.grayMADLabel = new System.Windows.Forms.Label();
            this.massLabel = new System.Windows.Forms.Label();
            this.centroidYLabel = new System.Windows.Forms.Label();
            this.centerYLabel = new System.Windows.Forms.Label();
            this.centroidXLabel = new System.Windows.Forms.Label();
            this.centerXLabel = new System.Windows.Forms.Label();
            this.areaLabel = new System.Windows.Forms.Label();
            this.medianGrayLabel = new System.Windows.Forms.Label();
            this.srcSubPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.thresholdTrackBar)).BeginInit();
            this.thresholdGroup.SuspendLayout();
            this.groupBox1.SuspendLayout();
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
            this.toolTip.SetToolTip(this.srcPanel, "Source image, click the detected blobs");
            this.srcPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.srcPanel_Paint);
            this.srcPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.srcPanel_MouseDown);
            // 
            // histoPanel
            // 
            this.histoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.histoPanel.BackColor = System.Drawing.SystemColors.Window;
            this.histoPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.histoPanel.Location = new System.Drawing.Point(776, 216);
            this.histoPanel.Name = "histoPanel";
            this.histoPanel.Size = new System.Drawing.Size(408, 304);
            this.histoPanel.TabIndex = 2;
            this.toolTip.SetToolTip(this.histoPanel, "Blob histogram");
            this.histoPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.histoPanel_Paint);
            // 
            // loadImagesButton
            // 
            this.loadImagesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.loadImagesButton.Location = new System.Drawing.Point(1224, 432);
            this.loadImagesButton.Name = "loadImagesButton";
            this.loadImagesButton.Size = new System.Drawing.Size(80, 24);
            this.loadImagesButton.TabIndex = 12;
            this.loadImagesButton.Text = "Load Images";
            this.toolTip.SetToolTip(this.loadImagesButton, "Add new images to the list");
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
            // thresholdLabel
            // 
            this.thresholdLabel.Location = new System.Drawing.Point(8, 24);
            this.thresholdLabel.Name = "thresholdLabel";
            this.thresholdLabel.Size = new System.Drawing.Size(40, 24);
            this.thresholdLabel.TabIndex = 9;
            this.thresholdLabel.Text = "thresholdLabel";
            this.toolTip.SetToolTip(this.thresholdLabel, "Current threshold value");
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Bitmap Image Files (*.bmp)|*.bmp";
            this.openFileDialog1.Multiselect = true;
            // 
            // thresholdGroup
            // 
            this.thresholdGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.thresholdGroup.Controls.Add(this.thresholdTrackBar);
            this.thresholdGroup.Controls.Add(this.thresholdLabel);
            this.thresholdGroup.Location = new System.Drawing.Point(776, 8);
            this.thresholdGroup.Name = "thresholdGroup";
            this.thresholdGroup.Size = new System.Drawing.Size(408, 64);
            this.thresholdGroup.TabIndex = 13;
            this.thresholdGroup.TabStop = false;
            this.thresholdGroup.Text = "Threshold";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.grayMADLabel);
            this.groupBox1.Controls.Add(this.massLabel);
            this.groupBox1.Controls.Add(this.centroidYLabel);
            this.groupBox1.Controls.Add(this.centerYLabel);
            this.groupBox1.Controls.Add(this.centroidXLabel);
            this.groupBox1.Controls.Add(this.centerXLabel);
            this.groupBox1.Controls.Add(this.areaLabel);
            this.groupBox1.Controls.Add(this.medianGrayLabel);
            this.groupBox1.Location = new System.Drawing.Point(776, 80);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(408, 128);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Blob Features:";
            // 
            // grayMADLabel
            // 
            this.grayMADLabel.Location = new System.Drawing.Point(144, 96);
            this.grayMADLabel.Name = "grayMADLabel";
            this.grayMADLabel.Size = new System.Drawing.Size(112, 16);
            this.grayMADLabel.TabIndex = 6;
            this.grayMADLabel.Text = "Gray MAD:";
            // 
            // massLabel
            // 
            this.massLabel.Location = new System.Drawing.Point(144, 24);
            this.massLabel.Name = "massLabel";
            this.massLabel.Size = new System.Drawing.Size(96, 16);
            this.massLabel.TabIndex = 5;
            this.massLabel.Text = "Mass:";
            // 
            // centroidYLabel
            // 
            this.centroidYLabel.Location = new System.Drawing.Point(144, 72);
            this.centroidYLabel.Name = "centroidYLabel";
            this.centroidYLabel.Size = new System.Drawing.Size(104, 16);
            this.centroidYLabel.TabIndex = 4;
            this.centroidYLabel.Text = "Centroid Y:";
            // 
            // centerYLabel
            // 
            this.centerYLabel.Location = new System.Drawing.Point(144, 48);
            this.centerYLabel.Name = "centerYLabel";
            this.centerYLabel.Size = new System.Drawing.Size(104, 16);
            this.centerYLabel.TabIndex = 3;
            this.centerYLabel.Text = "Center Y:";
            // 
            // centroidXLabel
            // 
            this.centroidXLabel.Location = new System.Drawing.Point(16, 72);
            this.centroidXLabel.Name = "centroidXLabel";
            this.centroidXLabel.Size = new System.Drawing.Size(112, 16);
            this.centroidXLabel.TabIndex = 2;
            this.centroidXLabel.Text = "Centroid X:";
            // 
            // centerXLabel
            // 
            this.centerXLabel.Location = new System.Drawing.Point(16, 48);
            this.centerXLabel.Name = "centerXLabel";
            this.centerXLabel.Size = new System.Drawing.Size(112, 16);
            this.centerXLabel.TabIndex = 1;
            this.centerXLabel.Text = "Center X:";
            // 
            // areaLabel
            // 
            this.areaLabel.Location = new System.Drawing.Point(16, 24);
            this.areaLabel.Name = "areaLabel";
            this.areaLabel.Size = new System.Drawing.Size(112, 16);
            this.areaLabel.TabIndex = 0;
            this.areaLabel.Text = "Area:";
            // 
            // medianGrayLabel
            // 
            this.medianGrayLabel.Location = new System.Drawing.Point(16, 96);
            this.medianGrayLabel.Name = "medianGrayLabel";
            this.medianGrayLabel.Size = new System.Drawing.Size(112, 16);
            this.medianGrayLabel.TabIndex = 3;
            this.medianGrayLabel.Text = "Median Gray:";
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1344, 578);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.thresholdGroup);
            this.Controls.Add(this.loadImagesButton);
            this.Controls.Add(this.filesListBox1);
            this.Controls.Add(this.histoPanel);
            this.Controls.Add(this.srcSubPanel);
            this.Name = "Form1";
            this.Text = "Image Analysis";
            this.Activated += new System.EventHandler(this.Form1_Activated);
            this.srcSubPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.thresholdTrackBar)).EndInit();
            this.thresholdGroup.ResumeLayout(false);
            this.thresholdGroup.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Because this field is static, it is shared by all Form1 instances, so only the first
        /// form ever activated fills its list and shows the message.
        /// </summary>
        private static bool FirstTime = true;
    }
}
