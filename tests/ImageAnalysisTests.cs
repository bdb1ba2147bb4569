using System;
using System.Reflection;
using System.Windows.Forms;
using miriRexNET;
using Xunit;

public class ImageAnalysisTests
{
	/// <summary>
	/// Reads a private field of the form by reflection.
	/// </summary>
	static object Member(object Form, string Name) => Form.GetType().GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);

	/// <summary>
	/// Calls the form's private mouse handler as a left click at (X, Y).
	/// </summary>
	static void Click(Form Form, int X, int Y) =>
		Form.GetType().GetMethod("srcPanel_MouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { Form, new MouseEventArgs(MouseButtons.Left, 1, X, Y, 0) });

	[Fact]
	public void ClickedSpotShowsItsFeaturesAndABackgroundClickClearsThem()
	{
		// A 5 x 4 spot at (10, 8) on a light background, its columns at gray levels 40, 45, 50, 55, 60
		string File = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");
		using (var I = new miriRexNET.Image())
		{
			I.Set(40, 30, PixelTypes.Gray, IntPtr.Zero, 0, 0);
			for (int Y = 0; Y < 30; Y++)
				for (int X = 0; X < 40; X++)
					I.PixelGray(X, Y, (byte)(X >= 10 && X < 15 && Y >= 8 && Y < 12 ? 40 + 5 * (X - 10) : 200));
			I.Write(File);
		}
		using (var F = new ImageAnalysis.Form1())
		{
			var Files = (ListBox)Member(F, "filesListBox1");
			LineGaugingTests.Activate(F, LineGaugingTests.Elsewhere);                 // started away from its images: an empty list
			Assert.Empty(Files.Items);
			Files.Items.Add(File);
			Files.SelectedIndex = 0;
			Assert.Equal("128", ((Label)Member(F, "thresholdLabel")).Text);
			Click(F, 12, 9);
			// Area 5 · 4 = 20, and mass 4 · (40 + 45 + 50 + 55 + 60) = 1000. The gray-weighted
			// pixel centers give (10.5 · 40 + … + 14.5 · 60) / 250 = 12.7.
			string[] Expected = { "Area: 20", "Center X: 12.5", "Center Y: 10.0", "Centroid X: 12.7", "Centroid Y: 10.0", "Mass: 1000", "Median Gray: 50", "Gray MAD: 5" };
			string[] Labels = { "areaLabel", "centerXLabel", "centerYLabel", "centroidXLabel", "centroidYLabel", "massLabel", "medianGrayLabel", "grayMADLabel" };
			for (int i = 0; i < Labels.Length; i++)
				Assert.Equal(Expected[i], ((Label)Member(F, Labels[i])).Text);
			// One column of four pixels holds 45.
			Assert.Equal(4, ((Histogram)Member(F, "histogram")).Bin(45));
			Click(F, 30, 25);
			Assert.Equal("Area: ", ((Label)Member(F, "areaLabel")).Text);
			Assert.Equal(-1, (int)Member(F, "blobIndex"));
		}
	}
}
