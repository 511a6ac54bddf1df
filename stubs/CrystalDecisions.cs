// Stand-in for the Crystal Reports engine and viewer (CrystalDecisions.*), which run on Windows
// alone: a plain report renderer with only the members ObveZo uses. ReportDocument reads Main.rpt
// (one field a line: NAME [width [heading]]) and lays the rows of its data source's first table
// out ROWS_PER_PAGE to a page; CrystalReportViewer draws, pages, zooms, searches, prints and
// exports that layout.
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Shared
{
	public enum PaperOrientation
	{
		DefaultPaperOrientation,
		Portrait,
		Landscape
	}

	public class ReportPageRequestContext
	{
	}
}

namespace CrystalDecisions.CrystalReports.Engine
{
	public class LoadSaveReportException : Exception
	{
		public LoadSaveReportException(string message, Exception inner) : base(message, inner)
		{
		}
	}

	public class PrintOptions
	{
		private PaperOrientation orientation = PaperOrientation.DefaultPaperOrientation;

		public PaperOrientation PaperOrientation
		{
			get { return orientation; }
			set { orientation = value; }
		}
	}

	public class FormatEngine
	{
		private ReportDocument report;

		internal FormatEngine(ReportDocument report)
		{
			this.report = report;
		}

		public int GetLastPageNumber(ReportPageRequestContext context)
		{
			return report.PageCount;
		}
	}

	public class ReportDocument
	{
		public const int ROWS_PER_PAGE = 20;

		internal string[] Fields = new string[0];
		internal string[] Headings = new string[0];
		internal int[] Widths = new int[0];
		private DataSet dataSource;
		private PrintOptions printOptions = new PrintOptions();
		private FormatEngine formatEngine;

		public ReportDocument()
		{
			formatEngine = new FormatEngine(this);
		}

		public PrintOptions PrintOptions { get { return printOptions; } }

		public FormatEngine FormatEngine { get { return formatEngine; } }

		public void Load(string path)
		{
			ArrayList fields = new ArrayList(), headings = new ArrayList(), widths = new ArrayList();
			try
			{
				foreach (string line in File.ReadAllLines(path))
				{
					string[] parts = line.Trim().Split(new char[] {' ', '\t'}, 3, StringSplitOptions.RemoveEmptyEntries);
					if (parts.Length == 0)
					{
						continue;
					}
					fields.Add(parts[0]);
					widths.Add(parts.Length > 1 ? Int32.Parse(parts[1]) : 100);
					headings.Add(parts.Length > 2 ? parts[2] : parts[0]);
				}
			}
			catch (Exception e)
			{
				throw new LoadSaveReportException("Load report failed: " + path, e);
			}
			if (fields.Count == 0)
			{
				throw new LoadSaveReportException("The report names no fields: " + path, null);
			}
			Fields = (string[])fields.ToArray(typeof(string));
			Headings = (string[])headings.ToArray(typeof(string));
			Widths = (int[])widths.ToArray(typeof(int));
		}

		public void SetDataSource(DataSet dataSet)
		{
			dataSource = dataSet;
		}

		internal DataRowCollection Rows
		{
			get { return dataSource == null || dataSource.Tables.Count == 0 ? new DataTable().Rows : dataSource.Tables[0].Rows; }
		}

		internal int PageCount
		{
			get { return Math.Max(1, (Rows.Count + ROWS_PER_PAGE - 1) / ROWS_PER_PAGE); }
		}

		// The rows of a page run from PageStart up to, not including, PageEnd.
		internal int PageStart(int page)
		{
			return (page - 1) * ROWS_PER_PAGE;
		}

		internal int PageEnd(int page)
		{
			return Math.Min(page * ROWS_PER_PAGE, Rows.Count);
		}

		// The text of one field of one row, as the report shows and exports it.
		internal string Cell(DataRow row, int field)
		{
			if (!row.Table.Columns.Contains(Fields[field]) || row[Fields[field]] == DBNull.Value)
			{
				return "";
			}
			object value = row[Fields[field]];
			return value is DateTime ? ((DateTime)value).ToString("g") : value.ToString();
		}
	}
}

namespace CrystalDecisions.Windows.Forms
{
	public class NavigateEventArgs : EventArgs
	{
		private int newPageNumber;

		public NavigateEventArgs(int newPageNumber)
		{
			this.newPageNumber = newPageNumber;
		}

		public int NewPageNumber { get { return newPageNumber; } }
	}

