/*
 * Drives the main window of an editor where a snake-shaped axis is drawn over a gray image and the
 * image's edges are measured along it. Every control change, mouse edit and file action reaches
 * Process, which copies the settings into the gauge and, once an image is loaded and the mode is
 * not Edit Only, runs the inspection and fills the labels and the table. Process then calls
 * Update, which redraws the image and overlays into the Display bitmap at the current Zoom, and
 * invalidates the panel so imagePanel_Paint copies that bitmap to the screen. The gauge, the Axis
 * view of its snake, the image, Zoom, Locked and Module1.ProcessingMode are the state all handlers
 * share.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data.OleDb;
using miriRexNET;
using miriRex3D;
using System.Runtime.ExceptionServices;

namespace solveVio {
  public partial class Form1 : System.Windows.Forms.Form {
    /// <summary>
    /// Frees the designer's component container, which holds the tool tip and context menu; the
    /// Dispose override calls this only when disposing is true.
    /// </summary>
    private void DisposeComponents() {
      // Clean up any resources being used.
      if (components != null) {
        components.Dispose();
      }
    }

    /// <summary>
    /// The Edge Settings dialog, made once in the constructor and shown modeless; Process applies
    /// its settings to the gauge on every run.
    /// </summary>
    protected AdvancedSettings Dialog;
    private System.Windows.Forms.ListBox fileList;
    private System.Windows.Forms.OpenFileDialog openFileDialog1;
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    private System.Windows.Forms.OpenFileDialog openFileDialog2;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.StatusStrip statusStrip1;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
    private System.Windows.Forms.GroupBox groupBoxMode;
    private System.Windows.Forms.RadioButton radioButtonRibbon;
    private System.Windows.Forms.RadioButton radioButtonEdge;
    private System.Windows.Forms.RadioButton radioButtonAssess;
    private System.Windows.Forms.TrackBar trackBarBreadth;
    private System.Windows.Forms.Panel imagePanel;
    private System.Windows.Forms.Panel image;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem makeCornerToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem makeArcToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem makeSplineToolStripMenuItem;
    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem addImagesToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem saveSnakeToFileToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem loadSnakeFromFileToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem zoomToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem zoom41ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
    private Label label1;
    private Label labelMaxDeviationTitle;
    private TrackBar trackBarMaxDeviation;
    private CheckBox checkBoxRMS;
    private RadioButton radioButtonEditOnly;
    private CheckBox checkBoxClosed;
    private NumericUpDown numericUpDownFraction;
    private Label label3;
    private Label labelStepThreshold;
    private Label labelSlopeThreshold;
    private Label labelSpanThreshold;
    private Label labelRaising;
    private Label labelFalling;
    private GroupBox groupBoxEdge;
    private DataGridView dataGridViewInspection;
    private Label label4;
    private NumericUpDown numericUpDownDensity;
    private NumericUpDown numericUpDownThickness;
    private Label label5;
    private Label labelNominalWidthTitle;
    private TrackBar trackBarNominalWidth;
    private CheckBox checkBoxShowProfiles;
    private CheckBox checkBoxShowCrosses;
    private CheckBox checkBoxFit;
    private CheckBox checkBoxShowHandles;
    private Button button1;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItem fitToolStripMenuItem;
    private DataGridViewTextBoxColumn Type;
    private DataGridViewTextBoxColumn Deviation;
    private DataGridViewTextBoxColumn Intr;
    private DataGridViewTextBoxColumn Protr;
    private DataGridViewTextBoxColumn MaxIntrusion;
    private DataGridViewTextBoxColumn MaxProtrusion;
    private Label labelBreadth;
    private Label labelMaxDeviation;
    private Label labelNominalWidth;
    private Label labelLength;
    private Label labelIntrusions;
    private Label labelProtrusions;
    private Label labelMissing;
    private NumericUpDown numericUpDownLength;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ToolTip TrainTip;

    /// <summary>
    /// InitializeComponent must run first, because the following lines use imagePanel and the file
    /// dialogs it creates.
    /// </summary>
    public Form1() {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      Dialog = new AdvancedSettings();
      Dialog.parentPanel = imagePanel;
      // Axis wraps the snake held inside Gauge through a pointer rather than owning one, so edits
      // through Axis (insert, drag, anomalies length) change the same snake the gauge inspects,
      // draws and saves.
      unsafe {
        Axis = new Snake((miriRex.Snake*)Gauge.This);
      }
      // The sample images and the saved snake are in the program's folder, two levels up from its output folder.
      openFileDialog1.InitialDirectory = openFileDialog2.InitialDirectory = saveFileDialog1.InitialDirectory = System.IO.Path.GetFullPath(@"..\..\Images");
    }

    /// <summary>
    /// WinForms needs a single-threaded apartment for its common dialogs, such as the file dialogs
    /// used here.
    /// </summary>
    [STAThread]
    static void Main() {
      Application.Run(new Form1());
    }

    /// <summary>
    /// Setting SelectedIndex raises fileList_SelectedIndexChanged, which reads that file. With no
    /// previous selection N is -1, so index 0 is chosen; otherwise the entry after the previous
    /// selection is chosen.
    /// </summary>
    private void addImages_Click(object sender, System.EventArgs e) {
      if (openFileDialog2.ShowDialog() == DialogResult.OK) {
        int N = fileList.SelectedIndex;
        fileList.Items.AddRange(openFileDialog2.FileNames);
        fileList.SelectedIndex = N + 1;
      }
    }

    private void guessSize_CheckedChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    private void charWidth_TextChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    private void charHeight_TextChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    private void repairBroken_CheckedChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    private void maxTouching_TextChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    private void keepRatio_CheckedChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    private void help_Click(object sender, System.EventArgs e) {
      HelpText dlg = new HelpText();
      dlg.ShowDialog();
    }

    /// <summary>
    /// The list box is anchored to the right edge, so its X marks where the image area must end
    /// after a resize.
    /// </summary>
    private void Form1_SizeChanged(object sender, System.EventArgs e) {
      image.Width = fileList.Location.X;
    }

    private void minimumScore_ValueChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    private void useSafeScore_CheckedChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    private void discardBadScores_CheckedChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    private void dotFraction_ValueChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    private void variableWidth_CheckedChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    private void Angle_ValueChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    private void mirror_CheckedChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    private void masking_ValueChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    private void splitRows_ValueChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    private void numericUpDownInking_ValueChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    /// <summary>
    /// CheckedChanged fires on both the button being unchecked and the one being checked, so each
    /// mode handler acts only for the checked one and Process runs once per switch.
    /// </summary>
    private void radioButtonEditOnly_CheckedChanged(object sender, System.EventArgs e) {
      if (radioButtonEditOnly.Checked) {
        Module1.ProcessingMode = ProcessingModes.EditOnly;
        groupBoxEdge.Visible = false;
        dataGridViewInspection.Visible = false;
        numericUpDownLength.Visible = false;
        labelLength.Visible = false;
        labelProtrusions.Visible = false;
        labelIntrusions.Visible = false;
        labelMissing.Visible = false;
        trackBarMaxDeviation.Visible = false;
        labelMaxDeviation.Visible = false;
        labelMaxDeviationTitle.Visible = false;
        checkBoxRMS.Visible = false;
        trackBarNominalWidth.Visible = false;
        labelNominalWidth.Visible = false;
        labelNominalWidthTitle.Visible = false;
        checkBoxFit.Visible = false;
        Process();
      }
    }

    /// <summary>
    /// Assess mode shows only the edge statistics group; the assessment figures come from
    /// Axis.Assess in Process.
    /// </summary>
    private void radioButtonAssess_CheckedChanged(object sender, System.EventArgs e) {
      if (radioButtonAssess.Checked) {
        Module1.ProcessingMode = ProcessingModes.AssessEdge;
        groupBoxEdge.Visible = true;
        dataGridViewInspection.Visible = false;
        numericUpDownLength.Visible = false;
        labelLength.Visible = false;        
        labelProtrusions.Visible = false;
        labelIntrusions.Visible = false;
        labelMissing.Visible = false;
        trackBarMaxDeviation.Visible = false;
        labelMaxDeviation.Visible = false;
        labelMaxDeviationTitle.Visible = false;
        checkBoxRMS.Visible = false;
        trackBarNominalWidth.Visible = false;
        labelNominalWidth.Visible = false;
        labelNominalWidthTitle.Visible = false;
        checkBoxFit.Visible = false;
        Process();
      }
    }

    /// <summary>
    /// Edge inspection shows the deviation controls, the anomaly length, the defect labels and the
    /// Fit box, but not the nominal width.
    /// </summary>
    private void radioButtonEdge_CheckedChanged(object sender, System.EventArgs e) {
      if (radioButtonEdge.Checked) {
        Module1.ProcessingMode = ProcessingModes.InspectEdge;
        groupBoxEdge.Visible = false;
        dataGridViewInspection.Visible = true;
        numericUpDownLength.Visible = true;
        labelLength.Visible = true;
        labelProtrusions.Visible = true;
        labelIntrusions.Visible = true;
        labelMissing.Visible = true;
        trackBarMaxDeviation.Visible = true;
        labelMaxDeviation.Visible = true;
        labelMaxDeviationTitle.Visible = true;
        checkBoxRMS.Visible = true;
        trackBarNominalWidth.Visible = false;
        labelNominalWidth.Visible = false;
        labelNominalWidthTitle.Visible = false;
        checkBoxFit.Visible = true;
        Process();
      }
    }

    /// <summary>
    /// Ribbon inspection shows the nominal width only when Fit is unchecked;
    /// checkBoxFit_CheckedChanged keeps to the same rule.
    /// </summary>
    private void radioButtonRibbon_CheckedChanged(object sender, System.EventArgs e) {
      if (radioButtonRibbon.Checked) {
        Module1.ProcessingMode = ProcessingModes.InspectRibbon;
        groupBoxEdge.Visible = false;
        dataGridViewInspection.Visible = true;
        numericUpDownLength.Visible = false;
        labelLength.Visible = false;
        labelProtrusions.Visible = false;
        labelIntrusions.Visible = false;
        labelMissing.Visible = false;
        trackBarMaxDeviation.Visible = true;
        labelMaxDeviation.Visible = true;
        labelMaxDeviationTitle.Visible = true;
        checkBoxRMS.Visible = true;
        trackBarNominalWidth.Visible = !checkBoxFit.Checked;
        labelNominalWidth.Visible = !checkBoxFit.Checked;
        labelNominalWidthTitle.Visible = !checkBoxFit.Checked;
        checkBoxFit.Visible = true;
        Process();
      }
    }

    private void numericUpDownFraction_ValueChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    /// <summary>
    /// The label is updated even while Locked so it always matches the track bar.
    /// </summary>
    private void trackBarMaxDeviation_Scroll(object sender, System.EventArgs e) {
      labelMaxDeviation.Text = trackBarMaxDeviation.Value.ToString();
      if (!Locked) Process();
    }

    private void checkBoxRMS_CheckedChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    private void edgeSettingsToolStripMenuItem_Click(object sender, System.EventArgs e) {
      Dialog.Show(this);
    }

    /// <summary>
    /// Redraws the overlays without processing again; the checkbox handlers below do the same,
    /// since showing profiles or crosses changes only the drawing.
    /// </summary>
    private void Form1_Enter(object sender, System.EventArgs e) {
      Update(true);
      imagePanel.Refresh();
    }

    private void checkBoxShowProfiles_CheckedChanged(object sender, System.EventArgs e) {
      Update(true);
      imagePanel.Refresh();
    }

    private void checkBoxShowCrosses_CheckedChanged(object sender, System.EventArgs e) {
      Update(true);
      imagePanel.Refresh();
    }

    /// <summary>
    /// Fit changes the inspection itself, so unlike the display-only boxes this handler processes
    /// again. It also ignores Locked.
    /// </summary>
    private void checkBoxFit_CheckedChanged(object sender, System.EventArgs e) {
      trackBarNominalWidth.Visible = radioButtonRibbon.Checked & !checkBoxFit.Checked;
      labelNominalWidth.Visible = radioButtonRibbon.Checked & !checkBoxFit.Checked;
      labelNominalWidthTitle.Visible = radioButtonRibbon.Checked & !checkBoxFit.Checked;
      Process();
      imagePanel.Refresh();      
    }

    private void checkBoxShowHandles_CheckedChanged(object sender, System.EventArgs e) {
      imagePanel.Refresh();      
    }

    
    /// <summary>
    /// The try/finally makes base.Dispose run even if disposing the components throws.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing) {
      try {
        if (disposing)
          this.DisposeComponents();
      }
      finally {
        base.Dispose(disposing);
      }
    }

    /// <summary>
    /// Set only for the span of LoadSnake, so that setting each control there does not make its
    /// handler process a half-loaded state.
    /// </summary>
    private static bool Locked = false;

    /// <summary>
    /// Display scale: 1 draws one screen pixel per image pixel, 0.5 halves each side. Only Rezoom
    /// changes it.
    /// </summary>
    private double Zoom = 1d;

    private void label1_Click(object sender, System.EventArgs e) {
    }

    private void labelBreadth_Click(object sender, System.EventArgs e) {
    }

    /// <summary>
    /// Ignores Locked on purpose: LoadSnake sets this value after unlocking so that its handler
    /// processes once.
    /// </summary>
    private void numericUpDownLength_ValueChanged(object sender, EventArgs e) {
      Process();
    }

    /// <summary>
    /// The gauge, its snake part (the axis the mouse edits) and the image it inspects.
    /// </summary>
    private SnakeGauge Gauge = new SnakeGauge();
    private Snake Axis;
    private miriRexNET.Image Src;

    /// <summary>
    /// The image at the zoom with the overlays, drawn by Update and painted by imagePanel_Paint.
    /// </summary>
    private Bitmap Display;

    /// <summary>
    /// Sets the gauge from the controls, runs the inspection of the current mode and shows its figures,
    /// then redraws.
    /// </summary>
    private void Process() {
      // The dialog's settings are applied before the form's own controls are copied in.
      Dialog.Apply(Gauge);
      Gauge.Breadth = trackBarBreadth.Value;
      Gauge.Density = (int)numericUpDownDensity.Value;
      Gauge.Thickness = (int)numericUpDownThickness.Value;
      Gauge.NominalWidth = trackBarNominalWidth.Value;
      Gauge.MaxDeviation = trackBarMaxDeviation.Value;
      Gauge.RMS = checkBoxRMS.Checked;
      // The anomalies length is set on the axis, not on the gauge.
      Axis.AnomaliesLength = (int)numericUpDownLength.Value;
      // With no image or in Edit Only mode no measurement runs, and the labels and table keep
      // their last values; the drawing is still refreshed below.
      if (Src != null && Module1.ProcessingMode != ProcessingModes.EditOnly) {
        // Assess mode also goes through InspectEdge, but with fitting forced off; only Inspect
        // Edge honours the Fit box here.
        if (Module1.ProcessingMode == ProcessingModes.InspectRibbon)
          Gauge.InspectRibbon(Src, checkBoxFit.Checked);
        else
          Gauge.InspectEdge(Src, checkBoxFit.Checked && Module1.ProcessingMode == ProcessingModes.InspectEdge);
        int Step, Slope, Span, Raising, Falling;
        // The fraction is a percentage, 95 by default; the five thresholds and counts come back
        // through out parameters.
        Axis.Assess((double)numericUpDownFraction.Value, out Step, out Slope, out Span, out Raising, out Falling);
        labelStepThreshold.Text = "Step Threshold: " + Step;
        labelSlopeThreshold.Text = "Slope Threshold: " + Slope;
        labelSpanThreshold.Text = "Span Threshold: " + Span;
        labelRaising.Text = "Raising: " + Raising;
        labelFalling.Text = "Falling: " + Falling;
        double Intrusions = Gauge.Intrusions(BlobSelection.All), Protrusions = Gauge.Protrusions(BlobSelection.All);
        // Profiles with neither a raising nor a falling edge count as missing; for example 40
        // profiles with 22 raising and 15 falling give 3 missing.
        int Missing = Gauge.NumProfiles(BlobSelection.All) - Raising - Falling;
        labelIntrusions.Text = Intrusions == 0 ? "No intrusion" : string.Format("Intrusions {0:F1}%", Intrusions);
        labelProtrusions.Text = Protrusions == 0 ? "No protrusion" : string.Format("Protrusions {0:F1}%", Protrusions);
        labelMissing.Text = Missing == 0 ? "No missing" : "Missing " + Missing;
        dataGridViewInspection.Rows.Clear();
        // The loop runs one step past the last section: for 3 sections i takes 0, 1 and 2 for the
        // sections, and 3 makes the "All" row.
        for (int i = 0; i <= Gauge.NumSections; i++) {
          BlobSelection Section = i < Gauge.NumSections ? (BlobSelection)i : BlobSelection.All;
          // Circular sections show as "Arc", spline sections as "Spline", and every other type as
          // "Segment".
          string Kind = Section == BlobSelection.All ? "All" : Gauge.Type(i) == SectionType.Circular ? "Arc" : Gauge.Type(i) == SectionType.Spline ? "Spline" : "Segment";
          dataGridViewInspection.Rows.Add(Kind,
            Gauge.Deviation(Section).ToString("F2"), Gauge.Intrusions(Section).ToString("F1"), Gauge.Protrusions(Section).ToString("F1"),
            Gauge.MaxIntrusion(Section).ToString("F2"), Gauge.MaxProtrusion(Section).ToString("F2"));
        }
      }
      // Invalidate only queues a paint; the new Display is copied to the screen in
      // imagePanel_Paint.
      Update(true);
      imagePanel.Invalidate();
    }

    /// <summary>
    /// Draws the image at the zoom into Display and, with Overlays, the gauge over it: its axis, ribbon
    /// and handles, then the edges found by the current mode (anomalies dotted) and the fitted sections.
    /// </summary>
    private void Update(bool Overlays) {
      // Nothing is drawn until an image with pixels is loaded; after the form closes, Src is null
      // and this also returns.
      if (Src == null || Src.Width == 0) return;
      // Sizes round up so no image pixel is cut off: a 641-pixel width at zoom 1/2 gives
      // ceil(320.5) = 321.
      int Width = (int)Math.Ceiling(Src.Width * Zoom), Height = (int)Math.Ceiling(Src.Height * Zoom);
      // The bitmap is reallocated only when the zoomed size changes, and the old one is disposed
      // first. The panel takes the bitmap's size so the enclosing image panel scrolls over it.
      if (Display == null || Display.Width != Width || Display.Height != Height) {
        if (Display != null) Display.Dispose();
        Display = new Bitmap(Width, Height);
        imagePanel.Size = Display.Size;
      }
      using (Graphics G = Graphics.FromImage(Display)) {
        // All Graph drawing below goes to G between UseGraphics and ReleaseGraphics, with the same
        // zoom the mouse handlers set before hit testing.
        Graph.UseGraphics(G);
        Graph.Zoom = Zoom;
        Src.Draw(false);
        if (Overlays) {
          // Green is used for the gauge (axis, ribbon, handles), yellow lines and red dots for the
          // edges found, and cyan for the fitted sections.
          Graph.LineColor = PredefinedColors.Green;
          Gauge.Draw(true, checkBoxShowHandles.Checked, false);
          Graph.LineColor = PredefinedColors.Yellow;
          Graph.DotColor = PredefinedColors.Red;
          if (Module1.ProcessingMode == ProcessingModes.InspectRibbon)
            Gauge.DrawRibbon(checkBoxShowProfiles.Checked, checkBoxShowCrosses.Checked);
          else if (Module1.ProcessingMode != ProcessingModes.EditOnly)
            Gauge.DrawEdge(checkBoxShowProfiles.Checked, checkBoxShowCrosses.Checked);
          Graph.LineColor = PredefinedColors.Cyan;
          if (Module1.ProcessingMode == ProcessingModes.InspectEdge && checkBoxFit.Checked)
            Gauge.DrawFit();
        }
        Graph.ReleaseGraphics(G);
      }
    }

    /// <summary>
    /// A change in the Edge Settings dialog sets ForceProcess and repaints, so the processing is done here.
    /// </summary>
    private void imagePanel_Paint(object sender, PaintEventArgs e) {
      if (Module1.ForceProcess) {
        // The flag is cleared before processing because Process invalidates the panel, which
        // paints again; otherwise each paint would process once more.
        Module1.ForceProcess = false;
        Process();
      }
      if (Display != null) e.Graphics.DrawImage(Display, 0, 0);
    }

    /// <summary>
    /// The left button takes a vertex to drag, or adds one (into the axis where it is hit); the right
    /// button opens the vertex menu, with the types that the vertex may take.
    /// </summary>
    private void imagePanel_MouseDown(object sender, MouseEventArgs e) {
      if (Src == null) return;
      // The zoom is set before the hit test so that mouse coordinates map to the image the same
      // way the drawing did.
      Graph.Zoom = Zoom;
      DraggingHandles Hit = Axis.HitHandle(e.X, e.Y);
      // Only a right click on a handle opens the menu. Each Retype call made with true only sets
      // whether its item is enabled; the menu handlers call Retype with false.
      if (e.Button == MouseButtons.Right) {
        if (Hit != DraggingHandles.NoHandle) {
          makeCornerToolStripMenuItem.Enabled = Gauge.Retype(SectionType.HCorner, true);
          makeArcToolStripMenuItem.Enabled = Gauge.Retype(SectionType.Circular, true);
          makeSplineToolStripMenuItem.Enabled = Gauge.Retype(SectionType.Spline, true);
          contextMenuStrip1.Show(imagePanel, e.Location);
        }
      }
      else if (Hit == DraggingHandles.NoHandle) {
        // Any non-right click off a handle inserts a vertex there. A click on a handle does
        // nothing here; the drag is handled in imagePanel_MouseMove.
        Axis.Insert(e.X, e.Y);
        Process();
      }
    }

    private void imagePanel_MouseMove(object sender, MouseEventArgs e) {
      // Dragging happens only while the left button is held and the axis has a handle taken, and
      // every move processes again.
      if (e.Button == MouseButtons.Left && Axis.Handle != DraggingHandles.NoHandle) {
        Graph.Zoom = Zoom;
        Axis.Drag(e.X, e.Y);
        Process();
      }
    }

    private void fileList_SelectedIndexChanged(object sender, System.EventArgs e) {
      // One image object is made once and then reused, with every file read into it as gray.
      if (Src == null) Src = new miriRexNET.Image();
      Src.Read((string)fileList.SelectedItem, PixelTypes.Gray);
      Process();
    }

    private void trackBarBreadth_Scroll(object sender, System.EventArgs e) {
      labelBreadth.Text = trackBarBreadth.Value.ToString();
      if (!Locked) Process();
    }

    private void trackBarNominalWidth_Scroll(object sender, System.EventArgs e) {
      labelNominalWidth.Text = trackBarNominalWidth.Value.ToString();
      if (!Locked) Process();
    }

    private void numericUpDownDensity_ValueChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    private void numericUpDownThickness_ValueChanged(object sender, System.EventArgs e) {
      if (!Locked) Process();
    }

    /// <summary>
    /// While Locked the gauge already has its closed flag from the file, so only the checkbox is
    /// set.
    /// </summary>
    private void checkBoxClosed_CheckedChanged(object sender, System.EventArgs e) {
      if (!Locked) {
        Gauge.Close(checkBoxClosed.Checked);
        Process();
      }
    }

    private void deleteToolStripMenuItem_Click(object sender, System.EventArgs e) {
      Gauge.Delete();
      Process();
    }

    private void makeCornerToolStripMenuItem_Click(object sender, System.EventArgs e) {
      Gauge.Retype(SectionType.HCorner, false);
      Process();
    }

    private void makeArcToolStripMenuItem_Click(object sender, System.EventArgs e) {
      Gauge.Retype(SectionType.Circular, false);
      Process();
    }

    private void makeSmoothToolStripMenuItem_Click(object sender, System.EventArgs e) {
      Gauge.Retype(SectionType.Spline, false);
      Process();
    }

    private void saveSnakeFile_Click(object sender, System.EventArgs e) {
      if (saveFileDialog1.ShowDialog() == DialogResult.OK)
        Gauge.Write(saveFileDialog1.FileName);
    }

    private void loadSnakeFile_Click(object sender, System.EventArgs e) {
      if (openFileDialog1.ShowDialog() == DialogResult.OK)
        LoadSnake(openFileDialog1.FileName);
    }

    /// <summary>
    /// Reads a snake and sets the controls from it while Locked; the anomalies length comes last, as its
    /// handler processes.
    /// </summary>
    private void LoadSnake(string PathName) {
      // The trackbars accept 5 to 512 and 1 to 50, and the numeric boxes 1 to 64 for density and
      // thickness; a value read outside these ranges throws when it is assigned. The int casts
      // drop the fraction, so a breadth of 37.8 shows as 37.
      Gauge.Read(PathName);
      Locked = true;
      trackBarBreadth.Value = (int)Gauge.Breadth;
      labelBreadth.Text = trackBarBreadth.Value.ToString();
      numericUpDownDensity.Value = Gauge.Density;
      numericUpDownThickness.Value = Gauge.Thickness;
      trackBarNominalWidth.Value = (int)Gauge.NominalWidth;
      labelNominalWidth.Text = trackBarNominalWidth.Value.ToString();
      trackBarMaxDeviation.Value = (int)Gauge.MaxDeviation;
      labelMaxDeviation.Text = trackBarMaxDeviation.Value.ToString();
      checkBoxRMS.Checked = Gauge.RMS;
      checkBoxClosed.Checked = Gauge.Closed;
      Locked = false;
      // The anomalies length is set after Locked is cleared, and Process is then called once more
      // so the drawing follows the load even when this value is unchanged and its handler does not
      // fire.
      numericUpDownLength.Value = Axis.AnomaliesLength;
      Process();
    }

    /// <summary>
    /// Sets the scale and redraws at once; Refresh paints right away instead of queueing a paint.
    /// </summary>
    private void Rezoom(double Factor) {
      Zoom = Factor;
      Update(true);
      imagePanel.Refresh();
    }

    private void zoom_4_Click(object sender, System.EventArgs e) {
      Rezoom(4);
    }

    private void zoom_3_Click(object sender, System.EventArgs e) {
      Rezoom(3);
    }

    private void zoom_2_Click(object sender, System.EventArgs e) {
      Rezoom(2);
    }

    private void zoom1_Click(object sender, System.EventArgs e) {
      Rezoom(1);
    }

    private void zoom2_Click(object sender, System.EventArgs e) {
      Rezoom(1d / 2);
    }

    private void zoom3_Click(object sender, System.EventArgs e) {
      Rezoom(1d / 3);
    }

    private void zoom4_Click(object sender, System.EventArgs e) {
      Rezoom(1d / 4);
    }

    /// <summary>
    /// Takes the smaller of the two ratios so the whole image fits: a client area of 855x830 and an
    /// image of 1710x1245 give min(0.5, 0.667) = 0.5.
    /// </summary>
    private void fitToolStripMenuItem_Click(object sender, System.EventArgs e) {
      if (Src != null)
        Rezoom(Math.Min((double)image.ClientSize.Width / Src.Width, (double)image.ClientSize.Height / Src.Height));
    }

    /// <summary>
    /// Frees the gauge and the image; Update draws nothing once Src is null.
    /// </summary>
    private void Form1_Closing(object sender, CancelEventArgs e) {
      if (Src != null) Src.Dispose();
      Src = null;
      Gauge.Dispose();
    }
  }
}
