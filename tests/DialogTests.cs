using System.Windows.Forms;
using miriRex3D;
using Xunit;

public class DialogTests
{
	[Fact]
	public void HelpTextShowsItsHelpResource()
	{
		using (var Help = new HelpText())
		{
			var Box = (RichTextBox)Help.Controls[0];
			Assert.Contains("Max Iterations", Box.Text);
		}
	}

	[Fact]
	public void AdvancedSettingsChoicesAreReadAfterShowDialog()
	{
		using (var Settings = new AdvancedSettings())
		{
			// The choices are set and the dialog closed while it shows, so ShowDialog returns
			// without a user.
			Settings.Shown += (s, e) => {
				Settings.checkBoxProgressive.Checked = true;
				Settings.numericUpDownMaxIterations.Value = 35;
				Settings.DialogResult = DialogResult.OK;
			};
			Assert.Equal(DialogResult.OK, Settings.ShowDialog());
			// The controls keep their values after closing, until the dialog is disposed.
			Assert.True(Settings.checkBoxProgressive.Checked);
			Assert.Equal(35, (int)Settings.numericUpDownMaxIterations.Value);
			Assert.False(Settings.checkBoxUseNormals.Checked);
		}
	}
}
