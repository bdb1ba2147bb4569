using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using miriRexNET;

namespace dortaTia
{
	public partial class Form1
	{
		/// <summary>
		/// The reader, shared with the AdvancedSettings dialog.
		/// </summary>
		internal static CharReader	Reader = new CharReader ();
		miriRexNET.Image	Image;
		miriRexNET.Image	Thumbnail = new miriRexNET.Image ();
		string	FontFile = "", FontPath = "";

		// A train box cell: the thumbnail of its character above the box; a font panel cell
		const int	CellWidth = 28, CellHeight = 64, FontCellWidth = 24, FontCellHeight = 36;

		/// <summary>
		/// The reader settings kept in the registry key, by their property names.
		/// </summary>
		static readonly string []	SettingNames = { "WhiteOnBlack", "GuessSize", "CharWidth", "CharHeight", "VariableWidth", "Quadrant",
			"RepairBroken", "LocalThreshold", "Dotted", "InkingCorrection", "MinAngle", "MaxAngle", "LayoutMode", "MinimumScore",
			"UseSafeScores", "DiscardBadScores", "InsertSpaces", "InsertNewlines", "GlobalFilter", "MaxTouching", "KeepRatio",
			"DotFraction", "GapFraction", "JitterX", "JitterY", "AlignChars", "Masking", "SplitRows" };

		internal static decimal Clamp (NumericUpDown Box, double Value)
		{
			return Math.Max (Box.Minimum, Math.Min (Box.Maximum, (decimal) Value));
		}

		/// <summary>
		/// Reads the current image with the settings of the controls, shows the decoded text and
		/// rebuilds the train boxes, one per segmented character. With no image loaded it returns.
		/// </summary>
		void Process ()
		{
			if (Image == null)
				return;
			Update (false);
			Reader.CharsRead (Image);
			decoded.Text = Reader.UnicodeString.Replace ("\n", "\r\n");

			// A guessed character size is shown as it was found.
			Locked = true;
			charWidth.Value		= Clamp (charWidth, Reader.CharWidth);
			charHeight.Value	= Clamp (charHeight, Reader.CharHeight);
			Locked = false;

			while (trainPanel.Controls.Count > 0)
				trainPanel.Controls [0].Dispose ();
			int	columns = Math.Max (1, trainPanel.Width / CellWidth);
			for (int i = 0 ; i < Reader.NumChars ; i ++)
			{
				TextBox	box = new TextBox ();
				box.MaxLength	= 1;
				box.TabIndex	= i;
				box.Bounds		= new System.Drawing.Rectangle ((i % columns) * CellWidth + 2, (i / columns) * CellHeight + CellHeight - 24, CellWidth - 4, 20);
				box.KeyDown		+= new KeyEventHandler (textBox_KeyDown);
				box.KeyUp		+= new KeyEventHandler (textBox_KeyUp);
				box.KeyPress	+= new KeyPressEventHandler (textBox_KeyPress);
				TrainTip.SetToolTip (box, string.Format ("Score {0:F0}%", Reader.CharScore (i)));
				trainPanel.Controls.Add (box);
			}
			imagePanel.Invalidate ();
			trainPanel.Invalidate ();
		}