	public delegate void NavigateEventHandler(object source, NavigateEventArgs e);

	public class CrystalReportViewer : UserControl
	{
		private const int MARGIN = 50, LINE = 35;

		private Panel scroller = new Panel();
		private PictureBox page = new PictureBox();
		private ReportDocument report;
		private int nPage = 1;
		private int nZoom = 100;
		private int nPrintPage;

		public event NavigateEventHandler Navigate;

		public CrystalReportViewer()
		{
			scroller.Dock = DockStyle.Fill;
			scroller.AutoScroll = true;
			scroller.BackColor = SystemColors.AppWorkspace;
			scroller.Resize += new EventHandler(OnScrollerResize);
			page.BackColor = Color.White;
			page.Location = new Point(10, 10);
			page.Paint += new PaintEventHandler(OnPagePaint);
			scroller.Controls.Add(page);
			Controls.Add(scroller);
		}

		private int activeViewIndex;
		public int ActiveViewIndex { get { return activeViewIndex; } set { activeViewIndex = value; } }
		private bool showGroupTreeButton = true, showCloseButton = true, displayGroupTree = true;
		public bool ShowGroupTreeButton { get { return showGroupTreeButton; } set { showGroupTreeButton = value; } }
		public bool ShowCloseButton { get { return showCloseButton; } set { showCloseButton = value; } }
		public bool DisplayGroupTree { get { return displayGroupTree; } set { displayGroupTree = value; } }

		public object ReportSource
		{
			get { return report; }
			set
			{
				report = value as ReportDocument;
				nPage = 1;
				Relayout();
			}
		}

		public void ShowFirstPage() { ShowNthPage(1); }
		public void ShowLastPage() { ShowNthPage(report == null ? 1 : report.PageCount); }
		public void ShowNextPage() { ShowNthPage(nPage + 1); }
		public void ShowPreviousPage() { ShowNthPage(nPage - 1); }

		// Moves within the first and last page, and tells the Navigate handlers where it is.
		public void ShowNthPage(int pageNumber)
		{
			if (report == null)
			{
				return;
			}
			nPage = Math.Max(1, Math.Min(pageNumber, report.PageCount));
			page.Invalidate();
			if (Navigate != null)
			{
				Navigate(this, new NavigateEventArgs(nPage));
			}
		}

		// 1 fits the page's width, 2 the whole page; any other value is a percentage.
		public void Zoom(int zoomLevel)
		{
			nZoom = zoomLevel;
			Relayout();
		}

		// Shows the nearest page, from the current one on, that holds the text in any case.
		public bool SearchForText(string text)
		{
			if (report == null)
			{
				return false;
			}
			for (int p = nPage; p <= report.PageCount; p++)
			{
				for (int r = report.PageStart(p); r < report.PageEnd(p); r++)
				{
					for (int f = 0; f < report.Fields.Length; f++)
					{
						if (report.Cell(report.Rows[r], f).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
						{
							ShowNthPage(p);
							return true;
						}
					}
				}
			}
			return false;
		}

		public void RefreshReport()
		{
			if (report != null)
			{
				nPage = Math.Min(nPage, report.PageCount);
			}
			Relayout();
		}

		public void PrintReport()
		{
			if (report == null)
			{
				return;
			}
			PrintDocument document = new PrintDocument();
			document.DefaultPageSettings.Landscape = report.PrintOptions.PaperOrientation == PaperOrientation.Landscape;
			document.PrintPage += new PrintPageEventHandler(OnPrintPage);
			PrintDialog dialog = new PrintDialog();
			dialog.Document = document;
			try
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					nPrintPage = 1;
					document.Print();
				}
			}
			catch (InvalidPrinterException e)
			{
				MessageBox.Show(e.Message);
			}
		}

		// Writes the report's fields of every row as CSV to the file the user picks.
		public void ExportReport()
		{
			if (report == null)
			{
				return;
			}
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = "CSV files (*.csv)|*.csv";
			dialog.DefaultExt = "csv";
			if (dialog.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}
			using (StreamWriter writer = new StreamWriter(dialog.FileName, false, new UTF8Encoding(false)))
			{
				writer.WriteLine(CsvLine(report.Fields));
				foreach (DataRow row in report.Rows)
				{
					string[] cells = new string[report.Fields.Length];
					for (int f = 0; f < cells.Length; f++)
					{
						cells[f] = report.Cell(row, f);
					}
					writer.WriteLine(CsvLine(cells));
				}
			}
		}

