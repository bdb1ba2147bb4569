using System.Drawing;
using miriRexNET;
using Xunit;

public class ImageTests
{
	[Fact]
	public void NewImageIsVoid()
	{
		using (var I = new miriRexNET.Image())
			Assert.Equal(0, I.Width);
	}
}