		/// <summary>
		/// Input true puts the reader's settings into the controls (without processing), false
		/// the reverse. The angle control is in degrees, the reader's angles in the current unit.
		/// </summary>
		void Update (bool Input)
		{
			if (Input)
			{
				Locked = true;
				whiteOnBlack.Checked		= Reader.WhiteOnBlack;
				guessSize.Checked			= Reader.GuessSize;
				charWidth.Value				= Clamp (charWidth, Reader.CharWidth);
				charHeight.Value			= Clamp (charHeight, Reader.CharHeight);
				variableWidth.Checked		= Reader.VariableWidth;
				quadrant.Value				= Clamp (quadrant, Reader.Quadrant);
				repairBroken.Checked		= Reader.RepairBroken;
				localThreshold.Checked		= Reader.LocalThreshold;
				dotted.Value				= Clamp (dotted, Reader.Dotted);
				inkingCorrection.Value		= Clamp (inkingCorrection, Reader.InkingCorrection);
				angle.Value					= Clamp (angle, Reader.MaxAngle * Status.AngleUnit * Status.ToDegrees);
				noLayout.Checked			= Reader.LayoutMode == LayoutModes.NoLayout;
				rigidLayout.Checked			= Reader.LayoutMode == LayoutModes.RigidLayout;
				flexibleLayout.Checked		= Reader.LayoutMode == LayoutModes.FlexibleLayout;
				minimumScore.Value			= Clamp (minimumScore, Reader.MinimumScore);
				useSafeScores.Checked		= Reader.UseSafeScores;
				discardBadScores.Checked	= Reader.DiscardBadScores;
				spaces.Checked				= Reader.InsertSpaces;
				lines.Checked				= Reader.InsertNewlines;
				globalFilter.Text			= new string (Reader.GlobalFilter, 1);
				filter.Text					= Reader.UnicodeFilter;
				Locked = false;
			}
			else
			{
				Reader.WhiteOnBlack		= whiteOnBlack.Checked;
				Reader.GuessSize		= guessSize.Checked;
				Reader.CharWidth		= (int) charWidth.Value;
				Reader.CharHeight		= (int) charHeight.Value;
				Reader.VariableWidth	= variableWidth.Checked;
				Reader.Quadrant			= (int) quadrant.Value;
				Reader.RepairBroken		= repairBroken.Checked;
				Reader.LocalThreshold	= localThreshold.Checked;
				Reader.Dotted			= (int) dotted.Value;
				Reader.InkingCorrection	= (int) inkingCorrection.Value;
				Reader.MinAngle			= - (double) angle.Value * Status.FromDegrees / Status.AngleUnit;
				Reader.MaxAngle			= (double) angle.Value * Status.FromDegrees / Status.AngleUnit;
				Reader.LayoutMode		= rigidLayout.Checked ? LayoutModes.RigidLayout : flexibleLayout.Checked ? LayoutModes.FlexibleLayout : LayoutModes.NoLayout;
				Reader.MinimumScore		= (double) minimumScore.Value;
				Reader.UseSafeScores	= useSafeScores.Checked;
				Reader.DiscardBadScores	= discardBadScores.Checked;
				Reader.InsertSpaces		= spaces.Checked;
				Reader.InsertNewlines	= lines.Checked;
				Reader.GlobalFilter		= globalFilter.Text.Length > 0 ? globalFilter.Text [0] : '*';
				Reader.Filter (filter.Text);
			}
		}

		/// <summary>
		/// The settings, the font file and the font folder from the registry key; a value missing
		/// there keeps the reader's own.
		/// </summary>
		void LoadSettings ()
		{
			FontFile	= (string) Key.GetValue ("FontFile", "");
			FontPath	= (string) Key.GetValue ("FontPath", "");
			menuItemTryFonts.Enabled = FontPath.Length > 0;
			if (File.Exists (FontFile))
				Reader.Read (FontFile, false);
			TrainTip.SetToolTip (train, FontFile);
			foreach (string name in SettingNames)
			{
				object	value = Key.GetValue (name);
				System.Reflection.PropertyInfo	setting = typeof (CharReader).GetProperty (name);
				if (value != null)
					setting.SetValue (Reader, setting.PropertyType.IsEnum ? Enum.Parse (setting.PropertyType, (string) value)
						: Convert.ChangeType (value, setting.PropertyType, CultureInfo.InvariantCulture));
			}
			Reader.Filter ((string) Key.GetValue ("Filter", Reader.UnicodeFilter));
		}

		void SaveSettings ()
		{
			Key.SetValue ("FontFile", FontFile);
			Key.SetValue ("FontPath", FontPath);
			foreach (string name in SettingNames)
				Key.SetValue (name, Convert.ToString (typeof (CharReader).GetProperty (name).GetValue (Reader), CultureInfo.InvariantCulture));
			Key.SetValue ("Filter", Reader.UnicodeFilter);
		}