		private static string CsvLine(string[] cells)
		{
			string[] quoted = new string[cells.Length];
			for (int i = 0; i < cells.Length; i++)
			{
				quoted[i] = cells[i].IndexOfAny(new char[] {',', '"', '\n', '\r'}) < 0 ? cells[i] : "\"" + cells[i].Replace("\"", "\"\"") + "\"";
			}
			return String.Join(",", quoted);
		}

		private Size PageSize
		{
			get
			{
				bool portrait = report != null && report.PrintOptions.PaperOrientation == PaperOrientation.Portrait;
				return portrait ? new Size(850, 1100) : new Size(1100, 850);
			}
		}

		private float PageScale
		{
			get
			{
				// The scroll bars' room is kept free, so that a fitted page needs none.
				Size area = scroller.Size - new Size(20 + SystemInformation.VerticalScrollBarWidth, 20 + SystemInformation.HorizontalScrollBarHeight);
				float width = (float)area.Width / PageSize.Width;
				if (nZoom == 1) return width;
				if (nZoom == 2) return Math.Min(width, (float)area.Height / PageSize.Height);
				return nZoom / 100f;
			}
		}

		private void Relayout()
		{
			page.Visible = report != null;
			float scale = Math.Max(PageScale, 0.01f);
			page.Size = new Size((int)(PageSize.Width * scale), (int)(PageSize.Height * scale));
			page.Invalidate();
		}

		private void OnScrollerResize(object sender, EventArgs e)
		{
			if (nZoom == 1 || nZoom == 2)
			{
				Relayout();
			}
		}

		private void OnPagePaint(object sender, PaintEventArgs e)
		{
			if (report != null)
			{
				e.Graphics.ScaleTransform((float)page.Width / PageSize.Width, (float)page.Height / PageSize.Height);
				DrawPage(e.Graphics, nPage);
			}
		}

		private void OnPrintPage(object sender, PrintPageEventArgs e)
		{
			Rectangle bounds = e.MarginBounds;
			float scale = Math.Min((float)bounds.Width / PageSize.Width, (float)bounds.Height / PageSize.Height);
			// The page is laid out in points (0.72 to 1/100 inch): Mono prints text in points
			// whatever the page unit. It also hands every page the same Graphics, transform included.
			e.Graphics.PageUnit = GraphicsUnit.Point;
			e.Graphics.ResetTransform();
			e.Graphics.TranslateTransform(bounds.Left * 0.72f, bounds.Top * 0.72f);
			e.Graphics.ScaleTransform(scale * 0.72f, scale * 0.72f);
			DrawPage(e.Graphics, nPrintPage);
			e.HasMorePages = ++nPrintPage <= report.PageCount;
		}

		// Draws one page in units of 1/100 inch: the heading line, the page's rows, the page number.
		private void DrawPage(Graphics g, int pageNumber)
		{
			using (Font font = new Font("Arial", 10), bold = new Font("Arial", 10, FontStyle.Bold))
			{
				int x = MARGIN;
				for (int f = 0; f < report.Fields.Length; x += report.Widths[f], f++)
				{
					g.DrawString(Fit(g, report.Headings[f], bold, report.Widths[f] - 5), bold, Brushes.Black, x, MARGIN);
				}
				g.DrawLine(Pens.Black, MARGIN, MARGIN + LINE - 10, x, MARGIN + LINE - 10);
				int y = MARGIN + LINE;
				for (int r = report.PageStart(pageNumber); r < report.PageEnd(pageNumber); r++, y += LINE)
				{
					x = MARGIN;
					for (int f = 0; f < report.Fields.Length; x += report.Widths[f], f++)
					{
						g.DrawString(Fit(g, report.Cell(report.Rows[r], f), font, report.Widths[f] - 5), font, Brushes.Black, x, y);
					}
				}
				g.DrawString("Page " + pageNumber + " of " + report.PageCount, font, Brushes.Black, MARGIN, PageSize.Height - MARGIN - LINE / 2);
			}
		}

		// Text cut to the column's width. (Mono's printing loses text drawn into a layout
		// rectangle, so the cells are cut here and drawn at a point.)
		private static string Fit(Graphics g, string text, Font font, float width)
		{
			if (g.MeasureString(text, font).Width <= width)
			{
				return text;
			}
			while (text.Length > 0 && g.MeasureString(text + "...", font).Width > width)
			{
				text = text.Substring(0, text.Length - 1);
			}
			return text + "...";
		}
	}
}
