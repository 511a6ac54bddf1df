/*
 * Each test opens a report with Ui.Open and calls the menu handlers directly. It then checks the
 * viewer's nPage or nZoom field by reflection, along with the Enabled state of the four paging
 * items.
 */
using System.IO;
using Xunit;

namespace ObveZo.Tests
{
	// Paging, zoom, refresh and export, through the menu handlers.
	public class ViewerTests
	{
		/// <summary>
		/// Comparing whole arrays in First, Previous, Next, Last order makes one failure show all
		/// four flags at once.
		/// </summary>
		private static void AssertPaging(ObveZo form, bool first, bool previous, bool next, bool last)
		{
			Assert.Equal(new[] {first, previous, next, last}, new[] {Ui.Enabled(form, "menuEditFirstPage"),
				Ui.Enabled(form, "menuEditPreviousPage"), Ui.Enabled(form, "menuEditNextPage"), Ui.Enabled(form, "menuEditLastPage")});
		}

		[Fact]
		public void PagingMovesTheViewerAndFollowsTheCurrentPage()
		{
			ObveZo form = Ui.Open("sample.mpd");
			Ui.Menu(form, "menuEditNextPage_Click");
			Assert.Equal(2, Ui.Page(form));
			// Page 2 of the three-page sample has pages on both sides, so every paging item is on.
			AssertPaging(form, true, true, true, true);
			Ui.Menu(form, "menuEditLastPage_Click");
			Assert.Equal(3, Ui.Page(form));
			AssertPaging(form, true, true, false, false);
			Ui.Menu(form, "menuEditPreviousPage_Click");
			Assert.Equal(2, Ui.Page(form));
			Ui.Menu(form, "menuEditFirstPage_Click");
			Assert.Equal(1, Ui.Page(form));
			AssertPaging(form, false, false, true, true);
			form.Dispose();
		}

		[Fact]
		public void OnePageReportDisablesAllPaging()
		{
			ObveZo form = Ui.Open("small.mpd");
			Ui.Menu(form, "menuEditNextPage_Click");
			Assert.Equal(1, Ui.Page(form));
			// small.mpd has one page, so Next stays on page 1 and there is nothing to page to.
			AssertPaging(form, false, false, false, false);
			form.Dispose();
		}

		[Fact]
		public void ZoomItemsSetTheViewerZoom()
		{
			ObveZo form = Ui.Open("small.mpd");
			object viewer = Ui.Get(form, "crystalViewer");
			Ui.Menu(form, "menuViewZoom200_Click");
			Assert.Equal(200, Ui.Get(viewer, "nZoom"));
			Ui.Menu(form, "menuViewZoomWholePage_Click");
			Assert.Equal(2, Ui.Get(viewer, "nZoom"));
			form.Dispose();
		}

		[Fact]
		public void RefreshKeepsThePage()
		{
			ObveZo form = Ui.Open("sample.mpd");
			Ui.Menu(form, "menuEditLastPage_Click");
			Ui.Menu(form, "menuViewRefresh_Click");
			Assert.Equal(3, Ui.Page(form));
			form.Dispose();
		}

		[Fact]
		public void ExportWritesTheReportRows()
		{
			ObveZo form = Ui.Open("sample.mpd");
			string file = Path.Combine(Path.GetTempPath(), "obvezo-export.csv");
			// Removing the file from an earlier run keeps a stale export from passing the test.
			File.Delete(file);
			Ui.Answer(() => Ui.Menu(form, "menuFileExport_Click"), Ui.Type(file, "Save"));
			string[] lines = File.ReadAllLines(file);
			// The count covers a header row plus the report rows; lines[2] is the second data row.
			Assert.Equal(46, lines.Length);
			Assert.Equal("TASK_ID,TASK_NAME,TASK_START_DATE,TASK_FINISH_DATE,TASK_PCT_COMP,RESOURCENAME", lines[0]);
			Assert.StartsWith("2,Label boxes,", lines[2]);
			// The resource names hold a comma, so that field is written in quotes.
			Assert.EndsWith(",25,\"Ann Lee, Bob Stone\"", lines[2]);
			form.Dispose();
		}
	}
}
