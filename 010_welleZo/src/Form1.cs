using System;
using System.Collections.Generic; 
using System.Windows.Forms; 
using System.Drawing.Imaging; 
using System.Drawing.Text; 
using System.Xml.Serialization; 
namespace welleZo
{
    public partial class Form1 : Form
    {
        private AdvancedSettings Settings;
        private bool Overrun;

        public Form1()
        {
            // Set only after every step succeeds; if construction throws, the finally block
            // disposes the partly built form before the exception propagates.
            bool flag = false;
            try
            {
                this.InitializeComponent();
                ((MyPanel)this.panelImage).SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                ((MyPanel)this.panelImage).SetStyle(ControlStyles.DoubleBuffer, true);
                this.splitContainer1.AutoScroll = true;
                this.splitContainer1.Panel1.AutoScroll = true;
                this.splitContainer1.Panel2.AutoScroll = true;
                // Docking is turned off after the designer set Fill so the panels keep their own
                // size and the containers can scroll when images are larger than the view.
                this.splitContainer1.Panel1.Dock = DockStyle.None;
                this.splitContainer1.Panel2.Dock = DockStyle.None;
                this.panelImage.AutoScroll = true;
                this.panelReference.AutoScroll = true;
                this.panelImage.Dock = DockStyle.None;
                this.panelReference.Dock = DockStyle.None;
                this.Settings = new welleZo.AdvancedSettings();
                Module1.gr = false;
                this.GUILocked = false;
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Called from Dispose(true) to release the designer components container; it may be null
        /// if InitializeComponent failed early.
        /// </summary>
        private void my()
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

        private void numericUpDownXShift_ValueChanged(object sender, EventArgs e)
        {
            // GUILocked suppresses these handlers while controls are filled in from code, so
            // loading values does not trigger cascading updates or searches.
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
                // The angle range is kept symmetric: setting 15 as maximum forces -15 as minimum,
                // and the minimum's handler then runs AutoAdjustSearch a second time.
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
            // Scale values are percents, so 100*100 makes the lower bound the reciprocal of the
            // upper: 125 gives 10000/125 = 80, so the search spans the same ratio above and below
            // unity.
            long UNITY = 100 * 100;
            if (!this.GUILocked)
            {
                decimal upper = this.numericUpDownScaleMax.Value;
                decimal lower = UNITY / upper;
                // Writing the minimum here raises its own ValueChanged, which calls
                // AutoAdjustSearch, so this handler does not call it itself.
                this.numericUpDownScaleMin.Value = lower;
                
            }
        }

        private void checkBoxDisk_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        private void addImagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.openFileDialogImages.ShowDialog() == DialogResult.OK)
            {
                int index = this.listBoxImages.SelectedIndex;
                this.listBoxImages.Items.AddRange(this.openFileDialogImages.FileNames);
                // Selects the entry after the previous selection, which is the first new file when
                // nothing was selected (index -1 becomes 0); changing the selection loads that
                // image.
                this.listBoxImages.SelectedIndex = index + 1;
            }
        }

        private void checkBoxShowDetect_CheckedChanged(object sender, EventArgs e)
        {
            panelImage.Refresh();
        }

        private void checkBoxLowMask_CheckedChanged(object sender, EventArgs e)
        {
            // Low and high masks are mutually exclusive; unchecking the other box raises its
            // handler, which repaints too.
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
            splitContainer1.SuspendLayout();
            // The image area runs from the left edge to the aligner group box, which is anchored
            // to the right, and is split evenly between the input and reference panels.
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
                // to -32, whose handler then adjusts the search.
                decimal lower = -this.numericUpDownMaxDX.Value;
                this.numericUpDownMinDX.Value = lower;
            }
        }

        private void numericUpDownMaxDy_ValueChanged(object sender, EventArgs e)
        {
            if (!this.GUILocked)
            {
                decimal lower = -this.numericUpDownMaxDy.Value;
                this.numericUpDownMinDY.Value = lower;
            }
        }

        

        private void Form1_Load(object sender, EventArgs e)
        {
            // Applies the same layout once at startup, since Resize may not fire before the form
            // is first shown.
            Form1_Resize(sender, e);
        }

        private void checkBoxNormalize_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.GUILocked)
            {
                // Changing normalization reruns the current mode at once: align only, or align
                // plus detection when Detect is checked.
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
    }
}
