/*
 * Start(true) keeps the Open dialog timer running, so the first test sees that dialog appear over
 * the form before any report is loaded. The other tests check that Exit disposes the form and that
 * a missing local help page gives one message box holding 404.
 */
using System.Windows.Forms;
using Xunit;

namespace ObveZo.Tests
{
	// Start, Exit and the web panel.
	public class StartTests
	{
		[Fact]
		public void StartShowsTheFormWithLocalHelpThenTheOpenDialog()
		{
			bool openDialog = false;
			ObveZo form = null;
			var messages = Ui.Answer(delegate
			{
				form = Ui.Start(true);
				// Without this pump, the action would return and Answer would dispose its timer
				// before the Open dialog could appear.
				Ui.Wait(() => openDialog);
			}, f => { openDialog = Ui.Button(f, "Open") != null; Ui.Cancel(f); });

			Assert.Empty(messages);
			Assert.True(openDialog);
			Assert.True(form.Visible);
			foreach (string item in new[] {"menuFilePrint", "menuFileExport", "menuViewRefresh", "menuViewZoom",
				"menuEditFirstPage", "menuEditLastPage", "menuEditNextPage", "menuEditPreviousPage", "menuEditGotoPage", "menuEditSearchText"})
			{
				Assert.False(Ui.Enabled(form, item), item);
			}
			Control browser = (Control)Ui.Get(form, "axWebBrowserBelrovel");
			Assert.Contains("everything you need to know", Ui.Find<TextBox>(browser, t => true).Text);
			form.Dispose();
		}

		[Fact]
		public void ExitClosesTheForm()
		{
			ObveZo form = Ui.Start();
			Ui.Menu(form, "menuFileExit_Click");
			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void AFailingLocalHelpPageShowsItsStatusCode()
		{
			ObveZo form = Ui.Start();
			Ui.Set(form, "LOCAL_SPV_WEBPAGE", Ui.Folder + "help/missing.htm");
			var messages = Ui.Answer(form.Navigate);
			Assert.Equal(new[] {"404"}, messages);
			form.Dispose();
		}
	}
}