		/// <summary>
		/// Sizes the image panel to the zoomed image; Window fits the image in its frame.
		/// </summary>
		void Rezoom ()
		{
			if (Image == null || Image.Width == 0 || Image.Height == 0)
				return;
			if (window.Checked)
				Zoom = Math.Min ((image.Width - 4.0) / Image.Width, (image.Height - 4.0) / Image.Height);
			imagePanel.Size = new System.Drawing.Size ((int) (Image.Width * Zoom), (int) (Image.Height * Zoom));
			imagePanel.Invalidate ();
		}

		void ZoomTo (double Factor, MenuItem Item)
		{
			foreach (MenuItem item in menuItem1.MenuItems)
				item.Checked = item == Item;
			Zoom = Factor;
			Rezoom ();
		}

		void LoadFont (string File)
		{
			Reader.Read (File, false);
			FontFile = File;
			TrainTip.SetToolTip (train, FontFile);
			Update (true);
			fontPanel.Invalidate ();
			Process ();
		}

		private void imagePanel_Paint (object sender, PaintEventArgs e)
		{
			if (Image == null)
				return;
			Graph.UseGraphics (e.Graphics);
			Graph.Zoom = Zoom;
			Graph.Offset ();
			Image.Draw (false);
			Reader.Draw (true);
			Reader.DrawLayout (false);
			Graph.ReleaseGraphics (e.Graphics);
		}

		/// <summary>
		/// The train box of the character under the cursor takes the focus, ready for its code.
		/// </summary>
		private void imagePanel_MouseMove (object sender, MouseEventArgs e)
		{
			Graph.Zoom = Zoom;
			Graph.Offset ();
			if (Image == null || Reader.HitChar (e.X, e.Y) == DraggingHandles.NoHandle || Reader.CharIndex >= trainPanel.Controls.Count)
			{
				Cursor = Cursors.Default;
				return;
			}
			Cursor = Cursors.Hand;
			TextIndex = Reader.CharIndex;
			trainPanel.Controls [TextIndex].Focus ();
		}

		private void font_Paint (object sender, PaintEventArgs e)
		{
			Graph.UseGraphics (e.Graphics);
			Graph.Zoom = 1;
			Graph.Offset ();
			Reader.DrawFontChars (4, 4, FontCellWidth, FontCellHeight, 4, 4, true, true, false);
			Graph.ReleaseGraphics (e.Graphics);
		}

