using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ObveZo.Tests
{
	// About (Help > Everything hands the help file to a host program, the help viewer).
	public class HelpTests
	{
		[Fact]
		public void AboutShowsVersionAndFolderAndItsLinkNavigates()
		{
			ObveZo form = Ui.Start();
			Ui.Menu(form, "menuHelpAbout_Click");
			FormHelpAbout about = null;
			foreach (Form f in Application.OpenForms)
			{
				if (f is FormHelpAbout) about = (FormHelpAbout)f;
			}
			// Under the test runner, Mono's Application.ProductVersion is the caller's: here, ObveZo's.
			string version = ((AssemblyInformationalVersionAttribute)Attribute.GetCustomAttribute(typeof(ObveZo).Assembly,
				typeof(AssemblyInformationalVersionAttribute))).InformationalVersion;
			Assert.NotNull(Ui.Find<Label>(about, l => l.Text == "Version " + version));
			Assert.NotNull(Ui.Find<Label>(about, l => l.Text == "Installed in: " + Ui.Folder));

			int navigations = 0;
			((AxSHDocVw.AxWebBrowser)Ui.Get(form, "axWebBrowserBelrovel")).NavigateComplete2 += (o, e) => navigations++;
			Ui.Call(about, "linkLabelHome_LinkClicked", about, null);
			Assert.Equal(1, navigations);
			about.Dispose();
			form.Dispose();
		}
	}
}
