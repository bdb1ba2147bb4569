using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class BinarizeTests
{
	/// <summary>
	/// Reads a private field by name, so renaming a field in Form1 fails here at run time, not at
	/// compile time.
	/// </summary>
	static T Field<T>(object Form, string Name) => (T)typeof(Binarize.Form1).GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);

	[Fact]
	public void ChipsWindowIsBinarizedAtTheChosenThreshold()
	{
		using (var F = new Binarize.Form1())
		{
			var Files = Field<ListBox>(F, "filesListBox1");
			LineGaugingTests.Activate(F, LineGaugingTests.Elsewhere);                 // started away from its images: an empty list
			Assert.Empty(Files.Items);
			// The path is relative to the test binary's folder, three levels up from it.
			Files.Items.Add(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../Binarize/Images/Chips.bmp"));
			Files.SelectedIndex = 0;
			var Src = Field<miriRexNET.Image>(F, "Src");
			Assert.Equal(120, Src.Width);
			Assert.InRange(int.Parse(Field<Label>(F, "thresholdLabel").Text), 100, 170);       // Auto: between the board and the chips
			Field<RadioButton>(F, "meanRadioButton").Checked = true;
			double Sum = 0;
			for (int Y = 0; Y < Src.Height; Y++)
				for (int X = 0; X < Src.Width; X++) Sum += Src.PixelGray(X, Y);
			// The Mean choice sets the threshold to the rounded average gray of the whole image.
			int Threshold = (int)Math.Round(Sum / Src.Area), Above = 0;
			Assert.Equal(Threshold.ToString(), Field<Label>(F, "thresholdLabel").Text);
			Assert.Equal(Threshold, Field<TrackBar>(F, "thresholdTrackBar").Value);
			for (int Y = 0; Y < Src.Height; Y++)
				for (int X = 0; X < Src.Width; X++) Above += Src.PixelGray(X, Y) >= Threshold ? 1 : 0;
			Assert.Equal(Above, Field<miriRexNET.Region>(F, "Binarized").Area());
		}
	}
}
