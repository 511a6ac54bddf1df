// Stand-in for the ActiveX web browser control (AxSHDocVw.AxWebBrowser), which Mono cannot host.
// It really loads what it is pointed at: a local path or file: URL is read, an http(s) URL is
// fetched with a short timeout, and the page's text is shown with its tags stripped. Success
// raises NavigateComplete2; failure raises NavigateError with the URL in URL form (file:///... for a
// local path), as a browser reports it, and a status code (the HTTP status, 404 for a missing
// file, -1 for a network failure).
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AxSHDocVw
{
	public class DWebBrowserEvents2_NavigateErrorEvent
	{
		public object uRL;
		public object statusCode;

		public DWebBrowserEvents2_NavigateErrorEvent(object uRL, object statusCode)
		{
			this.uRL = uRL;
			this.statusCode = statusCode;
		}
	}

	public class DWebBrowserEvents2_NavigateComplete2Event
	{
	}

	public delegate void DWebBrowserEvents2_NavigateErrorEventHandler(object sender, DWebBrowserEvents2_NavigateErrorEvent e);
	public delegate void DWebBrowserEvents2_NavigateComplete2EventHandler(object sender, DWebBrowserEvents2_NavigateComplete2Event e);

	public class AxWebBrowser : Control, ISupportInitialize
	{
		private const int TIMEOUT = 5000;
		private TextBox view = new TextBox();
		private AxHost.State ocxState;

		public event DWebBrowserEvents2_NavigateErrorEventHandler NavigateError;
		public event DWebBrowserEvents2_NavigateComplete2EventHandler NavigateComplete2;

		public AxWebBrowser()
		{
			view.Multiline = true;
			view.ReadOnly = true;
			view.BackColor = System.Drawing.SystemColors.Window;
			view.ScrollBars = ScrollBars.Vertical;
			view.Dock = DockStyle.Fill;
			Controls.Add(view);
		}

		public AxHost.State OcxState
		{
			get { return ocxState; }
			set { ocxState = value; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void Navigate(string URL, ref object flags, ref object targetFrameName, ref object postData, ref object headers)
		{
			string html;
			try
			{
				if (URL.StartsWith("http://") || URL.StartsWith("https://"))
				{
					HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL);
					request.Timeout = TIMEOUT;
					using (WebResponse response = request.GetResponse())
					using (StreamReader reader = new StreamReader(response.GetResponseStream()))
					{
						html = reader.ReadToEnd();
					}
				}
				else
				{
					html = File.ReadAllText(URL.StartsWith("file:") ? new Uri(URL).LocalPath : URL);
				}
			}
			catch (Exception e)
			{
				int status = -1;
				if (e is FileNotFoundException || e is DirectoryNotFoundException)
				{
					status = 404;
				}
				else if (e is WebException && ((WebException)e).Response is HttpWebResponse)
				{
					status = (int)((HttpWebResponse)((WebException)e).Response).StatusCode;
				}
				if (NavigateError != null)
				{
					NavigateError(this, new DWebBrowserEvents2_NavigateErrorEvent(new Uri(URL).AbsoluteUri, status));
				}
				return;
			}
			// White space folds as a browser folds it, block tags break lines, other tags go.
			string text = Regex.Replace(html, @"\s+", " ");
			text = Regex.Replace(text, @"<(script|style|title)\b.*?</\1>", "", RegexOptions.IgnoreCase);
			text = Regex.Replace(text, @"</?(p|h\d|li|br|div|tr|ul|ol)\b[^>]*>", "\r\n", RegexOptions.IgnoreCase);
			text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
			view.Text = Regex.Replace(text, @"( *\r\n *)+", "\r\n").Trim();
			if (NavigateComplete2 != null)
			{
				NavigateComplete2(this, new DWebBrowserEvents2_NavigateComplete2Event());
			}
		}
	}
}
