namespace welleZo
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panelImage;
        public bool GUILocked;

        private System.Windows.Forms.CheckBox checkBoxShowAligners;
        private System.Windows.Forms.ListBox listBoxImages;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.OpenFileDialog openFileDialogImages;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.OpenFileDialog openFileDialogModel;
        private System.Windows.Forms.SaveFileDialog saveFileDialogModel;
        private System.Windows.Forms.GroupBox Show;
        private System.Windows.Forms.GroupBox groupBoxAligner;
        private System.Windows.Forms.NumericUpDown numericUpDownScaleMax;
        private System.Windows.Forms.Label labelScaleMinMax;
        private System.Windows.Forms.NumericUpDown numericUpDownScaleMin;
        private System.Windows.Forms.NumericUpDown numericUpDownAngleMax;
        private System.Windows.Forms.Label labelAngleMinMax;
        private System.Windows.Forms.NumericUpDown numericUpDownAngleMin;
        private System.Windows.Forms.Label labelYShift;
        private System.Windows.Forms.NumericUpDown numericUpDownMinDY;
        private System.Windows.Forms.Label labelXShift;
        private System.Windows.Forms.NumericUpDown numericUpDownMinDX;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveModelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadModelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addImagesToolStripMenuItem;
        private System.Windows.Forms.CheckBox checkBoxEdges;

        private System.Windows.Forms.CheckBox checkBoxShowDetect;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem addDontCareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeDontCareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZoom1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZoom2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZoom3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZoom4;
        private System.Windows.Forms.ToolStripMenuItem windowToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.CheckBox checkBoxHighMask;
        private System.Windows.Forms.CheckBox checkBoxLowMask;
        private System.Windows.Forms.CheckBox checkBoxDifferences;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panelReference;
        private System.Windows.Forms.GroupBox groupBoxStraight;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDownRadius;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDownNoise;
        private System.Windows.Forms.NumericUpDown numericUpDownMaxDy;
        private System.Windows.Forms.NumericUpDown numericUpDownMaxDX;
        private System.Windows.Forms.Label labelScaleRange;
        private System.Windows.Forms.Label labelAngleRange;
        private System.Windows.Forms.Label labelYRange;
        private System.Windows.Forms.Label labelXRange;
        private System.Windows.Forms.NumericUpDown numericUpDownSigma;
        private System.Windows.Forms.Button buttonStartTolerancing;
        private System.Windows.Forms.Label labelSigma;
        private System.Windows.Forms.Button buttonStopTolerancing;
        private System.Windows.Forms.CheckBox checkBoxNormal;
        private System.Windows.Forms.Button buttonAccept;
        private System.Windows.Forms.Button buttonAcceptAll;
        private System.Windows.Forms.GroupBox groupBoxStatistical;
        private System.Windows.Forms.CheckBox checkBoxNormalize;
        private System.Windows.Forms.ToolStripMenuItem modeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editAlignersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alignOnlyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inspectToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem resetReferenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editDetectsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.CheckBox checkBoxClip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem wholeImageToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBox1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.panelImage = new global::Panel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.addImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editAlignersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editDetectsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inspectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.wholeImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.resetReferenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadModelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveModelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZoom1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZoom2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZoom3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZoom4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.windowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkBoxShowAligners = new System.Windows.Forms.CheckBox();
            this.listBoxImages = new System.Windows.Forms.ListBox();
            this.buttonClear = new System.Windows.Forms.Button();
            this.openFileDialogImages = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxShowDetect = new System.Windows.Forms.CheckBox();
            this.checkBoxLowMask = new System.Windows.Forms.CheckBox();
            this.checkBoxHighMask = new System.Windows.Forms.CheckBox();
            this.checkBoxDifferences = new System.Windows.Forms.CheckBox();
            this.numericUpDownMaxDy = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownMaxDX = new System.Windows.Forms.NumericUpDown();
            this.checkBoxEdges = new System.Windows.Forms.CheckBox();
            this.numericUpDownScaleMax = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownScaleMin = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownAngleMax = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownAngleMin = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownMinDY = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownMinDX = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRadius = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownNoise = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownSigma = new System.Windows.Forms.NumericUpDown();
            this.buttonStartTolerancing = new System.Windows.Forms.Button();
            this.buttonStopTolerancing = new System.Windows.Forms.Button();
            this.checkBoxNormal = new System.Windows.Forms.CheckBox();
            this.buttonAccept = new System.Windows.Forms.Button();
            this.buttonAcceptAll = new System.Windows.Forms.Button();
            this.labelScaleRange = new System.Windows.Forms.Label();
            this.labelAngleRange = new System.Windows.Forms.Label();
            this.labelYRange = new System.Windows.Forms.Label();
            this.labelXRange = new System.Windows.Forms.Label();
            this.checkBoxClip = new System.Windows.Forms.CheckBox();
            this.checkBoxNormalize = new System.Windows.Forms.CheckBox();
            this.panelReference = new System.Windows.Forms.Panel();
            this.openFileDialogModel = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialogModel = new System.Windows.Forms.SaveFileDialog();
            this.Show = new System.Windows.Forms.GroupBox();
            this.groupBoxAligner = new System.Windows.Forms.GroupBox();
            this.labelScaleMinMax = new System.Windows.Forms.Label();
            this.labelAngleMinMax = new System.Windows.Forms.Label();
            this.labelYShift = new System.Windows.Forms.Label();
            this.labelXShift = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addDontCareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeDontCareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBoxStraight = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelSigma = new System.Windows.Forms.Label();
            this.groupBoxStatistical = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxDy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxDX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAngleMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAngleMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinDY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinDX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRadius)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNoise)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSigma)).BeginInit();
            this.Show.SuspendLayout();
            this.groupBoxAligner.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBoxStraight.SuspendLayout();
            this.groupBoxStatistical.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelImage
            // 
            this.panelImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelImage.Location = new System.Drawing.Point(0, 0);
            this.panelImage.Name = "panelImage";
            this.panelImage.Size = new System.Drawing.Size(421, 1027);
            this.panelImage.TabIndex = 0;
            this.toolTip1.SetToolTip(this.panelImage, "This is where the input image is shown");
            this.panelImage.Paint += new System.Windows.Forms.PaintEventHandler(this.panelImage_Paint);
            this.panelImage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelImage_MouseClick);
            this.panelImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addImagesToolStripMenuItem,
            this.modeToolStripMenuItem,
            this.loadModelToolStripMenuItem,
            this.saveModelToolStripMenuItem,
            this.zoomToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1680, 24);
            this.menuStrip1.TabIndex = 24;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // addImagesToolStripMenuItem
            // 
            this.addImagesToolStripMenuItem.Name = "addImagesToolStripMenuItem";
            this.addImagesToolStripMenuItem.Size = new System.Drawing.Size(82, 20);
            this.addImagesToolStripMenuItem.Text = "Add Images";
            this.addImagesToolStripMenuItem.Click += new System.EventHandler(this.addImagesToolStripMenuItem_Click);
            // 
            // modeToolStripMenuItem
            // 
            this.modeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editAlignersToolStripMenuItem,
            this.editDetectsToolStripMenuItem,
            this.alignOnlyToolStripMenuItem,
            this.inspectToolStripMenuItem,
            this.toolStripSeparator4,
            this.wholeImageToolStripMenuItem,
            this.toolStripSeparator2,
            this.resetReferenceToolStripMenuItem});
            this.modeToolStripMenuItem.Name = "modeToolStripMenuItem";
            this.modeToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.modeToolStripMenuItem.Text = "Mode";
            // 
            // editAlignersToolStripMenuItem
            // 
            this.editAlignersToolStripMenuItem.Name = "editAlignersToolStripMenuItem";
            this.editAlignersToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.editAlignersToolStripMenuItem.Text = "Edit Aligners";
            this.editAlignersToolStripMenuItem.Click += new System.EventHandler(this.editAlignersToolStripMenuItem_Click);
            // 
            // editDetectsToolStripMenuItem
            // 
            this.editDetectsToolStripMenuItem.Name = "editDetectsToolStripMenuItem";
            this.editDetectsToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.editDetectsToolStripMenuItem.Text = "Edit Detectors";
            this.editDetectsToolStripMenuItem.Click += new System.EventHandler(this.editDetectsToolStripMenuItem_Click);
            // 
            // alignOnlyToolStripMenuItem
            // 
            this.alignOnlyToolStripMenuItem.Name = "alignOnlyToolStripMenuItem";
            this.alignOnlyToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.alignOnlyToolStripMenuItem.Text = "Align Only";
            this.alignOnlyToolStripMenuItem.Click += new System.EventHandler(this.alignOnlyToolStripMenuItem_Click);
            // 
            // inspectToolStripMenuItem
            // 
            this.inspectToolStripMenuItem.Name = "inspectToolStripMenuItem";
            this.inspectToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.inspectToolStripMenuItem.Text = "Detect";
            this.inspectToolStripMenuItem.Click += new System.EventHandler(this.inspectToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(154, 6);
            // 
            // wholeImageToolStripMenuItem
            // 
            this.wholeImageToolStripMenuItem.Name = "wholeImageToolStripMenuItem";
            this.wholeImageToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.wholeImageToolStripMenuItem.Text = "Whole Image";
            this.wholeImageToolStripMenuItem.Click += new System.EventHandler(this.wholeImageToolStripMenuItem_Click_1);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(154, 6);
            // 
            // resetReferenceToolStripMenuItem
            // 
            this.resetReferenceToolStripMenuItem.Name = "resetReferenceToolStripMenuItem";
            this.resetReferenceToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.resetReferenceToolStripMenuItem.Text = "Reset Reference";
            this.resetReferenceToolStripMenuItem.Click += new System.EventHandler(this.resetReferenceToolStripMenuItem_Click_1);
            // 
            // loadModelToolStripMenuItem
            // 
            this.loadModelToolStripMenuItem.Name = "loadModelToolStripMenuItem";
            this.loadModelToolStripMenuItem.Size = new System.Drawing.Size(82, 20);
            this.loadModelToolStripMenuItem.Text = "Load Model";
            this.loadModelToolStripMenuItem.Click += new System.EventHandler(this.loadModelToolStripMenuItem_Click);
            // 
            // saveModelToolStripMenuItem
            // 
            this.saveModelToolStripMenuItem.Name = "saveModelToolStripMenuItem";
            this.saveModelToolStripMenuItem.Size = new System.Drawing.Size(80, 20);
            this.saveModelToolStripMenuItem.Text = "Save Model";
            this.saveModelToolStripMenuItem.Click += new System.EventHandler(this.saveModelToolStripMenuItem_Click);
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemZoom1,
            this.toolStripMenuItemZoom2,
            this.toolStripMenuItemZoom3,
            this.toolStripMenuItemZoom4,
            this.toolStripSeparator1,
            this.windowToolStripMenuItem});
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            this.zoomToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
            this.zoomToolStripMenuItem.Text = "Zoom";
            // 
            // toolStripMenuItemZoom1
            // 
            this.toolStripMenuItemZoom1.Name = "toolStripMenuItemZoom1";
            this.toolStripMenuItemZoom1.Size = new System.Drawing.Size(89, 22);
            this.toolStripMenuItemZoom1.Text = "1:1";
            this.toolStripMenuItemZoom1.Click += new System.EventHandler(this.toolStripMenuItemZoom1_Click);
            // 
            // toolStripMenuItemZoom2
            // 
            this.toolStripMenuItemZoom2.Name = "toolStripMenuItemZoom2";
            this.toolStripMenuItemZoom2.Size = new System.Drawing.Size(89, 22);
            this.toolStripMenuItemZoom2.Text = "1:2";
            this.toolStripMenuItemZoom2.Click += new System.EventHandler(this.toolStripMenuItemZoom2_Click);
            // 
            // toolStripMenuItemZoom3
            // 
            this.toolStripMenuItemZoom3.Name = "toolStripMenuItemZoom3";
            this.toolStripMenuItemZoom3.Size = new System.Drawing.Size(89, 22);
            this.toolStripMenuItemZoom3.Text = "1:3";
            this.toolStripMenuItemZoom3.Click += new System.EventHandler(this.toolStripMenuItemZoom3_Click);
            // 
            // toolStripMenuItemZoom4
            // 
            this.toolStripMenuItemZoom4.Name = "toolStripMenuItemZoom4";
            this.toolStripMenuItemZoom4.Size = new System.Drawing.Size(89, 22);
            this.toolStripMenuItemZoom4.Text = "1:4";
            this.toolStripMenuItemZoom4.Click += new System.EventHandler(this.toolStripMenuItemZoom4_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(86, 6);
            // 
            // windowToolStripMenuItem
            // 
            this.windowToolStripMenuItem.Name = "windowToolStripMenuItem";
            this.windowToolStripMenuItem.Size = new System.Drawing.Size(89, 22);
            this.windowToolStripMenuItem.Text = "Fit";
            this.windowToolStripMenuItem.Click += new System.EventHandler(this.windowToolStripMenuItem_Click);
            // 
            // checkBoxShowAligners
            // 
            this.checkBoxShowAligners.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxShowAligners.AutoSize = true;
            this.checkBoxShowAligners.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.checkBoxShowAligners.Location = new System.Drawing.Point(6, 19);
            this.checkBoxShowAligners.Name = "checkBoxShowAligners";
            this.checkBoxShowAligners.Size = new System.Drawing.Size(63, 17);
            this.checkBoxShowAligners.TabIndex = 6;
            this.checkBoxShowAligners.Text = "Aligners";
            this.toolTip1.SetToolTip(this.checkBoxShowAligners, "Display the training and search windows");
            this.checkBoxShowAligners.UseVisualStyleBackColor = true;
            this.checkBoxShowAligners.CheckedChanged += new System.EventHandler(this.checkBoxShowAligners_CheckedChanged);
            // 
            // listBoxImages
            // 
            this.listBoxImages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxImages.FormattingEnabled = true;
            this.listBoxImages.Location = new System.Drawing.Point(1478, 54);
            this.listBoxImages.Name = "listBoxImages";
            this.listBoxImages.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.listBoxImages.Size = new System.Drawing.Size(190, 615);
            this.listBoxImages.TabIndex = 14;
            this.toolTip1.SetToolTip(this.listBoxImages, "Click on the desired image to load it.");
            this.listBoxImages.SelectedIndexChanged += new System.EventHandler(this.listBoxImages_SelectedIndexChanged);
            // 
            // buttonClear
            // 
            this.buttonClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClear.Location = new System.Drawing.Point(1537, 27);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(75, 23);
            this.buttonClear.TabIndex = 16;
            this.buttonClear.Text = "Clear";
            this.toolTip1.SetToolTip(this.buttonClear, "Empty the image list");
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // openFileDialogImages
            // 
            this.openFileDialogImages.Filter = "Image Files (*.bmp, *.jpg, , *.png, *.tif, *.pgm, *.ppm)|*.bmp;*.jpg;*.png;*.tif;*" +
    ".pgm;*.ppm";
            this.openFileDialogImages.InitialDirectory = "..\\..\\Images";
            this.openFileDialogImages.Multiselect = true;
            // 
            // checkBoxShowDetect
            // 
            this.checkBoxShowDetect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxShowDetect.AutoSize = true;
            this.checkBoxShowDetect.BackColor = System.Drawing.SystemColors.ControlDark;
            this.checkBoxShowDetect.ForeColor = System.Drawing.Color.Yellow;
            this.checkBoxShowDetect.Location = new System.Drawing.Point(104, 19);
            this.checkBoxShowDetect.Name = "checkBoxShowDetect";
            this.checkBoxShowDetect.Size = new System.Drawing.Size(72, 17);
            this.checkBoxShowDetect.TabIndex = 28;
            this.checkBoxShowDetect.Text = "Detectors";
            this.toolTip1.SetToolTip(this.checkBoxShowDetect, "Display the inspected and don\'t care area(s)");
            this.checkBoxShowDetect.UseVisualStyleBackColor = false;
            this.checkBoxShowDetect.CheckedChanged += new System.EventHandler(this.checkBoxShowDetect_CheckedChanged);
            // 
            // checkBoxLowMask
            // 
            this.checkBoxLowMask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxLowMask.AutoSize = true;
            this.checkBoxLowMask.Location = new System.Drawing.Point(6, 42);
            this.checkBoxLowMask.Name = "checkBoxLowMask";
            this.checkBoxLowMask.Size = new System.Drawing.Size(75, 17);
            this.checkBoxLowMask.TabIndex = 29;
            this.checkBoxLowMask.Text = "Low Mask";
            this.toolTip1.SetToolTip(this.checkBoxLowMask, "Display the darkest comparison image");
            this.checkBoxLowMask.UseVisualStyleBackColor = true;
            this.checkBoxLowMask.CheckedChanged += new System.EventHandler(this.checkBoxLowMask_CheckedChanged);
            // 
            // checkBoxHighMask
            // 
            this.checkBoxHighMask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxHighMask.AutoSize = true;
            this.checkBoxHighMask.Location = new System.Drawing.Point(104, 42);
            this.checkBoxHighMask.Name = "checkBoxHighMask";
            this.checkBoxHighMask.Size = new System.Drawing.Size(77, 17);
            this.checkBoxHighMask.TabIndex = 30;
            this.checkBoxHighMask.Text = "High Mask";
            this.toolTip1.SetToolTip(this.checkBoxHighMask, "Display the lightest comparison image");
            this.checkBoxHighMask.UseVisualStyleBackColor = true;
            this.checkBoxHighMask.CheckedChanged += new System.EventHandler(this.checkBoxHighMask_CheckedChanged);
            // 
            // checkBoxDifferences
            // 
            this.checkBoxDifferences.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxDifferences.AutoSize = true;
            this.checkBoxDifferences.Location = new System.Drawing.Point(6, 65);
            this.checkBoxDifferences.Name = "checkBoxDifferences";
            this.checkBoxDifferences.Size = new System.Drawing.Size(80, 17);
            this.checkBoxDifferences.TabIndex = 31;
            this.checkBoxDifferences.Text = "Differences";
            this.toolTip1.SetToolTip(this.checkBoxDifferences, "Display the differences to the reference");
            this.checkBoxDifferences.UseVisualStyleBackColor = true;
            this.checkBoxDifferences.CheckedChanged += new System.EventHandler(this.checkBoxDifferences_CheckedChanged);
            // 
            // numericUpDownMaxDy
            // 
            this.numericUpDownMaxDy.Location = new System.Drawing.Point(127, 46);
            this.numericUpDownMaxDy.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.numericUpDownMaxDy.Name = "numericUpDownMaxDy";
            this.numericUpDownMaxDy.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownMaxDy.TabIndex = 21;
            this.toolTip1.SetToolTip(this.numericUpDownMaxDy, "Shift allowance down");
            this.numericUpDownMaxDy.Value = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.numericUpDownMaxDy.ValueChanged += new System.EventHandler(this.numericUpDownMaxDy_ValueChanged);
            // 
            // numericUpDownMaxDX
            // 
            this.numericUpDownMaxDX.Location = new System.Drawing.Point(127, 20);
            this.numericUpDownMaxDX.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.numericUpDownMaxDX.Name = "numericUpDownMaxDX";
            this.numericUpDownMaxDX.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownMaxDX.TabIndex = 20;
            this.toolTip1.SetToolTip(this.numericUpDownMaxDX, "Shift allowance to the right");
            this.numericUpDownMaxDX.Value = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.numericUpDownMaxDX.ValueChanged += new System.EventHandler(this.numericUpDownMaxDX_ValueChanged);
            // 
            // checkBoxEdges
            // 
            this.checkBoxEdges.AutoSize = true;
            this.checkBoxEdges.Location = new System.Drawing.Point(6, 151);
            this.checkBoxEdges.Name = "checkBoxEdges";
            this.checkBoxEdges.Size = new System.Drawing.Size(104, 17);
            this.checkBoxEdges.TabIndex = 19;
            this.checkBoxEdges.Text = "Match on Edges";
            this.toolTip1.SetToolTip(this.checkBoxEdges, "Align using edge matching");
            this.checkBoxEdges.UseVisualStyleBackColor = true;
            this.checkBoxEdges.CheckedChanged += new System.EventHandler(this.checkBoxEdges_CheckedChanged_1);
            // 
            // numericUpDownScaleMax
            // 
            this.numericUpDownScaleMax.Location = new System.Drawing.Point(127, 98);
            this.numericUpDownScaleMax.Maximum = new decimal(new int[] {
            140,
            0,
            0,
            0});
            this.numericUpDownScaleMax.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownScaleMax.Name = "numericUpDownScaleMax";
            this.numericUpDownScaleMax.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownScaleMax.TabIndex = 15;
            this.toolTip1.SetToolTip(this.numericUpDownScaleMax, "Scaling allowance, to scale factor");
            this.numericUpDownScaleMax.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownScaleMax.ValueChanged += new System.EventHandler(this.numericUpDownScaleMax_ValueChanged);
            // 
            // numericUpDownScaleMin
            // 
            this.numericUpDownScaleMin.Location = new System.Drawing.Point(63, 98);
            this.numericUpDownScaleMin.Minimum = new decimal(new int[] {
            70,
            0,
            0,
            0});
            this.numericUpDownScaleMin.Name = "numericUpDownScaleMin";
            this.numericUpDownScaleMin.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownScaleMin.TabIndex = 13;
            this.toolTip1.SetToolTip(this.numericUpDownScaleMin, "Scaling allowance, from scale factor");
            this.numericUpDownScaleMin.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownScaleMin.ValueChanged += new System.EventHandler(this.numericUpDownScaleMin_ValueChanged);
            // 
            // numericUpDownAngleMax
            // 
            this.numericUpDownAngleMax.Location = new System.Drawing.Point(127, 72);
            this.numericUpDownAngleMax.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.numericUpDownAngleMax.Name = "numericUpDownAngleMax";
            this.numericUpDownAngleMax.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownAngleMax.TabIndex = 12;
            this.toolTip1.SetToolTip(this.numericUpDownAngleMax, "Rotation allowance, to angle");
            this.numericUpDownAngleMax.ValueChanged += new System.EventHandler(this.numericUpDownAngleMax_ValueChanged);
            // 
            // numericUpDownAngleMin
            // 
            this.numericUpDownAngleMin.Location = new System.Drawing.Point(63, 72);
            this.numericUpDownAngleMin.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownAngleMin.Minimum = new decimal(new int[] {
            180,
            0,
            0,
            -2147483648});
            this.numericUpDownAngleMin.Name = "numericUpDownAngleMin";
            this.numericUpDownAngleMin.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownAngleMin.TabIndex = 10;
            this.toolTip1.SetToolTip(this.numericUpDownAngleMin, "Rotation allowance, from angle");
            this.numericUpDownAngleMin.ValueChanged += new System.EventHandler(this.numericUpDownAngleMin_ValueChanged);
            // 
            // numericUpDownMinDY
            // 
            this.numericUpDownMinDY.Location = new System.Drawing.Point(63, 46);
            this.numericUpDownMinDY.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.numericUpDownMinDY.Minimum = new decimal(new int[] {
            1024,
            0,
            0,
            -2147483648});
            this.numericUpDownMinDY.Name = "numericUpDownMinDY";
            this.numericUpDownMinDY.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownMinDY.TabIndex = 8;
            this.toolTip1.SetToolTip(this.numericUpDownMinDY, "Shift allowance up");
            this.numericUpDownMinDY.Value = new decimal(new int[] {
            32,
            0,
            0,
            -2147483648});
            this.numericUpDownMinDY.ValueChanged += new System.EventHandler(this.numericUpDownYShift_ValueChanged);
            // 
            // numericUpDownMinDX
            // 
            this.numericUpDownMinDX.Location = new System.Drawing.Point(63, 20);
            this.numericUpDownMinDX.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.numericUpDownMinDX.Minimum = new decimal(new int[] {
            1024,
            0,
            0,
            -2147483648});
            this.numericUpDownMinDX.Name = "numericUpDownMinDX";
            this.numericUpDownMinDX.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownMinDX.TabIndex = 6;
            this.toolTip1.SetToolTip(this.numericUpDownMinDX, "Shift allowance to the left");
            this.numericUpDownMinDX.Value = new decimal(new int[] {
            32,
            0,
            0,
            -2147483648});
            this.numericUpDownMinDX.ValueChanged += new System.EventHandler(this.numericUpDownXShift_ValueChanged);
            // 
            // numericUpDownRadius
            // 
            this.numericUpDownRadius.Location = new System.Drawing.Point(64, 48);
            this.numericUpDownRadius.Maximum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.numericUpDownRadius.Name = "numericUpDownRadius";
            this.numericUpDownRadius.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownRadius.TabIndex = 13;
            this.toolTip1.SetToolTip(this.numericUpDownRadius, "Tolerance on the feature positions");
            this.numericUpDownRadius.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownRadius.ValueChanged += new System.EventHandler(this.numericUpDownRadius_ValueChanged);
            // 
            // numericUpDownNoise
            // 
            this.numericUpDownNoise.Location = new System.Drawing.Point(64, 22);
            this.numericUpDownNoise.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.numericUpDownNoise.Name = "numericUpDownNoise";
            this.numericUpDownNoise.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownNoise.TabIndex = 11;
            this.toolTip1.SetToolTip(this.numericUpDownNoise, "Tolerance on the gray-levels");
            this.numericUpDownNoise.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownNoise.ValueChanged += new System.EventHandler(this.numericUpDownNoise_ValueChanged);
            // 
            // numericUpDownSigma
            // 
            this.numericUpDownSigma.Location = new System.Drawing.Point(130, 108);
            this.numericUpDownSigma.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownSigma.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownSigma.Name = "numericUpDownSigma";
            this.numericUpDownSigma.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownSigma.TabIndex = 21;
            this.toolTip1.SetToolTip(this.numericUpDownSigma, "Enlargement factor (3 for soft, 1 ford hard recommended)");
            this.numericUpDownSigma.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            // 
            // buttonStartTolerancing
            // 
            this.buttonStartTolerancing.Location = new System.Drawing.Point(60, 20);
            this.buttonStartTolerancing.Name = "buttonStartTolerancing";
            this.buttonStartTolerancing.Size = new System.Drawing.Size(75, 23);
            this.buttonStartTolerancing.TabIndex = 0;
            this.buttonStartTolerancing.Text = "Start";
            this.toolTip1.SetToolTip(this.buttonStartTolerancing, "Start a sequence of inspections");
            this.buttonStartTolerancing.UseVisualStyleBackColor = true;
            this.buttonStartTolerancing.Click += new System.EventHandler(this.buttonStartTolerancing_Click);
            // 
            // buttonStopTolerancing
            // 
            this.buttonStopTolerancing.Enabled = false;
            this.buttonStopTolerancing.Location = new System.Drawing.Point(60, 78);
            this.buttonStopTolerancing.Name = "buttonStopTolerancing";
            this.buttonStopTolerancing.Size = new System.Drawing.Size(75, 23);
            this.buttonStopTolerancing.TabIndex = 1;
            this.buttonStopTolerancing.Text = "End";
            this.toolTip1.SetToolTip(this.buttonStopTolerancing, "Finish a statistical sequence to compute the allowed ranges");
            this.buttonStopTolerancing.UseVisualStyleBackColor = true;
            this.buttonStopTolerancing.Click += new System.EventHandler(this.buttonStopTolerancing_Click);
            // 
            // checkBoxNormal
            // 
            this.checkBoxNormal.AutoSize = true;
            this.checkBoxNormal.Checked = true;
            this.checkBoxNormal.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxNormal.Location = new System.Drawing.Point(9, 110);
            this.checkBoxNormal.Name = "checkBoxNormal";
            this.checkBoxNormal.Size = new System.Drawing.Size(45, 17);
            this.checkBoxNormal.TabIndex = 23;
            this.checkBoxNormal.Text = "Soft";
            this.toolTip1.SetToolTip(this.checkBoxNormal, "Use the mean/deviation or the range");
            this.checkBoxNormal.UseVisualStyleBackColor = true;
            // 
            // buttonAccept
            // 
            this.buttonAccept.Enabled = false;
            this.buttonAccept.Location = new System.Drawing.Point(14, 49);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(75, 23);
            this.buttonAccept.TabIndex = 15;
            this.buttonAccept.Text = "Accept";
            this.toolTip1.SetToolTip(this.buttonAccept, "Add this image to the statistical set");
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
            // 
            // buttonAcceptAll
            // 
            this.buttonAcceptAll.Enabled = false;
            this.buttonAcceptAll.Location = new System.Drawing.Point(103, 49);
            this.buttonAcceptAll.Name = "buttonAcceptAll";
            this.buttonAcceptAll.Size = new System.Drawing.Size(75, 23);
            this.buttonAcceptAll.TabIndex = 16;
            this.buttonAcceptAll.Text = "Accept All";
            this.toolTip1.SetToolTip(this.buttonAcceptAll, "Process and add all images in a single go");
            this.buttonAcceptAll.UseVisualStyleBackColor = true;
            this.buttonAcceptAll.Click += new System.EventHandler(this.buttonAcceptAll_Click);
            // 
            // labelScaleRange
            // 
            this.labelScaleRange.AutoSize = true;
            this.labelScaleRange.Location = new System.Drawing.Point(16, 94);
            this.labelScaleRange.Name = "labelScaleRange";
            this.labelScaleRange.Size = new System.Drawing.Size(45, 13);
            this.labelScaleRange.TabIndex = 31;
            this.labelScaleRange.Text = "Scale %";
            this.toolTip1.SetToolTip(this.labelScaleRange, "Measured scale factors");
            // 
            // labelAngleRange
            // 
            this.labelAngleRange.AutoSize = true;
            this.labelAngleRange.Location = new System.Drawing.Point(16, 68);
            this.labelAngleRange.Name = "labelAngleRange";
            this.labelAngleRange.Size = new System.Drawing.Size(41, 13);
            this.labelAngleRange.TabIndex = 30;
            this.labelAngleRange.Text = "Angle °";
            this.toolTip1.SetToolTip(this.labelAngleRange, "Measured rotation angles");
            // 
            // labelYRange
            // 
            this.labelYRange.AutoSize = true;
            this.labelYRange.Location = new System.Drawing.Point(16, 42);
            this.labelYRange.Name = "labelYRange";
            this.labelYRange.Size = new System.Drawing.Size(38, 13);
            this.labelYRange.TabIndex = 29;
            this.labelYRange.Text = "Y Shift";
            this.toolTip1.SetToolTip(this.labelYRange, "Measured vertical shifts");
            // 
            // labelXRange
            // 
            this.labelXRange.AutoSize = true;
            this.labelXRange.Location = new System.Drawing.Point(16, 16);
            this.labelXRange.Name = "labelXRange";
            this.labelXRange.Size = new System.Drawing.Size(38, 13);
            this.labelXRange.TabIndex = 28;
            this.labelXRange.Text = "X Shift";
            this.toolTip1.SetToolTip(this.labelXRange, "Measured horizontal shifts");
            // 
            // checkBoxClip
            // 
            this.checkBoxClip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxClip.AutoSize = true;
            this.checkBoxClip.Location = new System.Drawing.Point(104, 65);
            this.checkBoxClip.Name = "checkBoxClip";
            this.checkBoxClip.Size = new System.Drawing.Size(43, 17);
            this.checkBoxClip.TabIndex = 32;
            this.checkBoxClip.Text = "Clip";
            this.toolTip1.SetToolTip(this.checkBoxClip, "Display the clipping mask (overrun pixels)");
            this.checkBoxClip.UseVisualStyleBackColor = true;
            // 
            // checkBoxNormalize
            // 
            this.checkBoxNormalize.AutoSize = true;
            this.checkBoxNormalize.Location = new System.Drawing.Point(6, 125);
            this.checkBoxNormalize.Name = "checkBoxNormalize";
            this.checkBoxNormalize.Size = new System.Drawing.Size(122, 17);
            this.checkBoxNormalize.TabIndex = 15;
            this.checkBoxNormalize.Text = "Normalize Intensities";
            this.toolTip1.SetToolTip(this.checkBoxNormalize, "The intensities are adjusted to those of the reference before comparison");
            this.checkBoxNormalize.UseVisualStyleBackColor = true;
            this.checkBoxNormalize.CheckedChanged += new System.EventHandler(this.checkBoxNormalize_CheckedChanged);
            // 
            // panelReference
            // 
            this.panelReference.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelReference.Location = new System.Drawing.Point(0, 0);
            this.panelReference.Name = "panelReference";
            this.panelReference.Size = new System.Drawing.Size(843, 1027);
            this.panelReference.TabIndex = 26;
            this.toolTip1.SetToolTip(this.panelReference, "This is where the realigned image is shown");
            this.panelReference.Paint += new System.Windows.Forms.PaintEventHandler(this.panelReference_Paint);
            // 
            // openFileDialogModel
            // 
            this.openFileDialogModel.Filter = "Comparator Model Files (*.cmp)|*.cmp";
            // 
            // saveFileDialogModel
            // 
            this.saveFileDialogModel.Filter = "Comparator Model Files (*.cmp)|*.cmp";
            // 
            // Show
            // 
            this.Show.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Show.Controls.Add(this.checkBoxClip);
            this.Show.Controls.Add(this.checkBoxDifferences);
            this.Show.Controls.Add(this.checkBoxHighMask);
            this.Show.Controls.Add(this.checkBoxLowMask);
            this.Show.Controls.Add(this.checkBoxShowDetect);
            this.Show.Controls.Add(this.checkBoxShowAligners);
            this.Show.Location = new System.Drawing.Point(1274, 27);
            this.Show.Name = "Show";
            this.Show.Size = new System.Drawing.Size(200, 90);
            this.Show.TabIndex = 0;
            this.Show.TabStop = false;
            this.Show.Text = "Show";
            // 
            // groupBoxAligner
            // 
            this.groupBoxAligner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxAligner.Controls.Add(this.checkBoxNormalize);
            this.groupBoxAligner.Controls.Add(this.numericUpDownMaxDy);
            this.groupBoxAligner.Controls.Add(this.numericUpDownMaxDX);
            this.groupBoxAligner.Controls.Add(this.checkBoxEdges);
            this.groupBoxAligner.Controls.Add(this.numericUpDownScaleMax);
            this.groupBoxAligner.Controls.Add(this.labelScaleMinMax);
            this.groupBoxAligner.Controls.Add(this.numericUpDownScaleMin);
            this.groupBoxAligner.Controls.Add(this.numericUpDownAngleMax);
            this.groupBoxAligner.Controls.Add(this.labelAngleMinMax);
            this.groupBoxAligner.Controls.Add(this.numericUpDownAngleMin);
            this.groupBoxAligner.Controls.Add(this.labelYShift);
            this.groupBoxAligner.Controls.Add(this.numericUpDownMinDY);
            this.groupBoxAligner.Controls.Add(this.labelXShift);
            this.groupBoxAligner.Controls.Add(this.numericUpDownMinDX);
            this.groupBoxAligner.Location = new System.Drawing.Point(1274, 123);
            this.groupBoxAligner.Name = "groupBoxAligner";
            this.groupBoxAligner.Size = new System.Drawing.Size(200, 177);
            this.groupBoxAligner.TabIndex = 25;
            this.groupBoxAligner.TabStop = false;
            this.groupBoxAligner.Text = "Aligners";
            // 
            // labelScaleMinMax
            // 
            this.labelScaleMinMax.AutoSize = true;
            this.labelScaleMinMax.Location = new System.Drawing.Point(7, 102);
            this.labelScaleMinMax.Name = "labelScaleMinMax";
            this.labelScaleMinMax.Size = new System.Drawing.Size(45, 13);
            this.labelScaleMinMax.TabIndex = 14;
            this.labelScaleMinMax.Text = "Scale %";
            // 
            // labelAngleMinMax
            // 
            this.labelAngleMinMax.AutoSize = true;
            this.labelAngleMinMax.Location = new System.Drawing.Point(7, 76);
            this.labelAngleMinMax.Name = "labelAngleMinMax";
            this.labelAngleMinMax.Size = new System.Drawing.Size(41, 13);
            this.labelAngleMinMax.TabIndex = 11;
            this.labelAngleMinMax.Text = "Angle °";
            // 
            // labelYShift
            // 
            this.labelYShift.AutoSize = true;
            this.labelYShift.Location = new System.Drawing.Point(7, 50);
            this.labelYShift.Name = "labelYShift";
            this.labelYShift.Size = new System.Drawing.Size(38, 13);
            this.labelYShift.TabIndex = 9;
            this.labelYShift.Text = "Y Shift";
            // 
            // labelXShift
            // 
            this.labelXShift.AutoSize = true;
            this.labelXShift.Location = new System.Drawing.Point(7, 24);
            this.labelXShift.Name = "labelXShift";
            this.labelXShift.Size = new System.Drawing.Size(38, 13);
            this.labelXShift.TabIndex = 7;
            this.labelXShift.Text = "X Shift";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addDontCareToolStripMenuItem,
            this.removeDontCareToolStripMenuItem,
            this.toolStripSeparator3});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(177, 54);
            // 
            // addDontCareToolStripMenuItem
            // 
            this.addDontCareToolStripMenuItem.Name = "addDontCareToolStripMenuItem";
            this.addDontCareToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.addDontCareToolStripMenuItem.Text = "Add Don\'t Care";
            this.addDontCareToolStripMenuItem.Click += new System.EventHandler(this.addDontCareToolStripMenuItem_Click);
            // 
            // removeDontCareToolStripMenuItem
            // 
            this.removeDontCareToolStripMenuItem.Name = "removeDontCareToolStripMenuItem";
            this.removeDontCareToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.removeDontCareToolStripMenuItem.Text = "Remove Don\'t Care";
            this.removeDontCareToolStripMenuItem.Click += new System.EventHandler(this.removeDontCareToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(173, 6);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new System.Drawing.Point(0, 27);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panelImage);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panelReference);
            this.splitContainer1.Size = new System.Drawing.Size(1268, 1027);
            this.splitContainer1.SplitterDistance = 421;
            this.splitContainer1.TabIndex = 0;
            // 
            // groupBoxStraight
            // 
            this.groupBoxStraight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxStraight.Controls.Add(this.label2);
            this.groupBoxStraight.Controls.Add(this.numericUpDownRadius);
            this.groupBoxStraight.Controls.Add(this.label1);
            this.groupBoxStraight.Controls.Add(this.numericUpDownNoise);
            this.groupBoxStraight.Location = new System.Drawing.Point(1275, 445);
            this.groupBoxStraight.Name = "groupBoxStraight";
            this.groupBoxStraight.Size = new System.Drawing.Size(199, 76);
            this.groupBoxStraight.TabIndex = 26;
            this.groupBoxStraight.TabStop = false;
            this.groupBoxStraight.Text = "Straight Tolerancing";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Radius";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Noise";
            // 
            // labelSigma
            // 
            this.labelSigma.AutoSize = true;
            this.labelSigma.Location = new System.Drawing.Point(77, 110);
            this.labelSigma.Name = "labelSigma";
            this.labelSigma.Size = new System.Drawing.Size(47, 13);
            this.labelSigma.TabIndex = 22;
            this.labelSigma.Text = "Sigma %";
            // 
            // groupBoxStatistical
            // 
            this.groupBoxStatistical.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxStatistical.Controls.Add(this.buttonAcceptAll);
            this.groupBoxStatistical.Controls.Add(this.buttonAccept);
            this.groupBoxStatistical.Controls.Add(this.checkBoxNormal);
            this.groupBoxStatistical.Controls.Add(this.buttonStopTolerancing);
            this.groupBoxStatistical.Controls.Add(this.labelSigma);
            this.groupBoxStatistical.Controls.Add(this.buttonStartTolerancing);
            this.groupBoxStatistical.Controls.Add(this.numericUpDownSigma);
            this.groupBoxStatistical.Location = new System.Drawing.Point(1274, 527);
            this.groupBoxStatistical.Name = "groupBoxStatistical";
            this.groupBoxStatistical.Size = new System.Drawing.Size(200, 142);
            this.groupBoxStatistical.TabIndex = 27;
            this.groupBoxStatistical.TabStop = false;
            this.groupBoxStatistical.Text = "Statistical Tolerancing";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.labelXRange);
            this.groupBox1.Controls.Add(this.labelScaleRange);
            this.groupBox1.Controls.Add(this.labelYRange);
            this.groupBox1.Controls.Add(this.labelAngleRange);
            this.groupBox1.Location = new System.Drawing.Point(1274, 306);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 133);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Real Motion";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1680, 1027);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Show);
            this.Controls.Add(this.groupBoxStatistical);
            this.Controls.Add(this.groupBoxStraight);
            this.Controls.Add(this.groupBoxAligner);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.listBoxImages);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "miriRex Comparator";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxDy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxDX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAngleMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAngleMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinDY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinDX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRadius)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNoise)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSigma)).EndInit();
            this.Show.ResumeLayout(false);
            this.Show.PerformLayout();
            this.groupBoxAligner.ResumeLayout(false);
            this.groupBoxAligner.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBoxStraight.ResumeLayout(false);
            this.groupBoxStraight.PerformLayout();
            this.groupBoxStatistical.ResumeLayout(false);
            this.groupBoxStatistical.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        #endregion
    }
}
