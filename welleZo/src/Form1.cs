/*
 * Images picked from the list are read as gray into Input, the Comparator realigns them into
 * Aligned and finds their out-of-tolerance pixels in Defects, and two panels paint the input with
 * its windows beside the realigned image or a tolerance mask. A Mode menu keeps one of four modes
 * checked through SetMode. The edit modes let a left drag move windows, while Align Only and
 * Detect rerun Perform whenever the image, the normalization or the tolerances change. While the
 * Comparator's Mode is CompareIdle, Perform, the reference panel and several menu and tolerancing
 * handlers do nothing. The aligner spinners reach the Comparator through AutoAdjustSearch unless
 * GUILocked is set. Statistical tolerancing runs as Start, then Accept for each image, then End.
 */
using System;
using System.Collections.Generic; 
using System.Windows.Forms; 
using System.Drawing.Imaging; 
using System.Drawing.Text; 
using System.Xml.Serialization; 
using miriRexNET;
namespace welleZo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Dialog shown by Reset Reference; its Number spinner, and its Rows spinner when its array
        /// box is checked, are passed to SetReference.
        /// </summary>
        private AdvancedSettings Settings;
        /// <summary>
        /// Copied from the Comparator right after each alignment; the reference panel draws the
        /// clip mask only while this is set and Clip is checked.
        /// </summary>
        private bool Overrun;
        /// <summary>
        /// One comparator for the form's lifetime; it holds everything that Load Model reads and
        /// Save Model writes.
        /// </summary>
        private Comparator Comparator = new Comparator();
        private Image Input = new Image();                     // the image selected in the list
        private Image Aligned = new Image();                   // the input realigned onto the reference
        private Image Defects = new Image();                   // by how much each pixel is out of tolerance
        /// <summary>
        /// Display scale shared by both panels: 1, 1/2, 1/3, 1/4 or the Fit value. It is copied
        /// into Graph.Zoom before each draw or hit test, and mouse positions are divided by it to
        /// get image coordinates.
        /// </summary>
        private double Zoom = 1;
        /// <summary>
        /// Kept in panel pixels, so it is still zoomed; the Don't Care items run after the click
        /// and have no mouse position of their own.
        /// </summary>
        private System.Drawing.Point MenuPoint;                // where the Don't Care menu was opened

        public Form1()
        {
            // Stays false if any step below throws, so that the finally block disposes the
            // half-built form before the exception propagates.
            bool constructed = false;
            try
            {
                this.InitializeComponent();
                ((global::Panel)this.panelImage).SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                ((global::Panel)this.panelImage).SetStyle(ControlStyles.DoubleBuffer, true);
                this.splitContainer1.AutoScroll = true;
                this.splitContainer1.Panel1.AutoScroll = true;
                this.splitContainer1.Panel2.AutoScroll = true;
                // Undocking keeps the panels at the size SizePanels gives them instead of
                // stretching them over their halves; with AutoScroll on, a half then scrolls when
                // the zoomed image is larger than it.
                this.splitContainer1.Panel1.Dock = DockStyle.None;
                this.splitContainer1.Panel2.Dock = DockStyle.None;
                this.panelImage.AutoScroll = true;
                this.panelReference.AutoScroll = true;
                this.panelImage.Dock = DockStyle.None;
                this.panelReference.Dock = DockStyle.None;
                this.Settings = new welleZo.AdvancedSettings();
                // Wired here because the settings dialog's controls are relabelled by this form.
                this.Settings.checkBoxArray.CheckedChanged += new System.EventHandler(this.checkBoxArray_CheckedChanged);
                // No window is held at start, so the first left drag begins with a hit test.
                Module1.Grabbed = false;
                // The angle spinners hold degrees, and AutoAdjustSearch passes their values
                // unconverted.
                Status.AngleUnit = Status.FromDegrees;
                // While GUILocked is true, the aligner spinner handlers change nothing, so
                // spinners can be set from code without pushing each value to the aligners.
                this.GUILocked = false;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Called from Dispose(true) in the designer part, before the base class disposes; the
        /// container holds the tooltip and the context menu.
        /// </summary>
        private void DisposeComponents()
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        private void checkBoxShowTrain_CheckedChanged(object sender, EventArgs e)
        {
            this.panelImage.Refresh();
        }

        private void buttonAddFiles_Click(object sender, EventArgs e)
        { }

        /// <summary>
        /// Only the list is emptied; Input, Aligned and both panels keep showing the last image.
        /// </summary>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            this.listBoxImages.Items.Clear();
        }

        private void checkBoxWholeImage_CheckedChanged(object sender, EventArgs e)
        {
            this.panelImage.Refresh();
        }

        private void checkBoxEdges_CheckedChanged(object sender, EventArgs e)
        {
            this.panelImage.Refresh();
            this.panelReference.Refresh();
        }

        private void buttonDeformation_Click(object sender, EventArgs e)
        {
            this.panelImage.Refresh();
            this.panelReference.Refresh();
        }


        /// <summary>
        /// With the box checked, Number is relabelled Columns and Rows appears, so the reference
        /// gets a grid of aligners; unchecked, only Number is used.
        /// </summary>
        private void checkBoxArray_CheckedChanged(object sender, EventArgs e)
        {
            
            string Text;
            if (Settings.checkBoxArray.Checked) {
                Text = "Columns";
            } else { 
                Text = "Number";
            }


            Settings.labelNumber.Text = Text;
            Settings.numericUpDownRows.Visible = Settings.checkBoxArray.Checked;
            Settings.labelRows.Visible = Settings.checkBoxArray.Checked;
        }

        /// <summary>
        /// Wired to the minimum X spinner; the maximum X handler also writes this spinner, so a
        /// change there can reach AutoAdjustSearch twice.
        /// </summary>
        private void numericUpDownXShift_ValueChanged(object sender, EventArgs e)
        {
            if (!this.GUILocked)
            {
                AutoAdjustSearch();
            }
        }

        private void numericUpDownYShift_ValueChanged(object sender, EventArgs e)
        {
            if (!this.GUILocked)
            {
                AutoAdjustSearch();
            }
        }

        private void numericUpDownAngleMin_ValueChanged(object sender, EventArgs e)
        {
            if (!this.GUILocked)
            {
                AutoAdjustSearch();
            }
        }

        private void numericUpDownAngleMax_ValueChanged(object sender, EventArgs e)
        {
            if (!this.GUILocked)
            {
                // The angle range is kept symmetric: a maximum of 10 forces the minimum to -10,
                // which fits the minimum spinner's -180..0 range.
                decimal lower = -this.numericUpDownAngleMax.Value;
                this.numericUpDownAngleMin.Value = lower;
                AutoAdjustSearch();
            }
        }

        private void numericUpDownScaleMin_ValueChanged(object sender, EventArgs e)
        {
            if (!this.GUILocked)
            {
                AutoAdjustSearch();
            }
        }

        private void numericUpDownScaleMax_ValueChanged(object sender, EventArgs e)
        {
            // Scale is in percent, so 100 * 100 makes the minimum the reciprocal of the maximum:
            // 125 gives 10000 / 125 = 80, that is x0.8 to x1.25. The largest maximum, 140, gives
            // about 71.4, still above the minimum spinner's floor of 70.
            long UNITY = 100 * 100;
            if (!this.GUILocked)
            {
                decimal upper = this.numericUpDownScaleMax.Value;
                decimal lower = UNITY / upper;
                // Writing the minimum raises its own ValueChanged only when the minimum changes, so
                // this handler calls AutoAdjustSearch itself as well.
                this.numericUpDownScaleMin.Value = lower;
                AutoAdjustSearch();
            }
        }

        private void checkBoxDisk_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        private void addImagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.openFileDialogImages.ShowDialog() == DialogResult.OK)
            {
                // SelectedIndex is -1 when nothing is selected, so index + 1 selects the first
                // item; setting it raises SelectedIndexChanged, which loads that image.
                int index = this.listBoxImages.SelectedIndex;
                this.listBoxImages.Items.AddRange(this.openFileDialogImages.FileNames);
                this.listBoxImages.SelectedIndex = index + 1;
            }
        }

        private void checkBoxShowDetect_CheckedChanged(object sender, EventArgs e)
        {
            panelImage.Refresh();
        }

        private void checkBoxLowMask_CheckedChanged(object sender, EventArgs e)
        {
            // Low and High Mask are exclusive; unchecking the other box raises its own handler,
            // which repaints as well.
            if (checkBoxHighMask.Checked && checkBoxLowMask.Checked)
            {
                checkBoxHighMask.Checked = false;
            }
            panelReference.Refresh();
        }

        private void checkBoxHighMask_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxHighMask.Checked && checkBoxLowMask.Checked)
            {
                checkBoxLowMask.Checked = false;
            }
            panelReference.Refresh();
        }

        private void checkBoxDifferences_CheckedChanged(object sender, EventArgs e)
        {
            panelReference.Refresh();
        }

        void Form1_Resize(object sender, EventArgs e)
        {
            // A minimized window has no client area to split; the layout is redone when it is restored.
            if (this.WindowState == FormWindowState.Minimized)
                return;
            splitContainer1.SuspendLayout();
            // The group boxes are anchored right, so the image area runs from the client's left
            // edge to the aligner group. With the designer layout this is 1274 pixels wide, and
            // the splitter at 637 gives the input and the reference equal halves.
            splitContainer1.Width = groupBoxAligner.Location.X - this.ClientRectangle.X;
            splitContainer1.Height = this.ClientSize.Height;
            splitContainer1.SplitterDistance = splitContainer1.Width/2;
            splitContainer1.ResumeLayout();
        }

        private void numericUpDownMaxDX_ValueChanged(object sender, EventArgs e)
        {
            if (!this.GUILocked)
            {
                // The shift range is kept symmetric about zero: a maximum of 32 forces the minimum
                // to -32, and the search is adjusted here even when the minimum was already -32.
                decimal lower = -this.numericUpDownMaxDX.Value;
                this.numericUpDownMinDX.Value = lower;
                AutoAdjustSearch();
            }
        }

        private void numericUpDownMaxDy_ValueChanged(object sender, EventArgs e)
        {
            if (!this.GUILocked)
            {
                decimal lower = -this.numericUpDownMaxDy.Value;
                this.numericUpDownMinDY.Value = lower;
                AutoAdjustSearch();
            }
        }

        

        private void Form1_Load(object sender, EventArgs e)
        {
            // The first layout uses the same rule as every later resize.
            Form1_Resize(sender, e);
        }

        private void checkBoxNormalize_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.GUILocked)
            {
                // SetMode keeps these two modes exclusive, so Perform runs at most once here. It
                // realigns with the new normalization, and it also re-detects in Detect mode.
                if (this.alignOnlyToolStripMenuItem.Checked)
                {
                    Perform(true, false, this.checkBoxNormalize.Checked) ;
                    panelReference.Refresh();
                }
                if (this.inspectToolStripMenuItem.Checked)
                {
                    Perform(true, true, this.checkBoxNormalize.Checked);
                    panelReference.Refresh();
                }
            }
    
        }

        private void checkBoxShowAligners_CheckedChanged(object sender, EventArgs e)
        {
            this.panelImage.Refresh();
        }

        // Realigns the current image onto the reference, then finds where it is out of tolerance
        private void Perform(bool Align, bool Detect, bool Normalize)
        {
            // There is nothing to compare against while the Comparator is idle, and nothing to
            // align while no image is loaded.
            if (this.Comparator.Mode == ComparatorMode.CompareIdle || this.Input.Width == 0)
            {
                return;
            }
            // Set before both stages, so the alignment and the differences use the same
            // normalization.
            this.Comparator.Normalize = Normalize;
            if (Align)
            {
                this.Comparator.Align(this.Input, this.Aligned);
                this.Overrun = this.Comparator.Overrun;
                // The motion statistics are refreshed and shown in the Real Motion labels after
                // every alignment.
                this.Comparator.UpdateRanges(0);
                ShowRanges();
            }
            // After a reset or a model load, Aligned is a fresh empty image, so a detection
            // without an alignment does nothing until an image has been aligned.
            if (Detect && this.Aligned.Width > 0)
            {
                this.Comparator.Differences(this.Aligned, this.Defects);
            }
            this.panelReference.Refresh();
        }

        // Gives all the aligners the shift, angle and scale allowances and the matching mode
        private void AutoAdjustSearch()
        {
            // Spinner changes made before a reference exists are not lost: Reset Reference calls
            // this method once the aligners exist.
            if (this.Comparator.NumAligners == 0)
            {
                return;
            }
            this.Comparator.AlignerIndex = -1;                 // all of them
            // The shift spinners give whole pixels, and the scale spinners give percent divided by
            // 100, so 80 and 125 become factors 0.8 and 1.25.
            this.Comparator.AlignerSearchRange((int)this.numericUpDownMinDX.Value, (int)this.numericUpDownMinDY.Value,
                (int)this.numericUpDownMaxDX.Value, (int)this.numericUpDownMaxDy.Value,
                (double)this.numericUpDownAngleMin.Value, (double)this.numericUpDownAngleMax.Value,
                (double)this.numericUpDownScaleMin.Value / 100, (double)this.numericUpDownScaleMax.Value / 100);
            // Edges is set one aligner at a time by selecting each index, and the loop leaves
            // AlignerIndex on the last aligner.
            for (int i = 0; i < this.Comparator.NumAligners; i++)
            {
                this.Comparator.AlignerIndex = i;
                this.Comparator.Aligner.Edges = this.checkBoxEdges.Checked;
            }
            this.panelImage.Refresh();
        }

        private void ShowRanges()
        {
            // Scaling is multiplied by 100 for display, so a measured factor of 0.955 reads as
            // 95.5.
            this.labelXRange.Text = string.Format("X Shift {0:0.0} .. {1:0.0}", this.Comparator.MinShiftX, this.Comparator.MaxShiftX);
            this.labelYRange.Text = string.Format("Y Shift {0:0.0} .. {1:0.0}", this.Comparator.MinShiftY, this.Comparator.MaxShiftY);
            this.labelAngleRange.Text = string.Format("Angle ° {0:0.00} .. {1:0.00}", this.Comparator.MinRotation, this.Comparator.MaxRotation);
            this.labelScaleRange.Text = string.Format("Scale % {0:0.0} .. {1:0.0}", 100 * this.Comparator.MinScaling, 100 * this.Comparator.MaxScaling);
        }

        // The panels take the size of the zoomed image, so that their containers scroll
        private void SizePanels()
        {
            // The size is truncated: a 1000 x 600 image at 1/3 gives a 333 x 200 panel, and the
            // reference panel always gets the same size.
            this.panelImage.Size = new System.Drawing.Size((int)(this.Input.Width * this.Zoom), (int)(this.Input.Height * this.Zoom));
            this.panelReference.Size = this.panelImage.Size;
        }

        private void SetZoom(double Zoom)
        {
            // The panels are resized before repainting, so scrolling matches the new scale.
            this.Zoom = Zoom;
            SizePanels();
            this.panelImage.Refresh();
            this.panelReference.Refresh();
        }

        // The four modes are exclusive
        private void SetMode(ToolStripMenuItem Item)
        {
            // A null item unchecks all four modes, so neither the list selection nor the Normalize
            // box then starts an alignment.
            foreach (ToolStripMenuItem Mode in new[] { this.editAlignersToolStripMenuItem, this.editDetectsToolStripMenuItem, this.alignOnlyToolStripMenuItem, this.inspectToolStripMenuItem })
            {
                Mode.Checked = Mode == Item;
            }
        }

        private void EnableTolerancing(bool Started)
        {
            // Start is disabled while a sequence runs, and Accept, Accept All and End are enabled
            // only during one.
            this.buttonStartTolerancing.Enabled = !Started;
            this.buttonAccept.Enabled = Started;
            this.buttonAcceptAll.Enabled = Started;
            this.buttonStopTolerancing.Enabled = Started;
        }

        // The input image with the windows being shown or edited
        private void panelImage_Paint(object sender, PaintEventArgs e)
        {
            if (this.Input.Width == 0)
            {
                return;
            }
            // Graph draws on this paint's Graphics until ReleaseGraphics is called. Its Zoom is
            // set again on each paint because both panels and the mouse code share it.
            Graph.UseGraphics(e.Graphics);
            Graph.Zoom = this.Zoom;
            this.Input.Draw(false);
            if (this.Comparator.Mode != ComparatorMode.CompareIdle)
            {
                // Windows appear when their box is checked or their edit mode is on; the second
                // DrawROI argument is true only in the matching edit mode.
                if (this.checkBoxShowAligners.Checked || this.editAlignersToolStripMenuItem.Checked)
                {
                    // The search windows are drawn first, so each green training window is drawn
                    // over its cyan search window.
                    Graph.LineColor = PredefinedColors.Cyan;
                    this.Comparator.DrawROI(ROITypes.Search, this.editAlignersToolStripMenuItem.Checked);
                    Graph.LineColor = PredefinedColors.Green;
                    this.Comparator.DrawROI(ROITypes.Train, this.editAlignersToolStripMenuItem.Checked);
                }
                if (this.checkBoxShowDetect.Checked || this.editDetectsToolStripMenuItem.Checked)
                {
                    Graph.LineColor = PredefinedColors.Yellow;
                    this.Comparator.DrawROI(ROITypes.Detect, this.editDetectsToolStripMenuItem.Checked);
                }
            }
            Graph.ReleaseGraphics(e.Graphics);
        }

        // The realigned image (the reference before any alignment) or a tolerance mask, with the differences and the clip
        private void panelReference_Paint(object sender, PaintEventArgs e)
        {
            if (this.Comparator.Mode == ComparatorMode.CompareIdle)
            {
                return;
            }
            Graph.UseGraphics(e.Graphics);
            Graph.Zoom = this.Zoom;
            // Order of choice: the low mask, then the high mask, then the reference while nothing
            // has been aligned, and otherwise null, which means Aligned.
            Image Shown = this.checkBoxLowMask.Checked ? this.Comparator.LowBound : this.checkBoxHighMask.Checked ? this.Comparator.HighBound
                : this.Aligned.Width == 0 ? this.Comparator.Reference : null;
            (Shown ?? this.Aligned).Draw(false);
            if (Shown != null)
            {
                // Only the image fetched from the Comparator is disposed; Aligned belongs to the
                // form and is reused by later alignments.
                Shown.Dispose();
            }
            // The red difference dots are drawn only once the Comparator's Mode is Inspected.
            if (this.checkBoxDifferences.Checked && this.Comparator.Mode == ComparatorMode.Inspected)
            {
                Graph.DotColor = PredefinedColors.Red;
                this.Comparator.DrawDifferences(this.Aligned);
            }
            if (this.checkBoxClip.Checked && this.Overrun)
            {
                Graph.FillColor = PredefinedColors.Blue;
                this.Comparator.Clip.Draw();
            }
            Graph.ReleaseGraphics(e.Graphics);
        }

        // A right click while editing the detectors opens the Don't Care menu
        private void panelImage_MouseClick(object sender, MouseEventArgs e)
        {
            // The menu opens only in Edit Detectors mode, so the Don't Care items act only on
            // detector windows.
            if (e.Button == MouseButtons.Right && this.editDetectsToolStripMenuItem.Checked)
            {
                this.MenuPoint = e.Location;
                this.contextMenuStrip1.Show(this.panelImage, e.Location);
            }
        }

        // Moving with the left button down grabs a window being edited, then drags it
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            // Bit mask of window kinds that may be grabbed: training and search windows when
            // editing aligners, detect windows when editing detectors, none otherwise.
            int Types = this.editAlignersToolStripMenuItem.Checked ? (int)(ROITypes.Train | ROITypes.Search)
                : this.editDetectsToolStripMenuItem.Checked ? (int)ROITypes.Detect : 0;
            // Releasing the button or leaving the edit modes drops any grab, so the next drag
            // starts with a fresh hit test.
            if (Types == 0 || e.Button != MouseButtons.Left)
            {
                Module1.Grabbed = false;
                return;
            }
            // Set before the hit test so that the zoomed mouse position is compared with the
            // windows at the shown scale.
            Graph.Zoom = this.Zoom;
            if (!Module1.Grabbed)
            {
                // The first move with the button down only tests for a hit; the window moves on
                // the following moves.
                Module1.Grabbed = this.Comparator.HitROI(e.X, e.Y, Types) != DraggingHandles.NoHandle;
            }
            else
            {
                this.Comparator.DragROI(e.X, e.Y);
                this.panelImage.Refresh();
            }
        }

        private void editAlignersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetMode(this.editAlignersToolStripMenuItem);
            // The menu check changes even while idle, and only the Comparator's Mode waits for a
            // reference to exist.
            if (this.Comparator.Mode != ComparatorMode.CompareIdle)
            {
                this.Comparator.Mode = ComparatorMode.EditingAligners;
            }
            this.panelImage.Refresh();
        }

        private void editDetectsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetMode(this.editDetectsToolStripMenuItem);
            if (this.Comparator.Mode != ComparatorMode.CompareIdle)
            {
                this.Comparator.Mode = ComparatorMode.EditingDetectors;
            }
            this.panelImage.Refresh();
        }

        private void alignOnlyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetMode(this.alignOnlyToolStripMenuItem);
            // The input panel is repainted too, because the previous mode may have shown editable
            // windows.
            Perform(true, false, this.checkBoxNormalize.Checked);
            this.panelImage.Refresh();
        }

        private void inspectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetMode(this.inspectToolStripMenuItem);
            // Checking Differences repaints the reference panel, so the red dots of this
            // inspection are shown.
            this.checkBoxDifferences.Checked = true;
            Perform(true, true, this.checkBoxNormalize.Checked);
            this.panelImage.Refresh();
        }

        // The whole reference becomes the one inspected area, without don't care windows
        private void wholeImageToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            if (this.Comparator.Mode == ComparatorMode.CompareIdle)
            {
                return;
            }
            using (Image Reference = this.Comparator.Reference)
            {
                this.Comparator.DetectorIndex = -1;            // all of them
                this.Comparator.RemoveDetectorROI();
                // The last argument is false here for the inspected area, while Add Don't Care
                // passes true.
                this.Comparator.AddDetectorROI(0, 0, Reference.Width, Reference.Height, false);
            }
            this.panelImage.Refresh();
        }

        // The current image becomes the reference, with the aligners that the advanced settings ask for
        private void resetReferenceToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // The dialog is shown only when an image is loaded, and Cancel leaves the current
            // reference untouched.
            if (this.Input.Width == 0 || this.Settings.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // The richest model the allowances need: a scale maximum above 100 gives Similarity,
            // otherwise an angle maximum above 0 gives Rotation, otherwise Translation. For
            // example, scale 100 and angle 5 give Rotation.
            RegistrationModels Model = this.numericUpDownScaleMax.Value > 100 ? RegistrationModels.Similarity
                : this.numericUpDownAngleMax.Value > 0 ? RegistrationModels.Rotation : RegistrationModels.Translation;
            if (this.Settings.checkBoxArray.Checked)
            {
                this.Comparator.SetReference(this.Input, (int)this.Settings.numericUpDownNumber.Value, (int)this.Settings.numericUpDownRows.Value, Model);
            }
            else
            {
                this.Comparator.SetReference(this.Input, (int)this.Settings.numericUpDownNumber.Value, Model);
            }
            // The new aligners get the spinner ranges and the Edges setting, and the straight
            // tolerances are rebuilt from Noise and Radius.
            AutoAdjustSearch();
            this.Comparator.StraightTolerancing((int)this.numericUpDownNoise.Value, (int)this.numericUpDownRadius.Value);
            EnableTolerancing(false);
            // An empty Aligned makes the reference panel show the new reference and blocks
            // detection until the next alignment.
            this.Aligned.Dispose();
            this.Aligned = new Image();
            ShowRanges();
            SetMode(this.editAlignersToolStripMenuItem);
            this.panelImage.Refresh();
            this.panelReference.Refresh();
        }

        private void loadModelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.openFileDialogModel.ShowDialog() == DialogResult.OK)
            {
                // After the model is read, the same reset follows as for a new reference, but with
                // no mode checked.
                this.Comparator.Read(this.openFileDialogModel.FileName);
                EnableTolerancing(false);
                this.Aligned.Dispose();
                this.Aligned = new Image();
                ShowRanges();
                SetMode(null);
                this.panelImage.Refresh();
                this.panelReference.Refresh();
            }
        }

        private void saveModelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing is saved before a reference exists.
            if (this.Comparator.Mode != ComparatorMode.CompareIdle && this.saveFileDialogModel.ShowDialog() == DialogResult.OK)
            {
                this.Comparator.Write(this.saveFileDialogModel.FileName);
            }
        }

        private void toolStripMenuItemZoom1_Click(object sender, EventArgs e)
        {
            SetZoom(1);
        }

        private void toolStripMenuItemZoom2_Click(object sender, EventArgs e)
        {
            SetZoom(1.0 / 2);
        }

        private void toolStripMenuItemZoom3_Click(object sender, EventArgs e)
        {
            SetZoom(1.0 / 3);
        }

        private void toolStripMenuItemZoom4_Click(object sender, EventArgs e)
        {
            SetZoom(1.0 / 4);
        }

        // Fit: the largest zoom that shows the whole image in its half of the window
        private void windowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.Input.Width > 0)
            {
                // Example: a half of 630 x 1000 and an image of 1280 x 960 give min(0.492, 1.042)
                // = 0.492, so the width limits the zoom.
                SetZoom(Math.Min((double)this.splitContainer1.Panel1.ClientSize.Width / this.Input.Width, (double)this.splitContainer1.Panel1.ClientSize.Height / this.Input.Height));
            }
        }

        // Loads the selected image, and inspects it at once in the Align Only and Detect modes
        private void listBoxImages_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listBoxImages.SelectedIndex < 0)
            {
                return;
            }
            // The path comes from the list as typed in by the open dialog; images are always read
            // as gray.
            this.Input.Read((string)this.listBoxImages.SelectedItem, PixelTypes.Gray);
            SizePanels();
            if (this.alignOnlyToolStripMenuItem.Checked || this.inspectToolStripMenuItem.Checked)
            {
                Perform(true, this.inspectToolStripMenuItem.Checked, this.checkBoxNormalize.Checked);
            }
            this.panelImage.Refresh();
            this.panelReference.Refresh();
        }

        private void checkBoxEdges_CheckedChanged_1(object sender, EventArgs e)
        {
            // AutoAdjustSearch is called directly, so Edges reaches the aligners even while
            // GUILocked is set.
            AutoAdjustSearch();
            checkBoxEdges_CheckedChanged(sender, e);
        }

        // Straight tolerancing follows the noise and the radius at once
        private void numericUpDownNoise_ValueChanged(object sender, EventArgs e)
        {
            if (this.Comparator.Mode == ComparatorMode.CompareIdle)
            {
                return;
            }
            // Both values are passed together, so Noise and Radius rebuild the same bounds.
            this.Comparator.StraightTolerancing((int)this.numericUpDownNoise.Value, (int)this.numericUpDownRadius.Value);
            // There is no realignment here: in Detect mode the current Aligned image is compared
            // again with the new bounds.
            Perform(false, this.inspectToolStripMenuItem.Checked, this.checkBoxNormalize.Checked);
        }

        private void numericUpDownRadius_ValueChanged(object sender, EventArgs e)
        {
            numericUpDownNoise_ValueChanged(sender, e);
        }

        // Statistical tolerancing: Start, then Accept good images, then End computes the bounds
        private void buttonStartTolerancing_Click(object sender, EventArgs e)
        {
            if (this.Comparator.Mode == ComparatorMode.CompareIdle)
            {
                return;
            }
            // The Soft box is passed as it is when Start is clicked.
            this.Comparator.StartTolerancing(this.checkBoxNormal.Checked);
            this.Comparator.ResetRanges();
            EnableTolerancing(true);
        }

        private void buttonAccept_Click(object sender, EventArgs e)
        {
            // Each accepted image is aligned without detection, and the Aligned result is added to
            // the statistics.
            Perform(true, false, this.checkBoxNormalize.Checked);
            this.Comparator.NextTolerancing(this.Aligned);
        }

        private void buttonAcceptAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.listBoxImages.Items.Count; i++)
            {
                // Selecting each item loads its image through SelectedIndexChanged before it is
                // accepted.
                this.listBoxImages.SelectedIndex = i;
                buttonAccept_Click(sender, e);
            }
        }

        private void buttonStopTolerancing_Click(object sender, EventArgs e)
        {
            // Sigma is in percent: the default of 300 gives 3.0, and the spinner range 10..999
            // gives 0.1..9.99.
            this.Comparator.EndTolerancing((double)this.numericUpDownSigma.Value / 100);
            EnableTolerancing(false);
            // In Detect mode, the current image is compared again with the bounds just computed.
            Perform(false, this.inspectToolStripMenuItem.Checked, this.checkBoxNormalize.Checked);
        }

        // A don't care window, an eighth of the reference wide and high, where the menu was opened
        private void addDontCareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (Image Reference = this.Comparator.Reference)
            {
                // Example: a 640 x 480 reference gives an 80 x 60 window; a reference smaller than
                // 64 pixels still gets 8 pixels.
                int Width = Math.Max(8, Reference.Width / 8), Height = Math.Max(8, Reference.Height / 8);
                // The menu point is divided by Zoom and the window is centred on it: at zoom 0.5,
                // a click at (100, 40) gives centre (200, 80) and corner (160, 50).
                this.Comparator.AddDetectorROI((int)(this.MenuPoint.X / this.Zoom) - Width / 2, (int)(this.MenuPoint.Y / this.Zoom) - Height / 2, Width, Height, true);
            }
            this.panelImage.Refresh();
        }

        // The don't care window where the menu was opened; the first detector is the inspected area and stays
        private void removeDontCareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu point is still in zoomed pixels, so Graph.Zoom must match the display
            // before the hit test.
            Graph.Zoom = this.Zoom;
            // DetectorIndex is read after HitROI; index 0 is never removed by this item.
            if (this.Comparator.HitROI(this.MenuPoint.X, this.MenuPoint.Y, (int)ROITypes.Detect) != DraggingHandles.NoHandle && this.Comparator.DetectorIndex > 0)
            {
                this.Comparator.RemoveDetectorROI();
                this.panelImage.Refresh();
            }
        }
    }
}
