/*
 * A Windows Forms window for training and running character recognition. It lays out image,
 * file-list, training and font panels plus groups of recognition settings. Nearly every setting's
 * change event calls Process, unless the static Locked flag is set while code rewrites controls
 * itself. The detected characters appear as text boxes in trainPanel, and the key handlers share
 * TextIndex to move between them and auto-fill ranges. Construction ends with LoadSettings and
 * Update(true); closing calls Update(false) and then SaveSettings.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security;
using Microsoft.Win32;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using miriRex3D;

namespace dortaTia
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		public int	X, Y, W, H;
		/// <summary>
		/// InitializeComponent must run first, since every later step touches controls or fields it
		/// creates; Key and TrainTip are assigned before LoadSettings is called.
		/// </summary>
		unsafe public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			 	InitializeComponent();

				AdvancedSettingsDlg	= new AdvancedSettings ();

				// Module1.Version goes through new string(...), so it is a char array rather than
				// a string.
				Text = string.Format ("miriRex OCR for miriRex {0}", new string (Module1.Version));

			 //Version 2.0: store user settings in user's registry area
				Key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\VISION fOr VISION\miriRex OCR");

				TrainTip = new System.Windows.Forms.ToolTip();
				LoadSettings ();

				// Zoom is set before the first Update(true) call.
				Zoom = 1;
				Update(true);
		}

		/// <summary>
		/// Update(false) runs before SaveSettings, so the save happens after that update.
		/// </summary>
		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Update (false);
			SaveSettings ();
		}
		/// <summary>
		/// Position of the current character box in trainPanel.Controls; KeyDown takes it from the
		/// sender's TabIndex, so box TabIndex values must match their order in that collection.
		/// </summary>
		int	TextIndex;
		double	Zoom;

		AdvancedSettings	AdvancedSettingsDlg;
		private System.Windows.Forms.Label labelInking;
		private System.Windows.Forms.NumericUpDown inkingCorrection;
		private System.Windows.Forms.MenuItem zoom3;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox globalFilter;

         /////Version 2.0: user's registry area
		 //////////////////////////////////////////////////////////				
	     private System.Windows.Forms.MenuItem menuItem4;
	     private System.Windows.Forms.MenuItem window;
	     /// <summary>
	     /// Opened, and created if absent, under HKEY_CURRENT_USER by the constructor; public, so
	     /// other code can reach the same key.
	     /// </summary>
	     public Microsoft.Win32.RegistryKey Key;
		 //////////////////////////////////////////////////////////

		private System.Windows.Forms.Panel image;
		private System.Windows.Forms.Panel fontPanel;
		private System.Windows.Forms.ListBox fileList;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem loadFontFile;
		private System.Windows.Forms.MenuItem saveFontFile;
		private System.Windows.Forms.MenuItem addImages;
		private System.Windows.Forms.MenuItem trainFont;
		private System.Windows.Forms.OpenFileDialog openFileDialogFonts;
		private System.Windows.Forms.SaveFileDialog saveFileDialogFont;
		private System.Windows.Forms.OpenFileDialog openFileDialogImages;
		private System.Windows.Forms.CheckBox whiteOnBlack;
		private System.Windows.Forms.CheckBox repairBroken;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox guessSize;
		private System.Windows.Forms.MenuItem help;
		private System.Windows.Forms.Panel imagePanel;
		private System.Windows.Forms.Panel train;
		private System.Windows.Forms.Panel trainPanel;
		private System.Windows.Forms.TextBox filter;
		private System.Windows.Forms.MenuItem defineFilter;
		private System.Windows.Forms.ToolTip TrainTip;
		private System.Windows.Forms.MenuItem defineLayout;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown minimumScore;
		private System.Windows.Forms.CheckBox useSafeScores;
		private System.Windows.Forms.CheckBox discardBadScores;
		private System.Windows.Forms.TextBox decoded;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown quadrant;
		private System.Windows.Forms.CheckBox variableWidth;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.NumericUpDown angle;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.NumericUpDown charWidth;
		private System.Windows.Forms.NumericUpDown charHeight;
		private System.Windows.Forms.CheckBox localThreshold;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.RadioButton noLayout;
		private System.Windows.Forms.RadioButton rigidLayout;
		private System.Windows.Forms.RadioButton flexibleLayout;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.CheckBox spaces;
		private System.Windows.Forms.CheckBox lines;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label quadrantArrow;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.NumericUpDown dotted;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem zoom1;
		private System.Windows.Forms.MenuItem zoom2;
		private System.Windows.Forms.MenuItem zoom4;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItemBestFont;
		private System.Windows.Forms.MenuItem menuItemSetFontPath;
		private System.Windows.Forms.MenuItem menuItemTryFonts;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogFonts;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Property values such as filter.Text = "%*", noLayout.Checked and variableWidth.Checked
		/// are set before their change handlers are attached, so building the form triggers no
		/// Process. Note the indirect wiring: Set Font Path calls menuItem4_Click, Try Fonts calls
		/// menuItem5_Click and starts disabled, and charWidth/charHeight ValueChanged go to
		/// *_TextChanged handlers. The inkingCorrection Minimum's decimal bits carry the sign flag,
		/// giving a range of -8 to 8; quadrant runs 0 to 3.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.image = new System.Windows.Forms.Panel();
			this.imagePanel = new System.Windows.Forms.Panel();
			this.fontPanel = new System.Windows.Forms.Panel();
			this.fileList = new System.Windows.Forms.ListBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.addImages = new System.Windows.Forms.MenuItem();
			this.trainFont = new System.Windows.Forms.MenuItem();
			this.defineFilter = new System.Windows.Forms.MenuItem();
			this.defineLayout = new System.Windows.Forms.MenuItem();
			this.saveFontFile = new System.Windows.Forms.MenuItem();
			this.loadFontFile = new System.Windows.Forms.MenuItem();
			this.menuItemBestFont = new System.Windows.Forms.MenuItem();
			this.menuItemSetFontPath = new System.Windows.Forms.MenuItem();
			this.menuItemTryFonts = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.help = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.zoom1 = new System.Windows.Forms.MenuItem();
			this.zoom2 = new System.Windows.Forms.MenuItem();
			this.zoom3 = new System.Windows.Forms.MenuItem();
			this.zoom4 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.window = new System.Windows.Forms.MenuItem();
			this.openFileDialogFonts = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialogFont = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialogImages = new System.Windows.Forms.OpenFileDialog();
			this.label5 = new System.Windows.Forms.Label();
			this.angle = new System.Windows.Forms.NumericUpDown();
			this.variableWidth = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.quadrant = new System.Windows.Forms.NumericUpDown();
			this.whiteOnBlack = new System.Windows.Forms.CheckBox();
			this.repairBroken = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.guessSize = new System.Windows.Forms.CheckBox();
			this.train = new System.Windows.Forms.Panel();
			this.decoded = new System.Windows.Forms.TextBox();
			this.trainPanel = new System.Windows.Forms.Panel();
			this.filter = new System.Windows.Forms.TextBox();
			this.lines = new System.Windows.Forms.CheckBox();
			this.spaces = new System.Windows.Forms.CheckBox();
			this.minimumScore = new System.Windows.Forms.NumericUpDown();
			this.useSafeScores = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.discardBadScores = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.charHeight = new System.Windows.Forms.NumericUpDown();
			this.charWidth = new System.Windows.Forms.NumericUpDown();
			this.localThreshold = new System.Windows.Forms.CheckBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.labelInking = new System.Windows.Forms.Label();
			this.inkingCorrection = new System.Windows.Forms.NumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.dotted = new System.Windows.Forms.NumericUpDown();
			this.quadrantArrow = new System.Windows.Forms.Label();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.button1 = new System.Windows.Forms.Button();
			this.flexibleLayout = new System.Windows.Forms.RadioButton();
			this.rigidLayout = new System.Windows.Forms.RadioButton();
			this.noLayout = new System.Windows.Forms.RadioButton();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.label3 = new System.Windows.Forms.Label();
			this.globalFilter = new System.Windows.Forms.TextBox();
			this.folderBrowserDialogFonts = new System.Windows.Forms.FolderBrowserDialog();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.image.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.angle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.quadrant)).BeginInit();
			this.train.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.minimumScore)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.charHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.charWidth)).BeginInit();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.inkingCorrection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dotted)).BeginInit();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// image
			// 
			this.image.AutoScroll = true;
			this.image.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.image.Controls.Add(this.imagePanel);
			this.image.Location = new System.Drawing.Point(0, 0);
			this.image.Name = "image";
			this.image.Size = new System.Drawing.Size(642, 615);
			this.image.TabIndex = 0;
			// 
			// imagePanel
			// 
			this.imagePanel.Location = new System.Drawing.Point(0, 0);
			this.imagePanel.Name = "imagePanel";
			this.imagePanel.Size = new System.Drawing.Size(640, 533);
			this.imagePanel.TabIndex = 0;
			this.toolTip1.SetToolTip(this.imagePanel, "This is where the processed images are displayed (use Add Images)");
			this.imagePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.imagePanel_Paint);
			this.imagePanel.MouseLeave += new System.EventHandler(this.imagePanel_MouseLeave);
			this.imagePanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imagePanel_MouseMove);
			// 
			// fontPanel
			// 
			this.fontPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.fontPanel.Location = new System.Drawing.Point(0, 619);
			this.fontPanel.Name = "fontPanel";
			this.fontPanel.Size = new System.Drawing.Size(1440, 261);
			this.fontPanel.TabIndex = 1;
			this.toolTip1.SetToolTip(this.fontPanel, "This is where the trained characters are displayed (click to delete)");
			this.fontPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.font_Paint);
			this.fontPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.font_MouseDown);
			// 
			// fileList
			// 
			this.fileList.Location = new System.Drawing.Point(648, 0);
			this.fileList.Name = "fileList";
			this.fileList.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.fileList.Size = new System.Drawing.Size(160, 615);
			this.fileList.TabIndex = 3;
			this.toolTip1.SetToolTip(this.fileList, "List of available image files (click to load)");
			this.fileList.SelectedIndexChanged += new System.EventHandler(this.fileList_SelectedIndexChanged);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.addImages,
            this.trainFont,
            this.defineFilter,
            this.defineLayout,
            this.saveFontFile,
            this.loadFontFile,
            this.menuItemBestFont,
            this.menuItem2,
            this.help,
            this.menuItem1});
			// 
			// addImages
			// 
			this.addImages.Index = 0;
			this.addImages.Text = "Add Images";
			this.addImages.Click += new System.EventHandler(this.addImages_Click);
			// 
			// trainFont
			// 
			this.trainFont.Index = 1;
			this.trainFont.Text = "Train";
			this.trainFont.Click += new System.EventHandler(this.trainFont_Click);
			// 
			// defineFilter
			// 
			this.defineFilter.Index = 2;
			this.defineFilter.Text = "Define Filter";
			this.defineFilter.Click += new System.EventHandler(this.defineFilter_Click);
			// 
			// defineLayout
			// 
			this.defineLayout.Index = 3;
			this.defineLayout.Text = "Define Layout";
			this.defineLayout.Click += new System.EventHandler(this.defineLayout_Click);
			// 
			// saveFontFile
			// 
			this.saveFontFile.Index = 4;
			this.saveFontFile.Text = "Save Font File";
			this.saveFontFile.Click += new System.EventHandler(this.saveFontFile_Click);
			// 
			// loadFontFile
			// 
			this.loadFontFile.Index = 5;
			this.loadFontFile.Text = "Load Font File";
			this.loadFontFile.Click += new System.EventHandler(this.loadFontFile_Click);
			// 
			// menuItemBestFont
			// 
			this.menuItemBestFont.Index = 6;
			this.menuItemBestFont.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemSetFontPath,
            this.menuItemTryFonts});
			this.menuItemBestFont.Text = "Find Best Font";
			// 
			// menuItemSetFontPath
			// 
			this.menuItemSetFontPath.Index = 0;
			this.menuItemSetFontPath.Text = "Set Font Path";
			this.menuItemSetFontPath.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItemTryFonts
			// 
			this.menuItemTryFonts.Enabled = false;
			this.menuItemTryFonts.Index = 1;
			this.menuItemTryFonts.Text = "Try Fonts";
			this.menuItemTryFonts.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 7;
			this.menuItem2.Text = "Advanced";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// help
			// 
			this.help.Index = 8;
			this.help.Text = "Help";
			this.help.Click += new System.EventHandler(this.help_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 9;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.zoom1,
            this.zoom2,
            this.zoom3,
            this.zoom4,
            this.menuItem4,
            this.window});
			this.menuItem1.Text = "Zoom";
			// 
			// zoom1
			// 
			this.zoom1.Index = 0;
			this.zoom1.Text = "1:1";
			this.zoom1.Click += new System.EventHandler(this.zoom1_Click);
			// 
			// zoom2
			// 
			this.zoom2.Index = 1;
			this.zoom2.Text = "1:2";
			this.zoom2.Click += new System.EventHandler(this.zoom2_Click);
			// 
			// zoom3
			// 
			this.zoom3.Index = 2;
			this.zoom3.Text = "1:3";
			this.zoom3.Click += new System.EventHandler(this.zoom3_Click);
			// 
			// zoom4
			// 
			this.zoom4.Index = 3;
			this.zoom4.Text = "1:4";
			this.zoom4.Click += new System.EventHandler(this.zoom4_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 4;
			this.menuItem4.Text = "-";
			// 
			// window
			// 
			this.window.Checked = true;
			this.window.Index = 5;
			this.window.Text = "Window";
			this.window.Click += new System.EventHandler(this.window_Click);
			// 
			// openFileDialogFonts
			// 
			this.openFileDialogFonts.Filter = "OCR Font Files (*.fnt)|*.fnt";
			// 
			// saveFileDialogFont
			// 
			this.saveFileDialogFont.DefaultExt = "fnt";
			this.saveFileDialogFont.Filter = "OCR Font Files (*.fnt)|*.fnt";
			// 
			// openFileDialogImages
			// 
			this.openFileDialogImages.Filter = "Image Files (*.bmp, *.jpg, , *.png, *.tif, *.pgm, *.ppm)|*.bmp;*.jpg;*.png;*.tif;" +
	"*.pgm;*.ppm";
			this.openFileDialogImages.Multiselect = true;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(109, 21);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(62, 20);
			this.label5.TabIndex = 18;
			this.label5.Text = "Max Angle";
			this.toolTip1.SetToolTip(this.label5, "Maximum allowed deviation from horizontal (in degrees)");
			// 
			// angle
			// 
			this.angle.Location = new System.Drawing.Point(66, 19);
			this.angle.Name = "angle";
			this.angle.Size = new System.Drawing.Size(40, 20);
			this.angle.TabIndex = 17;
			this.toolTip1.SetToolTip(this.angle, "Maximum allowed deviation from horizontal (in degrees)");
			this.angle.ValueChanged += new System.EventHandler(this.Angle_ValueChanged);
			// 
			// variableWidth
			// 
			this.variableWidth.Checked = true;
			this.variableWidth.CheckState = System.Windows.Forms.CheckState.Checked;
			this.variableWidth.Location = new System.Drawing.Point(8, 40);
			this.variableWidth.Name = "variableWidth";
			this.variableWidth.Size = new System.Drawing.Size(104, 24);
			this.variableWidth.TabIndex = 16;
			this.variableWidth.Text = "Variable Width";
			this.toolTip1.SetToolTip(this.variableWidth, "When checked, the actual character widths are used");
			this.variableWidth.CheckedChanged += new System.EventHandler(this.variableWidth_CheckedChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(79, 19);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 16);
			this.label4.TabIndex = 15;
			this.label4.Text = "Quadrant";
			this.toolTip1.SetToolTip(this.label4, "Rotates the image by a number of quarter turns before processing");
			// 
			// quadrant
			// 
			this.quadrant.Location = new System.Drawing.Point(6, 15);
			this.quadrant.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.quadrant.Name = "quadrant";
			this.quadrant.Size = new System.Drawing.Size(40, 20);
			this.quadrant.TabIndex = 14;
			this.toolTip1.SetToolTip(this.quadrant, "Rotates the image by a number of quarter turns before processing");
			this.quadrant.ValueChanged += new System.EventHandler(this.quadrant_ValueChanged);
			// 
			// whiteOnBlack
			// 
			this.whiteOnBlack.BackColor = System.Drawing.Color.White;
			this.whiteOnBlack.Location = new System.Drawing.Point(6, 45);
			this.whiteOnBlack.Name = "whiteOnBlack";
			this.whiteOnBlack.Size = new System.Drawing.Size(104, 24);
			this.whiteOnBlack.TabIndex = 0;
			this.whiteOnBlack.Text = "WhiteOnBlack";
			this.toolTip1.SetToolTip(this.whiteOnBlack, "When checked, inverse contrast is used for character detection");
			this.whiteOnBlack.UseVisualStyleBackColor = false;
			this.whiteOnBlack.CheckedChanged += new System.EventHandler(this.whiteOnBlack_CheckedChanged);
			// 
			// repairBroken
			// 
			this.repairBroken.Checked = true;
			this.repairBroken.CheckState = System.Windows.Forms.CheckState.Checked;
			this.repairBroken.Location = new System.Drawing.Point(6, 98);
			this.repairBroken.Name = "repairBroken";
			this.repairBroken.Size = new System.Drawing.Size(104, 24);
			this.repairBroken.TabIndex = 2;
			this.repairBroken.Text = "Repair Broken";
			this.toolTip1.SetToolTip(this.repairBroken, "When checked, the reader attemps to regroup character pieces");
			this.repairBroken.CheckedChanged += new System.EventHandler(this.repairBroken_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(54, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(16, 24);
			this.label1.TabIndex = 7;
			this.label1.Text = "x";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// guessSize
			// 
			this.guessSize.Checked = true;
			this.guessSize.CheckState = System.Windows.Forms.CheckState.Checked;
			this.guessSize.Location = new System.Drawing.Point(119, 15);
			this.guessSize.Name = "guessSize";
			this.guessSize.Size = new System.Drawing.Size(60, 24);
			this.guessSize.TabIndex = 1;
			this.guessSize.Text = "Guess";
			this.toolTip1.SetToolTip(this.guessSize, "When checked, the reader will make its best to guess the character size");
			this.guessSize.CheckedChanged += new System.EventHandler(this.guessSize_CheckedChanged);
			// 
			// train
			// 
			this.train.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.train.AutoScroll = true;
			this.train.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.train.Controls.Add(this.decoded);
			this.train.Controls.Add(this.trainPanel);
			this.train.Controls.Add(this.filter);
			this.train.Location = new System.Drawing.Point(1000, 0);
			this.train.Name = "train";
			this.train.Size = new System.Drawing.Size(432, 613);
			this.train.TabIndex = 2;
			// 
			// decoded
			// 
			this.decoded.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.decoded.Location = new System.Drawing.Point(3, 464);
			this.decoded.Multiline = true;
			this.decoded.Name = "decoded";
			this.decoded.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.decoded.Size = new System.Drawing.Size(295, 127);
			this.decoded.TabIndex = 1;
			this.decoded.TabStop = false;
			this.toolTip1.SetToolTip(this.decoded, "The recognized text");
			this.decoded.WordWrap = false;
			// 
			// trainPanel
			// 
			this.trainPanel.ForeColor = System.Drawing.Color.Black;
			this.trainPanel.Location = new System.Drawing.Point(0, 0);
			this.trainPanel.Name = "trainPanel";
			this.trainPanel.Size = new System.Drawing.Size(496, 458);
			this.trainPanel.TabIndex = 0;
			this.toolTip1.SetToolTip(this.trainPanel, "This is where the detected characters are listed  (enter and Train)");
			this.trainPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.trainPanel_Paint);
			// 
			// filter
			// 
			this.filter.AcceptsReturn = true;
			this.filter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.filter.Location = new System.Drawing.Point(304, 464);
			this.filter.Multiline = true;
			this.filter.Name = "filter";
			this.filter.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.filter.Size = new System.Drawing.Size(192, 128);
			this.filter.TabIndex = 0;
			this.filter.TabStop = false;
			this.filter.Text = "%*";
			this.toolTip1.SetToolTip(this.filter, "Per-character recognition filter (% code or verbatim)");
			this.filter.TextChanged += new System.EventHandler(this.filter_TextChanged);
			this.filter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
			// 
			// lines
			// 
			this.lines.Location = new System.Drawing.Point(12, 19);
			this.lines.Name = "lines";
			this.lines.Size = new System.Drawing.Size(64, 16);
			this.lines.TabIndex = 3;
			this.lines.Text = "Lines";
			this.toolTip1.SetToolTip(this.lines, "Insert gcnewline characters in the output string");
			this.lines.CheckedChanged += new System.EventHandler(this.lines_CheckedChanged);
			// 
			// spaces
			// 
			this.spaces.Location = new System.Drawing.Point(12, 41);
			this.spaces.Name = "spaces";
			this.spaces.Size = new System.Drawing.Size(64, 16);
			this.spaces.TabIndex = 2;
			this.spaces.Text = "Spaces";
			this.toolTip1.SetToolTip(this.spaces, "Insert spaces in the output string");
			this.spaces.CheckedChanged += new System.EventHandler(this.spaces_CheckedChanged);
			// 
			// minimumScore
			// 
			this.minimumScore.Location = new System.Drawing.Point(8, 24);
			this.minimumScore.Name = "minimumScore";
			this.minimumScore.Size = new System.Drawing.Size(40, 20);
			this.minimumScore.TabIndex = 9;
			this.toolTip1.SetToolTip(this.minimumScore, "Characters below this score are deemed misrecognized");
			this.minimumScore.ValueChanged += new System.EventHandler(this.minimumScore_ValueChanged);
			// 
			// useSafeScores
			// 
			this.useSafeScores.Location = new System.Drawing.Point(8, 48);
			this.useSafeScores.Name = "useSafeScores";
			this.useSafeScores.Size = new System.Drawing.Size(120, 24);
			this.useSafeScores.TabIndex = 10;
			this.useSafeScores.Text = "Use Safe Scores";
			this.toolTip1.SetToolTip(this.useSafeScores, "Let the reader determine per-character minimum scores on its own");
			this.useSafeScores.CheckedChanged += new System.EventHandler(this.useSafeScore_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.useSafeScores);
			this.groupBox2.Controls.Add(this.minimumScore);
			this.groupBox2.Controls.Add(this.discardBadScores);
			this.groupBox2.Location = new System.Drawing.Point(813, 377);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(181, 99);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Character Scores";
			this.toolTip1.SetToolTip(this.groupBox2, "The score tells how good the recognition of a character waL");
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(56, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 11;
			this.label2.Text = "Minimum (%)";
			this.toolTip1.SetToolTip(this.label2, "Characters below this score are deemed misrecognized");
			// 
			// discardBadScores
			// 
			this.discardBadScores.Location = new System.Drawing.Point(8, 72);
			this.discardBadScores.Name = "discardBadScores";
			this.discardBadScores.Size = new System.Drawing.Size(128, 24);
			this.discardBadScores.TabIndex = 11;
			this.discardBadScores.Text = "Discard Bad Scores";
			this.toolTip1.SetToolTip(this.discardBadScores, "Replace misrecognized characters by a question mark");
			this.discardBadScores.CheckedChanged += new System.EventHandler(this.discardBadScores_CheckedChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.guessSize);
			this.groupBox3.Controls.Add(this.charHeight);
			this.groupBox3.Controls.Add(this.charWidth);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Controls.Add(this.variableWidth);
			this.groupBox3.Location = new System.Drawing.Point(814, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(181, 72);
			this.groupBox3.TabIndex = 6;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Character Size";
			this.toolTip1.SetToolTip(this.groupBox3, "The average size of the characters in the image (in pixels)");
			// 
			// charHeight
			// 
			this.charHeight.Location = new System.Drawing.Point(66, 16);
			this.charHeight.Name = "charHeight";
			this.charHeight.Size = new System.Drawing.Size(48, 20);
			this.charHeight.TabIndex = 8;
			this.toolTip1.SetToolTip(this.charHeight, "Height of the bounding box of the characters");
			this.charHeight.ValueChanged += new System.EventHandler(this.charHeight_TextChanged);
			// 
			// charWidth
			// 
			this.charWidth.Location = new System.Drawing.Point(8, 16);
			this.charWidth.Name = "charWidth";
			this.charWidth.Size = new System.Drawing.Size(48, 20);
			this.charWidth.TabIndex = 7;
			this.toolTip1.SetToolTip(this.charWidth, "Width of the bounding box of the characters ");
			this.charWidth.ValueChanged += new System.EventHandler(this.charWidth_TextChanged);
			// 
			// localThreshold
			// 
			this.localThreshold.Location = new System.Drawing.Point(6, 75);
			this.localThreshold.Name = "localThreshold";
			this.localThreshold.Size = new System.Drawing.Size(104, 16);
			this.localThreshold.TabIndex = 19;
			this.localThreshold.Text = "Local Threshold";
			this.toolTip1.SetToolTip(this.localThreshold, "When checked, the reader compensates uneven illumination");
			this.localThreshold.CheckedChanged += new System.EventHandler(this.adaptiveThreshold_CheckedChanged);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.labelInking);
			this.groupBox4.Controls.Add(this.inkingCorrection);
			this.groupBox4.Controls.Add(this.label9);
			this.groupBox4.Controls.Add(this.dotted);
			this.groupBox4.Controls.Add(this.quadrantArrow);
			this.groupBox4.Controls.Add(this.whiteOnBlack);
			this.groupBox4.Controls.Add(this.localThreshold);
			this.groupBox4.Controls.Add(this.repairBroken);
			this.groupBox4.Controls.Add(this.label4);
			this.groupBox4.Controls.Add(this.quadrant);
			this.groupBox4.Location = new System.Drawing.Point(814, 78);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(181, 192);
			this.groupBox4.TabIndex = 7;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Character Segmentation";
			this.toolTip1.SetToolTip(this.groupBox4, "Parameters relating to the isolation of the characters");
			// 
			// labelInking
			// 
			this.labelInking.Location = new System.Drawing.Point(52, 160);
			this.labelInking.Name = "labelInking";
			this.labelInking.Size = new System.Drawing.Size(99, 18);
			this.labelInking.TabIndex = 29;
			this.labelInking.Text = "Inking Correction";
			this.toolTip1.SetToolTip(this.labelInking, "Thins (<0) or thickens (>0) to correct over/under-inking wrt the trained character" +
					"s");
			// 
			// inkingCorrection
			// 
			this.inkingCorrection.Location = new System.Drawing.Point(6, 158);
			this.inkingCorrection.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
			this.inkingCorrection.Minimum = new decimal(new int[] {
            8,
            0,
            0,
            -2147483648});
			this.inkingCorrection.Name = "inkingCorrection";
			this.inkingCorrection.Size = new System.Drawing.Size(40, 20);
			this.inkingCorrection.TabIndex = 28;
			this.toolTip1.SetToolTip(this.inkingCorrection, "Thins (<0) or thickens (>0) to correct over/under-inking wrt the trained character" +
					"s");
			this.inkingCorrection.ValueChanged += new System.EventHandler(this.inkingCorrection_ValueChanged);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(52, 129);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(46, 18);
			this.label9.TabIndex = 27;
			this.label9.Text = "Dotted";
			this.toolTip1.SetToolTip(this.label9, "Improves the connectedness of dot printed characterL");
			// 
			// dotted
			// 
			this.dotted.Location = new System.Drawing.Point(6, 127);
			this.dotted.Name = "dotted";
			this.dotted.Size = new System.Drawing.Size(40, 20);
			this.dotted.TabIndex = 26;
			this.toolTip1.SetToolTip(this.dotted, "Improves the connectedness of dot printed characterL");
			this.dotted.ValueChanged += new System.EventHandler(this.dotted_ValueChanged);
			// 
			// quadrantArrow
			// 
			this.quadrantArrow.AutoSize = true;
			this.quadrantArrow.Font = new System.Drawing.Font("Wingdings", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
			this.quadrantArrow.Location = new System.Drawing.Point(54, 17);
			this.quadrantArrow.Name = "quadrantArrow";
			this.quadrantArrow.Size = new System.Drawing.Size(24, 17);
			this.quadrantArrow.TabIndex = 25;
			this.quadrantArrow.Text = " ";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.button1);
			this.groupBox5.Controls.Add(this.flexibleLayout);
			this.groupBox5.Controls.Add(this.rigidLayout);
			this.groupBox5.Controls.Add(this.noLayout);
			this.groupBox5.Controls.Add(this.label5);
			this.groupBox5.Controls.Add(this.angle);
			this.groupBox5.Location = new System.Drawing.Point(813, 276);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(180, 95);
			this.groupBox5.TabIndex = 8;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Predefined Text Layout";
			this.toolTip1.SetToolTip(this.groupBox5, "The trained layout helps predict where the characters are expected");
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(80, 64);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 23);
			this.button1.TabIndex = 22;
			this.button1.Text = "Clear Layout";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// flexibleLayout
			// 
			this.flexibleLayout.Location = new System.Drawing.Point(8, 64);
			this.flexibleLayout.Name = "flexibleLayout";
			this.flexibleLayout.Size = new System.Drawing.Size(64, 24);
			this.flexibleLayout.TabIndex = 21;
			this.flexibleLayout.Text = "Flexible";
			this.toolTip1.SetToolTip(this.flexibleLayout, "The layout allows individual character displacementL");
			this.flexibleLayout.CheckedChanged += new System.EventHandler(this.flexibleLayout_CheckedChanged);
			// 
			// rigidLayout
			// 
			this.rigidLayout.Location = new System.Drawing.Point(8, 40);
			this.rigidLayout.Name = "rigidLayout";
			this.rigidLayout.Size = new System.Drawing.Size(56, 24);
			this.rigidLayout.TabIndex = 20;
			this.rigidLayout.Text = "Rigid";
			this.toolTip1.SetToolTip(this.rigidLayout, "The layout is mapped rigidly");
			this.rigidLayout.CheckedChanged += new System.EventHandler(this.rigidLayout_CheckedChanged);
			// 
			// noLayout
			// 
			this.noLayout.Checked = true;
			this.noLayout.Location = new System.Drawing.Point(8, 16);
			this.noLayout.Name = "noLayout";
			this.noLayout.Size = new System.Drawing.Size(56, 24);
			this.noLayout.TabIndex = 19;
			this.noLayout.TabStop = true;
			this.noLayout.Text = "None";
			this.toolTip1.SetToolTip(this.noLayout, "No layout is used");
			this.noLayout.CheckedChanged += new System.EventHandler(this.noLayout_CheckedChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(47, 76);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(62, 13);
			this.label3.TabIndex = 10;
			this.label3.Text = "Global Filter";
			this.toolTip1.SetToolTip(this.label3, "Filter applied to all characters (one of 9 l L u U a A 0 m M v V b B . *)");
			// 
			// globalFilter
			// 
			this.globalFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.globalFilter.Location = new System.Drawing.Point(12, 72);
			this.globalFilter.Name = "globalFilter";
			this.globalFilter.Size = new System.Drawing.Size(19, 22);
			this.globalFilter.TabIndex = 11;
			this.toolTip1.SetToolTip(this.globalFilter, "Filter applied to all characters (one of 9 l L u U a A 0 m M v V b B . *)");
			this.globalFilter.TextChanged += new System.EventHandler(this.globalFilter_TextChanged);
			// 
			// folderBrowserDialogFonts
			// 
			this.folderBrowserDialogFonts.ShowNewFolderButton = false;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.globalFilter);
			this.groupBox6.Controls.Add(this.spaces);
			this.groupBox6.Controls.Add(this.label3);
			this.groupBox6.Controls.Add(this.lines);
			this.groupBox6.Location = new System.Drawing.Point(815, 482);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(180, 100);
			this.groupBox6.TabIndex = 9;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Detect";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1436, 855);
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.fontPanel);
			this.Controls.Add(this.train);
			this.Controls.Add(this.image);
			this.Controls.Add(this.fileList);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "miriRex OCR";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
			this.image.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.angle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.quadrant)).EndInit();
			this.train.ResumeLayout(false);
			this.train.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.minimumScore)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.charHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.charWidth)).EndInit();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.inkingCorrection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dotted)).EndInit();
			this.groupBox5.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.ResumeLayout(false);

		}

		private void DisposeComponents() {
			if(components != null)
			components.Dispose();
		}

		/// <summary>
		/// The finally block makes base.Dispose(true) run even if disposing the component container
		/// throws.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeComponents ();
				}
				finally
				{
					base.Dispose (true);
				}
			}
			else
				base.Dispose (false);
		}

		/// <summary>
		/// The caption and colours always reflect the current state, even while Locked stops
		/// reprocessing.
		/// </summary>
		private void whiteOnBlack_CheckedChanged(object sender, System.EventArgs e)
		{
			if (whiteOnBlack.Checked)
			{
				whiteOnBlack.Text				= "White on Black";
				whiteOnBlack.BackColor			= Color.Black;
				whiteOnBlack.ForeColor			= Color.White;
			}
			else
			{
				whiteOnBlack.Text				= "Black on White";
				whiteOnBlack.BackColor			= Color.White;
				whiteOnBlack.ForeColor			= Color.Black;
			}
			if (!Locked)
				Process();
		}

		private void guessSize_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void charWidth_TextChanged (object sender, System.EventArgs e)
		{
			if (!Locked)
			Process ();
		}

		private void charHeight_TextChanged (object sender, System.EventArgs e)
		{
			if (!Locked)
			Process ();
		}

		private void repairBroken_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void maxTouching_TextChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void keepRatio_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		/// <summary>
		/// Right and Left move TextIndex within 0..Count-1. Any other printable key clears the box
		/// so the typed character replaces its content. Keys.PageUp through Keys.Down are excluded
		/// because they are navigation keys.
		/// </summary>
		private void textBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			TextIndex = ((Control) sender).TabIndex;

			if (e.KeyCode == Keys.Right &&  TextIndex < trainPanel.Controls.Count - 1)
			{
				if (TextIndex <= trainPanel.Controls.Count - 1)
					TextIndex ++;
			}
			else if (e.KeyCode == Keys.Left && TextIndex > 0)
			{
				TextIndex --;
			}
			// The navigation keys from Page Up to Down have printable key codes too; they keep the code.
			else if (Module1.iswprint ((ushort)e.KeyCode) != 0 && (e.KeyCode < Keys.PageUp || e.KeyCode > Keys.Down))
			{
				((TextBox)(trainPanel.Controls[TextIndex])).Text = "";
			}
		}

		/// <summary>
		/// Pressing Space after two filled boxes fills the boxes in between with consecutive codes.
		/// Example: box 0 holds "A", box 1 holds "E", and Space is pressed in box 2 (TextIndex 2).
		/// Codes 65 and 69 give boxes 1..4 the values "B", "C", "D", "E", and TextIndex becomes 2 +
		/// 69 - 65 - 1 = 5. Filling stops at the last box.
		/// </summary>
		unsafe private void textBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				if (TextIndex > 1 && ((TextBox) trainPanel.Controls [TextIndex - 2]).Text.Length > 0
						&& ((TextBox) trainPanel.Controls [TextIndex - 1]).Text.Length > 0)
				{
					IntPtr	lastChar, nextChar;
					char *	lastChar_, nextChar_;
					int	previousCharCode;
					// Only the first UTF-16 unit of each box is read. Both texts were checked to
					// be non-empty, and each unmanaged copy is freed right after the read.
					lastChar = Marshal.StringToHGlobalUni (((TextBox) trainPanel.Controls [TextIndex - 2]).Text);
					lastChar_ = (char *) lastChar.ToPointer ();
					previousCharCode = *((ushort *) lastChar_);
					Marshal.FreeHGlobal ((IntPtr) lastChar_);

					int	nextCharCode;
					nextChar = Marshal.StringToHGlobalUni (((TextBox) trainPanel.Controls [TextIndex - 1]).Text);
					nextChar_ = (char *) nextChar.ToPointer ();
					nextCharCode = *((ushort *) nextChar_);
					Marshal.FreeHGlobal ((IntPtr) nextChar_);

					// Runs only when the second code is not below the first plus one; for "A" then
					// "B", box 1 is rewritten as "B" and TextIndex is unchanged.
					if (previousCharCode + 1 <= nextCharCode)
					{
						int	charCode;
						for (int charIndex = 0 ; TextIndex - 1 + charIndex < trainPanel.Controls.Count ; charIndex ++)
						{
							charCode = previousCharCode + 1 + charIndex;
							if (charCode > nextCharCode)
								break;
							((TextBox)(trainPanel.Controls[TextIndex - 1 + charIndex])).Text = new string ((char) charCode, 1);
						}
						TextIndex += nextCharCode - previousCharCode - 1;
					}
				}
			}
			// Focus is clamped to the last box, since the range fill can push TextIndex past the
			// end.
			trainPanel.Controls [Math.Min (TextIndex, trainPanel.Controls.Count - 1)].Focus ();
		}

		/// <summary>
		/// Any typed character except space advances TextIndex, so KeyUp then moves focus to the
		/// next box.
		/// </summary>
		private void textBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar != ' ')
				TextIndex ++;
		}

		private void help_Click(object sender, System.EventArgs e)
		{
			new HelpText ().ShowDialog ();
		}

		private void imagePanel_MouseLeave(object sender, System.EventArgs e)
		{
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Splits the width between the image and train panels around the file list and settings
		/// column. Example: with Width 1440, formWidth = 1280; with groupBox2 at 181, image.Width =
		/// 1099/2 - 4 = 545 and the group boxes sit at x = 160 + 545 + 8 = 713. train.Width is 549
		/// at x = 545 + 341 + 12 = 898.
		/// </summary>
		private void Form1_SizeChanged(object sender, System.EventArgs e)
		{
			int	formWidth		= this.Width - fileList.Width;
			image.Width			= (formWidth - groupBox2.Width)/2 - 4;
			fileList.Location	= new Point (image.Width + 4, 0);
			groupBox2.Location	= new Point (fileList.Width + image.Width + 8, groupBox2.Location.Y);
			groupBox3.Location	= new Point (fileList.Width + image.Width + 8, groupBox3.Location.Y);
			groupBox4.Location	= new Point (fileList.Width + image.Width + 8, groupBox4.Location.Y);
			groupBox5.Location	= new Point (fileList.Width + image.Width + 8, groupBox5.Location.Y);
			groupBox6.Location	= new Point (fileList.Width + image.Width + 8, groupBox6.Location.Y);
			formWidth			= this.Width - fileList.Width;
			train.Width			= (formWidth - groupBox2.Width)/2;
			int	rightPartWidth	= groupBox2.Width + fileList.Width;
			train.Location		= new Point (image.Width + rightPartWidth + 12, 0);
			trainPanel.Width	= train.Width - 4;
			decoded.Width		= trainPanel.Width/2 - 24;
			filter.Width		= trainPanel.Width/2 - 24;
			filter.Left			= filter.Width;
			fontPanel.Width		= this.Width;
		}

		/// <summary>
		/// Process is called here regardless of Locked.
		/// </summary>
		private void filter_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Return applies the filter; it adds no line break to it.
				e.SuppressKeyPress = true;
				Process ();
			}
		}

		/// <summary>
		/// Counts filter entries, where '%' and the character after it form one entry. Example:
		/// "%u%9A" gives 3, and "" gives 0. A trailing lone '%' still counts as one entry.
		/// </summary>
		private int FilterLength(string Text)
		{
			int	textIndex, filterLength;

			filterLength	= 0;
			textIndex		= 0;
			if (0 < Text.Length)
			{
				do
				{
					if (Text [textIndex] == '%')
						textIndex ++;

					filterLength ++;

					textIndex++;
				} while (textIndex < Text.Length);
			}
			return filterLength;
		}

		/// <summary>
		/// Rebuilds the filter so it has one entry per character box. Locked stays set throughout,
		/// so the many filter.Text edits trigger no Process. It is cleared at the end without
		/// calling Process.
		/// </summary>
		private void defineFilter_Click(object sender, System.EventArgs e)
		{
			Locked = true;

			// A filter of exactly "%-" counts as a request to reset. A filter whose entry count
			// differs from the box count needs the user's consent to reset, because the rebuild
			// below walks old entries and boxes in step.
			bool	resetFilter = string.Compare (filter.Text, "%-") == 0;
			if (!resetFilter && FilterLength (filter.Text) != trainPanel.Controls.Count)
			{
				if (MessageBox.Show ("This will reset the current filter. Do you agree ?", "Confirm", MessageBoxButtons.YesNo) != DialogResult.Yes)
				{
					Locked = false;
					return;
				}
				resetFilter = true;
			}
			if (resetFilter)
			{
				filter.Text = "";
				for (int i = 0 ; i < trainPanel.Controls.Count ; i ++)
					filter.Text += "%-"; // no  verbatim
			}

			// Answering No selects verbatim characters, and answering Yes selects % categories.
			bool	verbatim = MessageBox.Show ("Do you want to define categories (e.g. '%u%9', meaning 'uppercase; digit') rather than verbatim characters (e.g. 'A3') ?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.No;

			string	oldFilter	= filter.Text;

			filter.Text = "";
			// Empty boxes keep their old entry, with its '%' prefix. Filled boxes get their text,
			// or a category from the first character: digit %9, lower %l, upper %u, otherwise %.
			// Example: boxes "A", "", "7" with old "%-%-%-" and categories chosen give "%u%-%9".
			for (int	controlIndex = 0, valueIndex = 0; valueIndex < oldFilter.Length ; valueIndex ++)
			{
				System.Windows.Forms.TextBox box = (TextBox) trainPanel.Controls[controlIndex];
				if (box.Text.Length == 0) // filter character (% or verbatim)
				{
					if (oldFilter [valueIndex] == '%')
					{
						filter.Text += new string (oldFilter [valueIndex], 1);
						valueIndex ++;
					}
					if (valueIndex < oldFilter.Length)
						filter.Text += new string (oldFilter [valueIndex] , 1);
				}
				else
				{
					if (verbatim)
						filter.Text += box.Text;
					else if (Module1.isdigit (box.Text[0]) != 0)
						filter.Text += "%9";
					else if (Module1.islower (box.Text[0]) != 0)
						filter.Text += "%l";
					else if (Module1.isupper (box.Text[0]) != 0)
						filter.Text += "%u";
					else
						filter.Text += "%.";
					// Skips the '%' of the replaced old entry so valueIndex lands on its second
					// character, which the loop increment then passes.
					if (oldFilter [valueIndex] == '%')
						valueIndex ++;
				}
				controlIndex ++;
			}
			Locked = false;
		}

		private void minimumScore_ValueChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void useSafeScore_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void discardBadScores_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void dotFraction_ValueChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void variableWidth_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void Angle_ValueChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void adaptiveThreshold_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		/// <summary>
		/// CheckedChanged fires on both the radio button being cleared and the one being set.
		/// Testing Checked means one layout switch causes exactly one Process call.
		/// </summary>
		private void noLayout_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!Locked && noLayout.Checked)
				Process ();
		}

		private void rigidLayout_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!Locked && rigidLayout.Checked)
				Process ();
		}

		private void flexibleLayout_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!Locked && flexibleLayout.Checked)
				Process ();
		}

		private void newAlgo_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void spaces_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void lines_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void filter_TextChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void jitterX_ValueChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void jitterY_ValueChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void alignChars_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void gapFraction_ValueChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void dotted_ValueChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void masking_ValueChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		private void splitRows_ValueChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process ();
		}

		/// <summary>
		/// The dialog gets Update(true) before it opens. Update(false) and reprocessing happen only
		/// when it closes with OK; cancelling skips both.
		/// </summary>
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			AdvancedSettingsDlg.Update (true);
			if (AdvancedSettingsDlg.ShowDialog () == DialogResult.OK)
			{
				AdvancedSettingsDlg.Update (false);
				Process ();
			}
		}

		private void inkingCorrection_ValueChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process();
		}

		private void globalFilter_TextChanged(object sender, System.EventArgs e)
		{
			if (!Locked)
				Process();
		}
		/// <summary>
		/// Static, so it is shared by every Form1 instance. While true, the change handlers here
		/// skip Process; defineFilter_Click holds it during its rebuild.
		/// </summary>
		static bool	Locked = false;
	}
}
