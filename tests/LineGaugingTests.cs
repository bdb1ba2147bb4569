using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class LineGaugingTests
{
	static T Field<T>(object Form, string Name) => (T)Form.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

	// The program's output folder, where ../../Images is the program's sample folder
	static string ProgramFolder => System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "LineGauging", "bin", "Debug"));

	// The number of a label, after its colon
	static double Number(Label L) => double.Parse(L.Text.Split(':')[1].Trim().Split(' ', '°')[0]);

	// A program's first activation, started from Folder, with the message boxes it shows closed
	internal static void Activate(Form F, string Folder)
	{
		string Saved = Environment.CurrentDirectory;
		Environment.CurrentDirectory = Folder;
		try
		{
			using (var Closer = new Timer { Interval = 300 })
			{
				Closer.Tick += (s, e) => { foreach (Form O in new ArrayList(Application.OpenForms)) if (O != F) O.Close(); };
				Closer.Start();
				F.GetType().GetMethod("Form1_Activated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(F, new object[] { F, EventArgs.Empty });
			}
		}
		finally
		{
			Environment.CurrentDirectory = Saved;
		}
	}

	// A folder two levels under one that holds no Images folder
	internal static string Elsewhere => Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"), "bin", "Debug")).FullName;

	[Fact]
	public void FormGaugesTheChosenEdgeOfTheScaleAndSaysWhenThereIsNone()
	{
		try
		{
			using (var F = new LineGauging.Form1())
			{
				Activate(F, ProgramFolder);
				// marks 20 pixels (0.5 mm) apart, 5 pixels wide, the left edge of mark k at 30 + 20 k in the scale turned by 2°
				Assert.StartsWith(25.ToString("F2") + " µm", Field<Label>(F, "calibrationLabel").Text);
				Field<TrackBar>(F, "indexTrackBar").Value = 3;
				Field<RadioButton>(F, "edgesMode").Checked = true;
				Assert.InRange(Number(Field<Label>(F, "xLabel")), 25 * 90.68 - 8, 25 * 90.68 + 8);
				Assert.InRange(Number(Field<Label>(F, "yLabel")), 25 * 39 - 8, 25 * 39 + 8);
				Assert.InRange(Number(Field<Label>(F, "angleLabel")), 92 - 0.2, 92 + 0.2);
				Field<TrackBar>(F, "indexTrackBar").Value = 16;
				Field<RadioButton>(F, "darkToLight").Checked = true;
				Assert.Equal("Center X: no edge", Field<Label>(F, "xLabel").Text);
			}
		}
		finally
		{
			miriRexNET.Status.UnitAngle = miriRexNET.Status.ToRadians;
			miriRexNET.Geometry.SimpleCalibration();
		}
	}
}