		private void font_MouseDown (object sender, MouseEventArgs e)
		{
			Graph.Zoom = 1;
			Graph.Offset ();
			if (Reader.HitFontChar (e.X, e.Y, 4, 4, FontCellWidth, FontCellHeight, 4, 4, true) == DraggingHandles.NoHandle)
				return;
			if (MessageBox.Show (string.Format ("Delete font character {0} ?", Reader.FontCharIndex + 1), "Confirm", MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;
			Reader.FontCharDelete (Reader.FontCharIndex);
			fontPanel.Invalidate ();
			Process ();
		}

		private void fileList_SelectedIndexChanged (object sender, EventArgs e)
		{
			if (fileList.SelectedItem == null)
				return;
			if (Image == null)
				Image = new miriRexNET.Image ();
			Image.Read ((string) fileList.SelectedItem, PixelTypes.Gray);
			Rezoom ();
			Process ();
		}

		private void addImages_Click (object sender, EventArgs e)
		{
			if (openFileDialogImages.InitialDirectory.Length == 0)
				openFileDialogImages.InitialDirectory = System.IO.Path.GetFullPath (System.IO.Path.Combine ("..", "..", "Images"));
			if (openFileDialogImages.ShowDialog () != DialogResult.OK)
				return;
			int	first = fileList.Items.Count;
			fileList.Items.AddRange (openFileDialogImages.FileNames);
			fileList.SelectedIndex = first;
		}

		/// <summary>
		/// Each train box gives the code of its character; an empty one leaves it out.
		/// </summary>
		private void trainFont_Click (object sender, EventArgs e)
		{
			if (Image == null)
				return;
			string	codes = "";
			foreach (Control box in trainPanel.Controls)
				codes += box.Text.Length > 0 ? box.Text.Substring (0, 1) : " ";
			Update (false);
			Reader.FontStringInsert (Image, codes, 0, -1);
			fontPanel.Invalidate ();
			Process ();
		}

		private void defineLayout_Click (object sender, EventArgs e)
		{
			if (Image == null)
				return;
			Reader.LayoutTrain ();
			if (noLayout.Checked)
				rigidLayout.Checked = true;
			else
				Process ();
		}

		// Clear Layout
		private void button1_Click (object sender, EventArgs e)
		{
			Reader.LayoutReset ();
			if (!noLayout.Checked)
				noLayout.Checked = true;
			else
				Process ();
		}

		private void saveFontFile_Click (object sender, EventArgs e)
		{
			if (saveFileDialogFont.ShowDialog () != DialogResult.OK)
				return;
			Update (false);
			Reader.Write (saveFileDialogFont.FileName, false, false);
			FontFile = saveFileDialogFont.FileName;
			TrainTip.SetToolTip (train, FontFile);
		}

		private void loadFontFile_Click (object sender, EventArgs e)
		{
			if (openFileDialogFonts.ShowDialog () == DialogResult.OK)
				LoadFont (openFileDialogFonts.FileName);
		}

		// Set Font Path
		private void menuItem4_Click (object sender, EventArgs e)
		{
			folderBrowserDialogFonts.SelectedPath = FontPath;
			if (folderBrowserDialogFonts.ShowDialog () != DialogResult.OK)
				return;
			FontPath = folderBrowserDialogFonts.SelectedPath;
			menuItemTryFonts.Enabled = true;
		}

		/// <summary>
		/// Try Fonts: reads the current image with each font of the font folder and keeps the one
		/// with the best average score.
		/// </summary>
		private void menuItem5_Click (object sender, EventArgs e)
		{
			if (Image == null)
				return;
			string	best = null;
			double	bestScore = -1;
			foreach (string file in Directory.Exists (FontPath) ? Directory.GetFiles (FontPath, "*.fnt") : new string [0])
			{
				Reader.Read (file, false);
				Reader.CharsRead (Image);
				if (Reader.AverageScore > bestScore)
				{
					bestScore	= Reader.AverageScore;
					best		= file;
				}
			}
			if (best == null)
			{
				MessageBox.Show ("No font file (*.fnt) in " + FontPath);
				return;
			}
			LoadFont (best);
			MessageBox.Show (string.Format ("Best font: {0} ({1:F0}%)", System.IO.Path.GetFileName (best), bestScore));
		}

		private void zoom1_Click (object sender, EventArgs e)
		{
			ZoomTo (1, zoom1);
		}

		private void zoom2_Click (object sender, EventArgs e)
		{
			ZoomTo (1 / 2.0, zoom2);
		}

		private void zoom3_Click (object sender, EventArgs e)
		{
			ZoomTo (1 / 3.0, zoom3);
		}

		private void zoom4_Click (object sender, EventArgs e)
		{
			ZoomTo (1 / 4.0, zoom4);
		}

		private void window_Click (object sender, EventArgs e)
		{
			ZoomTo (Zoom, window);
		}

		/// <summary>
		/// The arrow (a Wingdings right, up, left or down arrow) shows which way the text runs in
		/// the image.
		/// </summary>
		private void quadrant_ValueChanged (object sender, EventArgs e)
		{
			quadrantArrow.Text = new string ("\u00e8\u00e9\u00e7\u00ea" [(int) quadrant.Value], 1);
			if (!Locked)
				Process ();
		}

		/// <summary>
		/// Draws the thumbnail of each segmented character above its train box.
		/// </summary>
		private void trainPanel_Paint (object sender, PaintEventArgs e)
		{
			if (Image == null)
				return;
			int	columns = Math.Max (1, trainPanel.Width / CellWidth);
			Graph.UseGraphics (e.Graphics);
			for (int i = 0 ; i < Reader.NumChars ; i ++)
			{
				Reader.CharThumbnail (Image, i, Thumbnail, false);
				Graph.Zoom = Math.Min (2, Math.Min ((CellWidth - 4.0) / Thumbnail.Width, (CellHeight - 28.0) / Thumbnail.Height));
				Graph.Offset ((i % columns) * CellWidth + 2, (i / columns) * CellHeight + 2);
				Thumbnail.Draw (false);
			}
			Graph.Offset ();
			Graph.ReleaseGraphics (e.Graphics);
		}
	}
}
