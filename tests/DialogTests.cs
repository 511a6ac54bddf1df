/*
 * Each test opens sample.mpd and runs a menu handler inside Ui.Answer, so typed steps fill in the
 * FormCrystalMultiUse dialog the handler opens. It then reads the viewer's page or zoom field by
 * reflection.
 */
using System.Windows.Forms;
using Xunit;

namespace ObveZo.Tests
{
	// Go To Page, Search and Zoom > Customize, through FormCrystalMultiUse.
	public class DialogTests
	{
		[Fact]
		public void GoToPageShowsThatPage()
		{
			ObveZo form = Ui.Open("sample.mpd");
			Ui.Answer(() => Ui.Menu(form, "menuEditGotoPage_Click"), Ui.Type("2"));
			Assert.Equal(2, Ui.Page(form));
			form.Dispose();
		}

		[Fact]
		public void GoToPageRefusesPagesOutsideTheReport()
		{
			ObveZo form = Ui.Open("sample.mpd");
			bool stillOpen = false;
			// 0 and 4 are each refused with a message box, which Answer closes and records; the
			// third step notes that the dialog is still open and cancels it.
			var messages = Ui.Answer(() => Ui.Menu(form, "menuEditGotoPage_Click"),
				Ui.Type("0"), Ui.Type("4"), f => { stillOpen = f is FormCrystalMultiUse; Ui.Cancel(f); });
			Assert.Equal(2, messages.Count);
			Assert.Contains("from 1 to 3", messages[1]);
			Assert.True(stillOpen);
			Assert.Equal(1, Ui.Page(form));
			form.Dispose();
		}

		[Fact]
		public void SearchMovesToThePageWithTheText()
		{
			ObveZo form = Ui.Open("sample.mpd");
			Ui.Answer(() => Ui.Menu(form, "menuEditSearchText_Click"), Ui.Type("collect NEW keys"), Ui.Cancel);
			Assert.Equal(2, Ui.Page(form));
			form.Dispose();
		}

		[Fact]
		public void ZoomCustomizeSetsTheZoom()
		{
			ObveZo form = Ui.Open("sample.mpd");
			Ui.Answer(() => Ui.Menu(form, "menuViewZoomCustomize_Click"), Ui.Type("150"));
			Assert.Equal(150, Ui.Get(Ui.Get(form, "crystalViewer"), "nZoom"));
			form.Dispose();
		}
	}
}
