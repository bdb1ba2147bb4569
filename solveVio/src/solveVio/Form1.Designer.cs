using System.Windows.Forms;

namespace solveVio
{
    partial class Form1
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.fileList = new System.Windows.Forms.ListBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.trackBarBreadth = new System.Windows.Forms.TrackBar();
            this.imagePanel = new System.Windows.Forms.Panel();
            this.trackBarMaxDeviation = new System.Windows.Forms.TrackBar();
            this.groupBoxMode = new System.Windows.Forms.GroupBox();
            this.radioButtonEditOnly = new System.Windows.Forms.RadioButton();
            this.radioButtonRibbon = new System.Windows.Forms.RadioButton();
            this.radioButtonEdge = new System.Windows.Forms.RadioButton();
            this.radioButtonAssess = new System.Windows.Forms.RadioButton();
            this.checkBoxRMS = new System.Windows.Forms.CheckBox();
            this.checkBoxClosed = new System.Windows.Forms.CheckBox();
            this.numericUpDownFraction = new System.Windows.Forms.NumericUpDown();
            this.labelStepThreshold = new System.Windows.Forms.Label();
            this.labelSlopeThreshold = new System.Windows.Forms.Label();
            this.labelSpanThreshold = new System.Windows.Forms.Label();
            this.labelRaising = new System.Windows.Forms.Label();
            this.labelFalling = new System.Windows.Forms.Label();
            this.groupBoxEdge = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dataGridViewInspection = new System.Windows.Forms.DataGridView();
            this.Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Deviation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Intr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Protr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MaxIntrusion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MaxProtrusion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trackBarNominalWidth = new System.Windows.Forms.TrackBar();
            this.checkBoxFit = new System.Windows.Forms.CheckBox();
            this.checkBoxShowHandles = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.numericUpDownDensity = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownThickness = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBoxShowProfiles = new System.Windows.Forms.CheckBox();
            this.checkBoxShowCrosses = new System.Windows.Forms.CheckBox();
            this.numericUpDownLength = new System.Windows.Forms.NumericUpDown();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.image = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.makeCornerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.makeArcToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.makeSplineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.addImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSnakeToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadSnakeFromFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoom41ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.fitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.labelMaxDeviationTitle = new System.Windows.Forms.Label();
            this.labelNominalWidthTitle = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.labelBreadth = new System.Windows.Forms.Label();
            this.labelMaxDeviation = new System.Windows.Forms.Label();
            this.labelNominalWidth = new System.Windows.Forms.Label();
            this.labelLength = new System.Windows.Forms.Label();
            this.labelIntrusions = new System.Windows.Forms.Label();
            this.labelProtrusions = new System.Windows.Forms.Label();
            this.labelMissing = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarBreadth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarMaxDeviation)).BeginInit();
            this.groupBoxMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFraction)).BeginInit();
            this.groupBoxEdge.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInspection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarNominalWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDensity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownThickness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLength)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.image.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileList
            // 
            this.fileList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fileList.Location = new System.Drawing.Point(863, 26);
            this.fileList.Name = "fileList";
            this.fileList.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.fileList.Size = new System.Drawing.Size(160, 589);
            this.fileList.TabIndex = 3;
            this.toolTip1.SetToolTip(this.fileList, "List of available image files (click to load one)");
            this.fileList.SelectedIndexChanged += new System.EventHandler(this.fileList_SelectedIndexChanged);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Snake Gauge Files (*.sng)|*.sng";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "sng";
            this.saveFileDialog1.Filter = "Snake Gauge Files (*.sng)|*.sng";
            // 
            // openFileDialog2
            // 
            this.openFileDialog2.Filter = "Image Files (*.bmp, *.jpg, , *.png, *.tif, *.pgm, *.ppm)|*.bmp;*.jpg;*.png;*.tif;" +
                "*.pgm;*.ppm";
            this.openFileDialog2.Multiselect = true;
            // 
            // trackBarBreadth
            // 
            this.trackBarBreadth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBarBreadth.Location = new System.Drawing.Point(1194, 76);
            this.trackBarBreadth.Maximum = 512;
            this.trackBarBreadth.Minimum = 5;
            this.trackBarBreadth.Name = "trackBarBreadth";
            this.trackBarBreadth.Size = new System.Drawing.Size(147, 45);
            this.trackBarBreadth.SmallChange = 5;
            this.trackBarBreadth.TabIndex = 23;
            this.toolTip1.SetToolTip(this.trackBarBreadth, "Distance\r\n\r\nto the axis");
            this.trackBarBreadth.Value = 50;
            this.trackBarBreadth.Scroll += new System.EventHandler(this.trackBarBreadth_Scroll);
            // 
            // imagePanel
            // 
            this.imagePanel.AutoScroll = true;
            this.imagePanel.Location = new System.Drawing.Point(0, 0);
            this.imagePanel.Name = "imagePanel";
            this.imagePanel.Size = new System.Drawing.Size(856, 613);
            this.imagePanel.TabIndex = 0;
            this.toolTip1.SetToolTip(this.imagePanel, "This is where the processed images are displayed (use Add Images)");
            this.imagePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.imagePanel_Paint);
            this.imagePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imagePanel_MouseDown);
            this.imagePanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imagePanel_MouseMove);
            // 
            // trackBarMaxDeviation
            // 
            this.trackBarMaxDeviation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBarMaxDeviation.Location = new System.Drawing.Point(1229, 269);
            this.trackBarMaxDeviation.Maximum = 50;
            this.trackBarMaxDeviation.Minimum = 1;
            this.trackBarMaxDeviation.Name = "trackBarMaxDeviation";
            this.trackBarMaxDeviation.Size = new System.Drawing.Size(147, 45);
            this.trackBarMaxDeviation.TabIndex = 25;
            this.toolTip1.SetToolTip(this.trackBarMaxDeviation, "Maximum allowed deviation from the nominal value");
            this.trackBarMaxDeviation.Value = 5;
            this.trackBarMaxDeviation.Visible = false;
            this.trackBarMaxDeviation.Scroll += new System.EventHandler(this.trackBarMaxDeviation_Scroll);
            // 
            // groupBoxMode
            // 
            this.groupBoxMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxMode.Controls.Add(this.radioButtonEditOnly);
            this.groupBoxMode.Controls.Add(this.radioButtonRibbon);
            this.groupBoxMode.Controls.Add(this.radioButtonEdge);
            this.groupBoxMode.Controls.Add(this.radioButtonAssess);
            this.groupBoxMode.Location = new System.Drawing.Point(1032, 38);
            this.groupBoxMode.Name = "groupBoxMode";
            this.groupBoxMode.Size = new System.Drawing.Size(121, 115);
            this.groupBoxMode.TabIndex = 10;
            this.groupBoxMode.TabStop = false;
            this.groupBoxMode.Text = "Mode";
            this.toolTip1.SetToolTip(this.groupBoxMode, "Kind of inspection performed");
            // 
            // radioButtonEditOnly
            // 
            this.radioButtonEditOnly.AutoSize = true;
            this.radioButtonEditOnly.Checked = true;
            this.radioButtonEditOnly.Location = new System.Drawing.Point(15, 17);
            this.radioButtonEditOnly.Name = "radioButtonEditOnly";
            this.radioButtonEditOnly.Size = new System.Drawing.Size(67, 17);
            this.radioButtonEditOnly.TabIndex = 3;
            this.radioButtonEditOnly.TabStop = true;
            this.radioButtonEditOnly.Text = "Edit Only";
            this.toolTip1.SetToolTip(this.radioButtonEditOnly, "No inspection, just edit the shape");
            this.radioButtonEditOnly.UseVisualStyleBackColor = true;
            this.radioButtonEditOnly.CheckedChanged += new System.EventHandler(this.radioButtonEditOnly_CheckedChanged);
            // 
            // radioButtonRibbon
            // 
            this.radioButtonRibbon.AutoSize = true;
            this.radioButtonRibbon.Location = new System.Drawing.Point(15, 84);
            this.radioButtonRibbon.Name = "radioButtonRibbon";
            this.radioButtonRibbon.Size = new System.Drawing.Size(97, 17);
            this.radioButtonRibbon.TabIndex = 2;
            this.radioButtonRibbon.Text = "Inspect Ribbon";
            this.toolTip1.SetToolTip(this.radioButtonRibbon, "Measure anomalies in the width");
            this.radioButtonRibbon.UseVisualStyleBackColor = true;
            this.radioButtonRibbon.CheckedChanged += new System.EventHandler(this.radioButtonRibbon_CheckedChanged);
            // 
            // radioButtonEdge
            // 
            this.radioButtonEdge.AutoSize = true;
            this.radioButtonEdge.Location = new System.Drawing.Point(15, 61);
            this.radioButtonEdge.Name = "radioButtonEdge";
            this.radioButtonEdge.Size = new System.Drawing.Size(88, 17);
            this.radioButtonEdge.TabIndex = 1;
            this.radioButtonEdge.Text = "Inspect Edge";
            this.toolTip1.SetToolTip(this.radioButtonEdge, "Measure deviations form the ideal shape");
            this.radioButtonEdge.UseVisualStyleBackColor = true;
            this.radioButtonEdge.CheckedChanged += new System.EventHandler(this.radioButtonEdge_CheckedChanged);
            // 
            // radioButtonAssess
            // 
            this.radioButtonAssess.AutoSize = true;
            this.radioButtonAssess.Location = new System.Drawing.Point(15, 38);
            this.radioButtonAssess.Name = "radioButtonAssess";
            this.radioButtonAssess.Size = new System.Drawing.Size(86, 17);
            this.radioButtonAssess.TabIndex = 0;
            this.radioButtonAssess.Text = "Assess Edge";
            this.toolTip1.SetToolTip(this.radioButtonAssess, "Measure the edge characteristics");
            this.radioButtonAssess.UseVisualStyleBackColor = true;
            this.radioButtonAssess.CheckedChanged += new System.EventHandler(this.radioButtonAssess_CheckedChanged);
            // 
            // checkBoxRMS
            // 
            this.checkBoxRMS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxRMS.AutoSize = true;
            this.checkBoxRMS.Location = new System.Drawing.Point(1341, 300);
            this.checkBoxRMS.Name = "checkBoxRMS";
            this.checkBoxRMS.Size = new System.Drawing.Size(50, 17);
            this.checkBoxRMS.TabIndex = 27;
            this.checkBoxRMS.Text = "RMS";
            this.toolTip1.SetToolTip(this.checkBoxRMS, "Root-mean-square or absolute deviation");
            this.checkBoxRMS.UseVisualStyleBackColor = true;
            this.checkBoxRMS.Visible = false;
            this.checkBoxRMS.CheckedChanged += new System.EventHandler(this.checkBoxRMS_CheckedChanged);
            // 
            // checkBoxClosed
            // 
            this.checkBoxClosed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxClosed.AutoSize = true;
            this.checkBoxClosed.Location = new System.Drawing.Point(1347, 104);
            this.checkBoxClosed.Name = "checkBoxClosed";
            this.checkBoxClosed.Size = new System.Drawing.Size(58, 17);
            this.checkBoxClosed.TabIndex = 28;
            this.checkBoxClosed.Text = "Closed";
            this.toolTip1.SetToolTip(this.checkBoxClosed, "The last vertex links to the first one");
            this.checkBoxClosed.UseVisualStyleBackColor = true;
            this.checkBoxClosed.CheckedChanged += new System.EventHandler(this.checkBoxClosed_CheckedChanged);
            // 
            // numericUpDownFraction
            // 
            this.numericUpDownFraction.Location = new System.Drawing.Point(127, 23);
            this.numericUpDownFraction.Name = "numericUpDownFraction";
            this.numericUpDownFraction.Size = new System.Drawing.Size(47, 20);
            this.numericUpDownFraction.TabIndex = 29;
            this.toolTip1.SetToolTip(this.numericUpDownFraction, "Quantile value");
            this.numericUpDownFraction.Value = new decimal(new int[] {
            95,
            0,
            0,
            0});
            this.numericUpDownFraction.ValueChanged += new System.EventHandler(this.numericUpDownFraction_ValueChanged);
            // 
            // labelStepThreshold
            // 
            this.labelStepThreshold.AutoSize = true;
            this.labelStepThreshold.Location = new System.Drawing.Point(13, 43);
            this.labelStepThreshold.Name = "labelStepThreshold";
            this.labelStepThreshold.Size = new System.Drawing.Size(82, 13);
            this.labelStepThreshold.TabIndex = 31;
            this.labelStepThreshold.Text = "Step Threshold:";
            this.toolTip1.SetToolTip(this.labelStepThreshold, "Suitable threshold on the minimum step, for the given risk");
            // 
            // labelSlopeThreshold
            // 
            this.labelSlopeThreshold.AutoSize = true;
            this.labelSlopeThreshold.Location = new System.Drawing.Point(13, 65);
            this.labelSlopeThreshold.Name = "labelSlopeThreshold";
            this.labelSlopeThreshold.Size = new System.Drawing.Size(87, 13);
            this.labelSlopeThreshold.TabIndex = 32;
            this.labelSlopeThreshold.Text = "Slope Threshold:";
            this.toolTip1.SetToolTip(this.labelSlopeThreshold, "Suitable threshold on the minimum slope, for the given risk");
            // 
            // labelSpanThreshold
            // 
            this.labelSpanThreshold.AutoSize = true;
            this.labelSpanThreshold.Location = new System.Drawing.Point(13, 87);
            this.labelSpanThreshold.Name = "labelSpanThreshold";
            this.labelSpanThreshold.Size = new System.Drawing.Size(85, 13);
            this.labelSpanThreshold.TabIndex = 33;
            this.labelSpanThreshold.Text = "Span Threshold:";
            this.toolTip1.SetToolTip(this.labelSpanThreshold, "Suitable threshold on the maximum span, for the given risk");
            // 
            // labelRaising
            // 
            this.labelRaising.AutoSize = true;
            this.labelRaising.Location = new System.Drawing.Point(12, 111);
            this.labelRaising.Name = "labelRaising";
            this.labelRaising.Size = new System.Drawing.Size(45, 13);
            this.labelRaising.TabIndex = 34;
            this.labelRaising.Text = "Raising:";
            this.toolTip1.SetToolTip(this.labelRaising, "Number of raising edges detected");
            // 
            // labelFalling
            // 
            this.labelFalling.AutoSize = true;
            this.labelFalling.Location = new System.Drawing.Point(13, 136);
            this.labelFalling.Name = "labelFalling";
            this.labelFalling.Size = new System.Drawing.Size(40, 13);
            this.labelFalling.TabIndex = 35;
            this.labelFalling.Text = "Falling:";
            this.toolTip1.SetToolTip(this.labelFalling, "Number of falling edges detected");
            // 
            // groupBoxEdge
            // 
            this.groupBoxEdge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxEdge.Controls.Add(this.labelStepThreshold);
            this.groupBoxEdge.Controls.Add(this.labelFalling);
            this.groupBoxEdge.Controls.Add(this.numericUpDownFraction);
            this.groupBoxEdge.Controls.Add(this.labelRaising);
            this.groupBoxEdge.Controls.Add(this.label3);
            this.groupBoxEdge.Controls.Add(this.labelSpanThreshold);
            this.groupBoxEdge.Controls.Add(this.labelSlopeThreshold);
            this.groupBoxEdge.Location = new System.Drawing.Point(1029, 214);
            this.groupBoxEdge.Name = "groupBoxEdge";
            this.groupBoxEdge.Size = new System.Drawing.Size(179, 162);
            this.groupBoxEdge.TabIndex = 36;
            this.groupBoxEdge.TabStop = false;
            this.groupBoxEdge.Text = "Edge Assessment";
            this.toolTip1.SetToolTip(this.groupBoxEdge, "Statistics of edge strength and polarity");
            this.groupBoxEdge.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 13);
            this.label3.TabIndex = 30;
            this.label3.Text = "Statistical Fraction (%)";
            this.toolTip1.SetToolTip(this.label3, "Quantile value");
            // 
            // dataGridViewInspection
            // 
            this.dataGridViewInspection.AllowUserToAddRows = false;
            this.dataGridViewInspection.AllowUserToDeleteRows = false;
            this.dataGridViewInspection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewInspection.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Type,
            this.Deviation,
            this.Intr,
            this.Protr,
            this.MaxIntrusion,
            this.MaxProtrusion});
            this.dataGridViewInspection.Location = new System.Drawing.Point(1023, 382);
            this.dataGridViewInspection.Name = "dataGridViewInspection";
            this.dataGridViewInspection.ReadOnly = true;
            this.dataGridViewInspection.RowHeadersVisible = false;
            this.dataGridViewInspection.Size = new System.Drawing.Size(413, 232);
            this.dataGridViewInspection.TabIndex = 37;
            this.toolTip1.SetToolTip(this.dataGridViewInspection, "Deviation, intrusion and protrusion assessment");
            this.dataGridViewInspection.Visible = false;
            // 
            // Type
            // 
            this.Type.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Type.HeaderText = "Type";
            this.Type.Name = "Type";
            this.Type.ReadOnly = true;
            this.Type.Width = 56;
            // 
            // Deviation
            // 
            this.Deviation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Deviation.HeaderText = "Deviation";
            this.Deviation.Name = "Deviation";
            this.Deviation.ReadOnly = true;
            this.Deviation.Width = 77;
            // 
            // Intr
            // 
            this.Intr.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Intr.HeaderText = "Intr. (%)";
            this.Intr.Name = "Intr";
            this.Intr.ReadOnly = true;
            this.Intr.Width = 67;
            // 
            // Protr
            // 
            this.Protr.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Protr.HeaderText = "Protr. (%)";
            this.Protr.Name = "Protr";
            this.Protr.ReadOnly = true;
            this.Protr.Width = 74;
            // 
            // MaxIntrusion
            // 
            this.MaxIntrusion.HeaderText = "Max Intr.";
            this.MaxIntrusion.Name = "MaxIntrusion";
            this.MaxIntrusion.ReadOnly = true;
            this.MaxIntrusion.Width = 67;
            // 
            // MaxProtrusion
            // 
            this.MaxProtrusion.HeaderText = "Max Prot.";
            this.MaxProtrusion.Name = "MaxProtrusion";
            this.MaxProtrusion.ReadOnly = true;
            this.MaxProtrusion.Width = 67;
            // 
            // trackBarNominalWidth
            // 
            this.trackBarNominalWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBarNominalWidth.Location = new System.Drawing.Point(1227, 213);
            this.trackBarNominalWidth.Maximum = 512;
            this.trackBarNominalWidth.Minimum = 5;
            this.trackBarNominalWidth.Name = "trackBarNominalWidth";
            this.trackBarNominalWidth.Size = new System.Drawing.Size(147, 45);
            this.trackBarNominalWidth.TabIndex = 42;
            this.toolTip1.SetToolTip(this.trackBarNominalWidth, "Nominal width value");
            this.trackBarNominalWidth.Value = 50;
            this.trackBarNominalWidth.Visible = false;
            this.trackBarNominalWidth.Scroll += new System.EventHandler(this.trackBarNominalWidth_Scroll);
            // 
            // checkBoxFit
            // 
            this.checkBoxFit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxFit.AutoSize = true;
            this.checkBoxFit.Location = new System.Drawing.Point(1396, 271);
            this.checkBoxFit.Name = "checkBoxFit";
            this.checkBoxFit.Size = new System.Drawing.Size(37, 17);
            this.checkBoxFit.TabIndex = 46;
            this.checkBoxFit.Text = "Fit";
            this.toolTip1.SetToolTip(this.checkBoxFit, "Perform local fitting (per section) of the edge point");
            this.checkBoxFit.UseVisualStyleBackColor = true;
            this.checkBoxFit.Visible = false;
            this.checkBoxFit.CheckedChanged += new System.EventHandler(this.checkBoxFit_CheckedChanged);
            // 
            // checkBoxShowHandles
            // 
            this.checkBoxShowHandles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxShowHandles.AutoSize = true;
            this.checkBoxShowHandles.Checked = true;
            this.checkBoxShowHandles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowHandles.Location = new System.Drawing.Point(1347, 81);
            this.checkBoxShowHandles.Name = "checkBoxShowHandles";
            this.checkBoxShowHandles.Size = new System.Drawing.Size(65, 17);
            this.checkBoxShowHandles.TabIndex = 47;
            this.checkBoxShowHandles.Text = "Handles";
            this.toolTip1.SetToolTip(this.checkBoxShowHandles, "Show the dragging handles");
            this.checkBoxShowHandles.UseVisualStyleBackColor = true;
            this.checkBoxShowHandles.CheckedChanged += new System.EventHandler(this.checkBoxShowHandles_CheckedChanged);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1042, 166);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 13);
            this.label4.TabIndex = 38;
            this.label4.Text = "Profile Density";
            this.toolTip1.SetToolTip(this.label4, "Spacing of the sampled profiles");
            // 
            // numericUpDownDensity
            // 
            this.numericUpDownDensity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDownDensity.Location = new System.Drawing.Point(1136, 162);
            this.numericUpDownDensity.Maximum = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.numericUpDownDensity.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownDensity.Name = "numericUpDownDensity";
            this.numericUpDownDensity.Size = new System.Drawing.Size(39, 20);
            this.numericUpDownDensity.TabIndex = 39;
            this.toolTip1.SetToolTip(this.numericUpDownDensity, "Spacing of the sampled profiles");
            this.numericUpDownDensity.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownDensity.ValueChanged += new System.EventHandler(this.numericUpDownDensity_ValueChanged);
            // 
            // numericUpDownThickness
            // 
            this.numericUpDownThickness.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDownThickness.Location = new System.Drawing.Point(1300, 162);
            this.numericUpDownThickness.Maximum = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.numericUpDownThickness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownThickness.Name = "numericUpDownThickness";
            this.numericUpDownThickness.Size = new System.Drawing.Size(39, 20);
            this.numericUpDownThickness.TabIndex = 41;
            this.toolTip1.SetToolTip(this.numericUpDownThickness, "Width of the sampled profiles");
            this.numericUpDownThickness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownThickness.ValueChanged += new System.EventHandler(this.numericUpDownThickness_ValueChanged);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(1206, 166);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 13);
            this.label5.TabIndex = 40;
            this.label5.Text = "Profile Thickness";
            this.toolTip1.SetToolTip(this.label5, "Width of the sampled profiles");
            // 
            // checkBoxShowProfiles
            // 
            this.checkBoxShowProfiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxShowProfiles.AutoSize = true;
            this.checkBoxShowProfiles.Location = new System.Drawing.Point(1045, 191);
            this.checkBoxShowProfiles.Name = "checkBoxShowProfiles";
            this.checkBoxShowProfiles.Size = new System.Drawing.Size(90, 17);
            this.checkBoxShowProfiles.TabIndex = 44;
            this.checkBoxShowProfiles.Text = "Show Profiles";
            this.toolTip1.SetToolTip(this.checkBoxShowProfiles, "Make the profile traces visible");
            this.checkBoxShowProfiles.UseVisualStyleBackColor = true;
            this.checkBoxShowProfiles.CheckedChanged += new System.EventHandler(this.checkBoxShowProfiles_CheckedChanged);
            // 
            // checkBoxShowCrosses
            // 
            this.checkBoxShowCrosses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxShowCrosses.AutoSize = true;
            this.checkBoxShowCrosses.Location = new System.Drawing.Point(1210, 188);
            this.checkBoxShowCrosses.Name = "checkBoxShowCrosses";
            this.checkBoxShowCrosses.Size = new System.Drawing.Size(93, 17);
            this.checkBoxShowCrosses.TabIndex = 45;
            this.checkBoxShowCrosses.Text = "Show Crosses";
            this.toolTip1.SetToolTip(this.checkBoxShowCrosses, "Show the edge points as crosses");
            this.checkBoxShowCrosses.UseVisualStyleBackColor = true;
            this.checkBoxShowCrosses.CheckedChanged += new System.EventHandler(this.checkBoxShowCrosses_CheckedChanged);
            // 
            // numericUpDownLength
            // 
            this.numericUpDownLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDownLength.Location = new System.Drawing.Point(1341, 323);
            this.numericUpDownLength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownLength.Name = "numericUpDownLength";
            this.numericUpDownLength.Size = new System.Drawing.Size(40, 20);
            this.numericUpDownLength.TabIndex = 57;
            this.toolTip1.SetToolTip(this.numericUpDownLength, "Minimum length of a defect");
            this.numericUpDownLength.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownLength.Visible = false;
            this.numericUpDownLength.ValueChanged += new System.EventHandler(this.numericUpDownLength_ValueChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 833);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1436, 22);
            this.statusStrip1.TabIndex = 9;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.Red;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // image
            // 
            this.image.AutoScroll = true;
            this.image.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.image.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.image.Controls.Add(this.imagePanel);
            this.image.Location = new System.Drawing.Point(0, 24);
            this.image.Name = "image";
            this.image.Size = new System.Drawing.Size(857, 855);
            this.image.TabIndex = 0;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem,
            this.makeCornerToolStripMenuItem,
            this.makeArcToolStripMenuItem,
            this.makeSplineToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(143, 92);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // makeCornerToolStripMenuItem
            // 
            this.makeCornerToolStripMenuItem.Name = "makeCornerToolStripMenuItem";
            this.makeCornerToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.makeCornerToolStripMenuItem.Text = "Make Corner";
            this.makeCornerToolStripMenuItem.Click += new System.EventHandler(this.makeCornerToolStripMenuItem_Click);
            // 
            // makeArcToolStripMenuItem
            // 
            this.makeArcToolStripMenuItem.Name = "makeArcToolStripMenuItem";
            this.makeArcToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.makeArcToolStripMenuItem.Text = "Make Arc";
            this.makeArcToolStripMenuItem.Click += new System.EventHandler(this.makeArcToolStripMenuItem_Click);
            // 
            // makeSplineToolStripMenuItem
            // 
            this.makeSplineToolStripMenuItem.Name = "makeSplineToolStripMenuItem";
            this.makeSplineToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.makeSplineToolStripMenuItem.Text = "Make Spline";
            this.makeSplineToolStripMenuItem.Click += new System.EventHandler(this.makeSmoothToolStripMenuItem_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addImagesToolStripMenuItem,
            this.saveSnakeToFileToolStripMenuItem,
            this.loadSnakeFromFileToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.zoomToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1436, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // addImagesToolStripMenuItem
            // 
            this.addImagesToolStripMenuItem.Name = "addImagesToolStripMenuItem";
            this.addImagesToolStripMenuItem.Size = new System.Drawing.Size(82, 20);
            this.addImagesToolStripMenuItem.Text = "Add Images";
            this.addImagesToolStripMenuItem.Click += new System.EventHandler(this.addImages_Click);
            // 
            // saveSnakeToFileToolStripMenuItem
            // 
            this.saveSnakeToFileToolStripMenuItem.Name = "saveSnakeToFileToolStripMenuItem";
            this.saveSnakeToFileToolStripMenuItem.Size = new System.Drawing.Size(112, 20);
            this.saveSnakeToFileToolStripMenuItem.Text = "Save Snake to File";
            this.saveSnakeToFileToolStripMenuItem.Click += new System.EventHandler(this.saveSnakeFile_Click);
            // 
            // loadSnakeFromFileToolStripMenuItem
            // 
            this.loadSnakeFromFileToolStripMenuItem.Name = "loadSnakeFromFileToolStripMenuItem";
            this.loadSnakeFromFileToolStripMenuItem.Size = new System.Drawing.Size(129, 20);
            this.loadSnakeFromFileToolStripMenuItem.Text = "Load Snake from File";
            this.loadSnakeFromFileToolStripMenuItem.Click += new System.EventHandler(this.loadSnakeFile_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.help_Click);
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoom41ToolStripMenuItem,
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripSeparator1,
            this.toolStripMenuItem8,
            this.toolStripSeparator2,
            this.toolStripMenuItem9,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11,
            this.toolStripSeparator3,
            this.fitToolStripMenuItem});
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            this.zoomToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
            this.zoomToolStripMenuItem.Text = "Zoom";
            // 
            // zoom41ToolStripMenuItem
            // 
            this.zoom41ToolStripMenuItem.Name = "zoom41ToolStripMenuItem";
            this.zoom41ToolStripMenuItem.Size = new System.Drawing.Size(89, 22);
            this.zoom41ToolStripMenuItem.Text = "4:1";
            this.zoom41ToolStripMenuItem.Click += new System.EventHandler(this.zoom_4_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(89, 22);
            this.toolStripMenuItem6.Text = "3:1";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.zoom_3_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(89, 22);
            this.toolStripMenuItem7.Text = "2:1";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.zoom_2_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(86, 6);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(89, 22);
            this.toolStripMenuItem8.Text = "1:1";
            this.toolStripMenuItem8.Click += new System.EventHandler(this.zoom1_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(86, 6);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(89, 22);
            this.toolStripMenuItem9.Text = "1:2";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.zoom2_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(89, 22);
            this.toolStripMenuItem10.Text = "1:3";
            this.toolStripMenuItem10.Click += new System.EventHandler(this.zoom3_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(89, 22);
            this.toolStripMenuItem11.Text = "1:4";
            this.toolStripMenuItem11.Click += new System.EventHandler(this.zoom4_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(86, 6);
            // 
            // fitToolStripMenuItem
            // 
            this.fitToolStripMenuItem.Name = "fitToolStripMenuItem";
            this.fitToolStripMenuItem.Size = new System.Drawing.Size(89, 22);
            this.fitToolStripMenuItem.Text = "Fit";
            this.fitToolStripMenuItem.Click += new System.EventHandler(this.fitToolStripMenuItem_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1236, 108);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 24;
            this.label1.Text = "Breadth";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // labelMaxDeviationTitle
            // 
            this.labelMaxDeviationTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMaxDeviationTitle.AutoSize = true;
            this.labelMaxDeviationTitle.Location = new System.Drawing.Point(1236, 301);
            this.labelMaxDeviationTitle.Name = "labelMaxDeviationTitle";
            this.labelMaxDeviationTitle.Size = new System.Drawing.Size(99, 13);
            this.labelMaxDeviationTitle.TabIndex = 26;
            this.labelMaxDeviationTitle.Text = "Maximum Deviation";
            this.labelMaxDeviationTitle.Visible = false;
            // 
            // labelNominalWidthTitle
            // 
            this.labelNominalWidthTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelNominalWidthTitle.AutoSize = true;
            this.labelNominalWidthTitle.Location = new System.Drawing.Point(1238, 245);
            this.labelNominalWidthTitle.Name = "labelNominalWidthTitle";
            this.labelNominalWidthTitle.Size = new System.Drawing.Size(76, 13);
            this.labelNominalWidthTitle.TabIndex = 43;
            this.labelNominalWidthTitle.Text = "Nominal Width";
            this.labelNominalWidthTitle.Visible = false;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(1316, 38);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(92, 26);
            this.button1.TabIndex = 48;
            this.button1.Text = "Edge Settings";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.edgeSettingsToolStripMenuItem_Click);
            // 
            // labelBreadth
            // 
            this.labelBreadth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBreadth.AutoSize = true;
            this.labelBreadth.Location = new System.Drawing.Point(1180, 78);
            this.labelBreadth.Name = "labelBreadth";
            this.labelBreadth.Size = new System.Drawing.Size(19, 13);
            this.labelBreadth.TabIndex = 49;
            this.labelBreadth.Text = "50";
            this.labelBreadth.Click += new System.EventHandler(this.labelBreadth_Click);
            // 
            // labelMaxDeviation
            // 
            this.labelMaxDeviation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMaxDeviation.AutoSize = true;
            this.labelMaxDeviation.Location = new System.Drawing.Point(1214, 279);
            this.labelMaxDeviation.Name = "labelMaxDeviation";
            this.labelMaxDeviation.Size = new System.Drawing.Size(13, 13);
            this.labelMaxDeviation.TabIndex = 50;
            this.labelMaxDeviation.Text = "5";
            this.labelMaxDeviation.Visible = false;
            // 
            // labelNominalWidth
            // 
            this.labelNominalWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelNominalWidth.AutoSize = true;
            this.labelNominalWidth.Location = new System.Drawing.Point(1214, 226);
            this.labelNominalWidth.Name = "labelNominalWidth";
            this.labelNominalWidth.Size = new System.Drawing.Size(19, 13);
            this.labelNominalWidth.TabIndex = 51;
            this.labelNominalWidth.Text = "50";
            this.labelNominalWidth.Visible = false;
            // 
            // labelLength
            // 
            this.labelLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLength.AutoSize = true;
            this.labelLength.Location = new System.Drawing.Point(1236, 325);
            this.labelLength.Name = "labelLength";
            this.labelLength.Size = new System.Drawing.Size(91, 13);
            this.labelLength.TabIndex = 53;
            this.labelLength.Text = "Anomalies Length";
            this.labelLength.Visible = false;
            // 
            // labelIntrusions
            // 
            this.labelIntrusions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelIntrusions.AutoSize = true;
            this.labelIntrusions.Location = new System.Drawing.Point(1217, 350);
            this.labelIntrusions.Name = "labelIntrusions";
            this.labelIntrusions.Size = new System.Drawing.Size(63, 13);
            this.labelIntrusions.TabIndex = 54;
            this.labelIntrusions.Text = "No intrusion";
            this.labelIntrusions.Visible = false;
            // 
            // labelProtrusions
            // 
            this.labelProtrusions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelProtrusions.AutoSize = true;
            this.labelProtrusions.Location = new System.Drawing.Point(1286, 350);
            this.labelProtrusions.Name = "labelProtrusions";
            this.labelProtrusions.Size = new System.Drawing.Size(70, 13);
            this.labelProtrusions.TabIndex = 55;
            this.labelProtrusions.Text = "No protrusion";
            this.labelProtrusions.Visible = false;
            // 
            // labelMissing
            // 
            this.labelMissing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMissing.AutoSize = true;
            this.labelMissing.Location = new System.Drawing.Point(1366, 350);
            this.labelMissing.Name = "labelMissing";
            this.labelMissing.Size = new System.Drawing.Size(58, 13);
            this.labelMissing.TabIndex = 56;
            this.labelMissing.Text = "No missing";
            this.labelMissing.Visible = false;
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1436, 855);
            this.Controls.Add(this.numericUpDownLength);
            this.Controls.Add(this.labelMissing);
            this.Controls.Add(this.labelProtrusions);
            this.Controls.Add(this.labelIntrusions);
            this.Controls.Add(this.labelLength);
            this.Controls.Add(this.labelNominalWidth);
            this.Controls.Add(this.labelMaxDeviation);
            this.Controls.Add(this.labelBreadth);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.labelMaxDeviationTitle);
            this.Controls.Add(this.labelNominalWidthTitle);
            this.Controls.Add(this.dataGridViewInspection);
            this.Controls.Add(this.checkBoxShowHandles);
            this.Controls.Add(this.checkBoxFit);
            this.Controls.Add(this.checkBoxShowCrosses);
            this.Controls.Add(this.checkBoxShowProfiles);
            this.Controls.Add(this.numericUpDownThickness);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.numericUpDownDensity);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.checkBoxClosed);
            this.Controls.Add(this.groupBoxEdge);
            this.Controls.Add(this.checkBoxRMS);
            this.Controls.Add(this.trackBarMaxDeviation);
            this.Controls.Add(this.fileList);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.trackBarBreadth);
            this.Controls.Add(this.groupBoxMode);
            this.Controls.Add(this.image);
            this.Controls.Add(this.trackBarNominalWidth);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "miriRex Snake";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
            this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
            this.Enter += new System.EventHandler(this.Form1_Enter);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarBreadth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarMaxDeviation)).EndInit();
            this.groupBoxMode.ResumeLayout(false);
            this.groupBoxMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFraction)).EndInit();
            this.groupBoxEdge.ResumeLayout(false);
            this.groupBoxEdge.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInspection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarNominalWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDensity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownThickness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLength)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.image.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
