using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.Shared;
using AxSHDocVw;

using System.Data.OleDb;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Text;

namespace ObveZo
{
	/// <summary>
	/// Summary description for ObveZo.
	/// </summary>
	public class ObveZo : System.Windows.Forms.Form
	{
		private const string APPLICATION_TEXT = "ObveZo";
		/// <summary>
		/// This name is appended to the application folder in the missing-component message.
		/// </summary>
		public const string REG_DLL = "SPVReg.dll"; 

		private System.Windows.Forms.Timer OFDlgTimer = new System.Windows.Forms.Timer();
		/// <summary>
		/// Holds the full executable path until SetPathStrings reduces it to the folder.
		/// </summary>
		private string APPLICATION_FOLDER = Application.ExecutablePath;
		private string LOCAL_SPV_WEBPAGE = "";
		private string HTTP_SPV_WEBPAGE = "";
		private string MAIN_DATASET_FILE = "";
		private string MAIN_RPT = "";
		private string HELP_FILE = "";

		private int OFD_TIMER_INTERVAL = 500; //1/2 second
 
		/// <summary>
		/// Zero until a report has been loaded.
		/// </summary>
		private int nReportPages = 0;

		public string APPLICATION_FOLDER_GET{
			get{return APPLICATION_FOLDER;}
		}

		public int REPORT_PAGES_GET{
			get{return nReportPages;}
		}

		////////////////////////////////////////////////////////////////////////

		private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalViewer;
		/// <summary>
		/// Replaced on each successful open and null until then.
		/// </summary>
		private CrystalDecisions.CrystalReports.Engine.ReportDocument reportDocumentMain;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuFileMain;
		private System.Windows.Forms.MenuItem menuFileOpen;
		private System.Windows.Forms.MenuItem menuFilePrint;
		private System.Windows.Forms.MenuItem menuFileExport;
		private System.Windows.Forms.MenuItem menuFileExit;

		private System.Windows.Forms.MenuItem menuEditFirstPage;
		private System.Windows.Forms.MenuItem menuEditLastPage;
		private System.Windows.Forms.MenuItem menuEditNextPage;
		private System.Windows.Forms.MenuItem menuEditPreviousPage;
		private System.Windows.Forms.MenuItem menuEditMain;
		private System.Windows.Forms.MenuItem menuEditGotoPage;
		private System.Windows.Forms.MenuItem menuEditSearchText;

		private System.Windows.Forms.MenuItem menuViewMain;
		private System.Windows.Forms.MenuItem menuViewRefresh;
		private System.Windows.Forms.MenuItem menuViewZoom;
		private System.Windows.Forms.MenuItem menuViewZoomPageWidth;
		private System.Windows.Forms.MenuItem menuViewZoomWholePage;
		private System.Windows.Forms.MenuItem menuViewZoom400;
		private System.Windows.Forms.MenuItem menuViewZoom300;
		private System.Windows.Forms.MenuItem menuViewZoom200;
		private System.Windows.Forms.MenuItem menuViewZoom150;
		private System.Windows.Forms.MenuItem menuViewZoom100;
		private System.Windows.Forms.MenuItem menuViewZoom75;
		private System.Windows.Forms.MenuItem menuViewZoom50;
		private System.Windows.Forms.MenuItem menuViewZoom25;
		private System.Windows.Forms.MenuItem menuViewZoomCustomize;

		private System.Windows.Forms.MenuItem menuHelpMain;
		private System.Windows.Forms.MenuItem menuHelpEverything;
		private System.Windows.Forms.MenuItem menuHelpAbout;

		private System.Windows.Forms.MenuItem menuSep1;
		private System.Windows.Forms.MenuItem menuSep2;
		private System.Windows.Forms.MenuItem menuSep3;
		private System.Windows.Forms.MenuItem menuSep4;

		private AxSHDocVw.AxWebBrowser axWebBrowserBelrovel;
		
		private System.Data.OleDb.OleDbDataAdapter AdapterMain;
		private System.Data.OleDb.OleDbConnection ConnMain;
		private System.Data.OleDb.OleDbCommand SelectCommandMain;
		private System.Data.OleDb.OleDbDataAdapter AdapterTaskQuery;
		private System.Data.OleDb.OleDbCommand SelectCommandTaskQuery;
		private System.Data.OleDb.OleDbDataAdapter AdapterResourceQuery;
		private System.Data.OleDb.OleDbCommand SelectCommandResourceQuery;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		////////////////////////////////////////////////////////////////////////
		public ObveZo()
		{
			InitializeComponent();
		}
		////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new ObveZo());
		}
		////////////////////////////////////////////////////////////////////////
		///
		/// Event processing
		///
		/// each event call an associated function
		///

		//Events added because for some reason when the call to the Open File Dialog
		//is called from either the Form1.Load method, and the WebBrowser is navigated
		//after its completion, the width of the left hand margin changes as a result
		//of the WebBrower displacing the CrystalReportViewer and the CrystalReportViewer
		//causing the report to be recalculated to fit the slightly larger area.  
		//Calling the Open File Dialog within a Timer Tick event, however, does not cause
		//this scenario.  The report displays correctly, and the browser navigates correctly,
		//regardless of which occured first.
		private void TimerEventProcessor(Object o, System.EventArgs e)
		{
			// Stop the timer before opening the dialog. The modal dialog keeps pumping messages,
			// and a running timer would fire Tick again and open another dialog every 500 ms.
			OFDlgTimer.Stop();
			ShowOpenFileDialog();
		}
		////////////////////////////////////////////////////////////////////////
		///
		/// General Exception Reporting
		///
		private void ShowException(string strMessage, Exception e)
		{
			ShowException(strMessage, e, false);
		}
		private void ShowException(string strMessage, Exception e, bool bCloseApp)
		{
			MessageBox.Show(strMessage);
			// Used when the application cannot work without the missing file.
			if (bCloseApp==true)
			{
				Close();
			}
		}
		////////////////////////////////////////////////////////////////////////
		///
		/// These methods were added so that the call to the Open File Dialog would happen
		/// after the form had been completely displayed
		///
		private void ObveZo_Load(object sender, System.EventArgs e)
		{
			// This must run first. The error message below, the start page URL and the report,
			// schema and help paths are all built from the folder it computes.
			SetPathStrings();
			
			//The call to the registration DLL is in a method here so that we can capture
			//any problems with that call separate from the rest of the form load

			try
			{
				CallRegisterDLL.fnSPVReg();
			}
			catch(DllNotFoundException e1)
			{
				ShowException("A required component is missing: " + APPLICATION_FOLDER+REG_DLL, e1, true);
				return;
			}

			//Firstly, these menus are disabled because there is no report to work with
			menuFilePrint.Enabled = false;
			// These items stay disabled until ShowCrystalViewer, because their handlers use
			// reportDocumentMain, which is null before the first successful open.
			menuFileExport.Enabled = false;
			menuViewRefresh.Enabled = false;

			menuEditFirstPage.Enabled = false;
			menuEditLastPage.Enabled = false;
			menuEditNextPage.Enabled = false;
			menuEditPreviousPage.Enabled = false;
			menuEditGotoPage.Enabled = false;
			menuEditSearchText.Enabled = false;

			menuViewRefresh.Enabled = false;
			menuViewZoom.Enabled = false;

			//These select commands need to be modified because the default Versions
			//Do not work correctly with the Right Outer Join
			ModifySelectCommands();
			

            crystalViewer.ShowGroupTreeButton = false;
            crystalViewer.ShowCloseButton = false;
			crystalViewer.DisplayGroupTree = false;
			//////////////////////////////////////////////////	
			axWebBrowserBelrovel.NavigateError +=new AxSHDocVw.DWebBrowserEvents2_NavigateErrorEventHandler(this.OnNavigateError);
			// Handlers are attached before the first Navigate, so a failure loading the web page
			// already falls back to local help.
			axWebBrowserBelrovel.NavigateComplete2 +=new AxSHDocVw.DWebBrowserEvents2_NavigateComplete2EventHandler(this.OnNavigateComplete);
			crystalViewer.Navigate +=new CrystalDecisions.Windows.Forms.NavigateEventHandler(OnCrystalNavigate);

			//Now, goto the default web page.
			Navigate(HTTP_SPV_WEBPAGE);

			//Set the open file dialog timer, and start it.
			OFDlgTimer.Tick += new EventHandler(this.TimerEventProcessor);
			// The 500 ms delay lets the form finish its first layout before the dialog appears, as
			// the comment above the Tick handler explains.
			OFDlgTimer.Interval = OFD_TIMER_INTERVAL;
			// Start the timer
			OFDlgTimer.Start();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ObveZo));
			this.crystalViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuFileMain = new System.Windows.Forms.MenuItem();
			this.menuFileOpen = new System.Windows.Forms.MenuItem();
			this.menuSep2 = new System.Windows.Forms.MenuItem();
			this.menuFilePrint = new System.Windows.Forms.MenuItem();
			this.menuFileExport = new System.Windows.Forms.MenuItem();
			this.menuSep3 = new System.Windows.Forms.MenuItem();
			this.menuFileExit = new System.Windows.Forms.MenuItem();
			this.menuEditMain = new System.Windows.Forms.MenuItem();
			this.menuEditNextPage = new System.Windows.Forms.MenuItem();
			this.menuEditPreviousPage = new System.Windows.Forms.MenuItem();
			this.menuEditFirstPage = new System.Windows.Forms.MenuItem();
			this.menuEditLastPage = new System.Windows.Forms.MenuItem();
			this.menuEditGotoPage = new System.Windows.Forms.MenuItem();
			this.menuSep4 = new System.Windows.Forms.MenuItem();
			this.menuEditSearchText = new System.Windows.Forms.MenuItem();
			this.menuViewMain = new System.Windows.Forms.MenuItem();
			this.menuViewRefresh = new System.Windows.Forms.MenuItem();
			this.menuViewZoom = new System.Windows.Forms.MenuItem();
			this.menuViewZoomPageWidth = new System.Windows.Forms.MenuItem();
			this.menuViewZoomWholePage = new System.Windows.Forms.MenuItem();
			this.menuViewZoom400 = new System.Windows.Forms.MenuItem();
			this.menuViewZoom300 = new System.Windows.Forms.MenuItem();
			this.menuViewZoom200 = new System.Windows.Forms.MenuItem();
			this.menuViewZoom150 = new System.Windows.Forms.MenuItem();
			this.menuViewZoom100 = new System.Windows.Forms.MenuItem();
			this.menuViewZoom75 = new System.Windows.Forms.MenuItem();
			this.menuViewZoom50 = new System.Windows.Forms.MenuItem();
			this.menuViewZoom25 = new System.Windows.Forms.MenuItem();
			this.menuViewZoomCustomize = new System.Windows.Forms.MenuItem();
			this.menuHelpMain = new System.Windows.Forms.MenuItem();
			this.menuHelpEverything = new System.Windows.Forms.MenuItem();
			this.menuSep1 = new System.Windows.Forms.MenuItem();
			this.menuHelpAbout = new System.Windows.Forms.MenuItem();
			this.axWebBrowserBelrovel = new AxSHDocVw.AxWebBrowser();
			this.AdapterMain = new System.Data.OleDb.OleDbDataAdapter();
			this.SelectCommandMain = new System.Data.OleDb.OleDbCommand();
			this.ConnMain = new System.Data.OleDb.OleDbConnection();
			this.AdapterTaskQuery = new System.Data.OleDb.OleDbDataAdapter();
			this.SelectCommandTaskQuery = new System.Data.OleDb.OleDbCommand();
			this.AdapterResourceQuery = new System.Data.OleDb.OleDbDataAdapter();
			this.SelectCommandResourceQuery = new System.Data.OleDb.OleDbCommand();
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowserBelrovel)).BeginInit();
			this.SuspendLayout();
			// 
			// crystalViewer
			// 
			this.crystalViewer.ActiveViewIndex = -1;
			this.crystalViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.crystalViewer.DockPadding.Right = 220;
			this.crystalViewer.Name = "crystalViewer";
			this.crystalViewer.ReportSource = null;
			this.crystalViewer.Size = new System.Drawing.Size(1160, 797);
			this.crystalViewer.TabIndex = 0;
			
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuFileMain,
																					  this.menuEditMain,
																					  this.menuViewMain,
																					  this.menuHelpMain});
			// 
			// menuFileMain
			// 
			this.menuFileMain.Index = 0;
			this.menuFileMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuFileOpen,
																						  this.menuSep2,
																						  this.menuFilePrint,
																						  this.menuFileExport,
																						  this.menuSep3,
																						  this.menuFileExit});
			this.menuFileMain.Text = "&File";
			// 
			// menuFileOpen
			// 
			this.menuFileOpen.DefaultItem = true;
			this.menuFileOpen.Index = 0;
			this.menuFileOpen.Text = "&Open...";
			this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
			// 
			// menuSep2
			// 
			this.menuSep2.Index = 1;
			this.menuSep2.Text = "-";
			// 
			// menuFilePrint
			// 
			this.menuFilePrint.Index = 2;
			this.menuFilePrint.Text = "&Print Report...";
			this.menuFilePrint.Click += new System.EventHandler(this.menuFilePrint_Click);
			// 
			// menuFileExport
			// 
			this.menuFileExport.Index = 3;
			this.menuFileExport.Text = "E&xport Report...";
			this.menuFileExport.Click += new System.EventHandler(this.menuFileExport_Click);
			// 
			// menuSep3
			// 
			this.menuSep3.Index = 4;
			this.menuSep3.Text = "-";
			// 
			// menuFileExit
			// 
			this.menuFileExit.Index = 5;
			this.menuFileExit.Text = "E&xit";
			this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
			// 
			// menuEditMain
			// 
			this.menuEditMain.Index = 1;
			this.menuEditMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuEditNextPage,
																						 this.menuEditPreviousPage,
																						 this.menuEditFirstPage,
																						 this.menuEditLastPage,
																						 this.menuEditGotoPage,
																						 this.menuSep4,
																						 this.menuEditSearchText});
			this.menuEditMain.Text = "&Edit";
			// 
			// menuEditNextPage
			// 
			this.menuEditNextPage.Index = 0;
			this.menuEditNextPage.Text = "Go To &Next Page";
			this.menuEditNextPage.Click += new System.EventHandler(this.menuEditNextPage_Click);
			// 
			// menuEditPreviousPage
			// 
			this.menuEditPreviousPage.Index = 1;
			this.menuEditPreviousPage.Text = "Go To &Previous Page";
			this.menuEditPreviousPage.Click += new System.EventHandler(this.menuEditPreviousPage_Click);
			// 
			// menuEditFirstPage
			// 
			this.menuEditFirstPage.Index = 2;
			this.menuEditFirstPage.Text = "Go To &First Page";
			this.menuEditFirstPage.Click += new System.EventHandler(this.menuEditFirstPage_Click);
			// 
			// menuEditLastPage
			// 
			this.menuEditLastPage.Index = 3;
			this.menuEditLastPage.Text = "Go To &Last Page";
			this.menuEditLastPage.Click += new System.EventHandler(this.menuEditLastPage_Click);
			// 
			// menuEditGotoPage
			// 
			this.menuEditGotoPage.Index = 4;
			this.menuEditGotoPage.Text = "&Go To Page...";
			this.menuEditGotoPage.Click += new System.EventHandler(this.menuEditGotoPage_Click);
			// 
			// menuSep4
			// 
			this.menuSep4.Index = 5;
			this.menuSep4.Text = "-";
			// 
			// menuEditSearchText
			// 
			this.menuEditSearchText.Index = 6;
			this.menuEditSearchText.Text = "&Search...";
			this.menuEditSearchText.Click += new System.EventHandler(this.menuEditSearchText_Click);
			// 
			// menuViewMain
			// 
			this.menuViewMain.Index = 2;
			this.menuViewMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuViewRefresh,
																						  this.menuViewZoom});
			this.menuViewMain.Text = "&View";
			// 
			// menuViewRefresh
			// 
			this.menuViewRefresh.Index = 0;
			this.menuViewRefresh.Text = "&Refresh";
			this.menuViewRefresh.Click += new System.EventHandler(this.menuViewRefresh_Click);
			// 
			// menuViewZoom
			// 
			this.menuViewZoom.Index = 1;
			this.menuViewZoom.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuViewZoomPageWidth,
																						 this.menuViewZoomWholePage,
																						 this.menuViewZoom400,
																						 this.menuViewZoom300,
																						 this.menuViewZoom200,
																						 this.menuViewZoom150,
																						 this.menuViewZoom100,
																						 this.menuViewZoom75,
																						 this.menuViewZoom50,
																						 this.menuViewZoom25,
																						 this.menuViewZoomCustomize});
			this.menuViewZoom.Text = "&Zoom";
			this.menuViewZoom.Click += new System.EventHandler(this.menuViewZoom_Click);
			// 
			// menuViewZoomPageWidth
			// 
			this.menuViewZoomPageWidth.Index = 0;
			this.menuViewZoomPageWidth.Text = "Page Width";
			this.menuViewZoomPageWidth.Click += new System.EventHandler(this.menuViewZoomPageWidth_Click);
			// 
			// menuViewZoomWholePage
			// 
			this.menuViewZoomWholePage.Index = 1;
			this.menuViewZoomWholePage.Text = "Whole Page";
			this.menuViewZoomWholePage.Click += new System.EventHandler(this.menuViewZoomWholePage_Click);
			// 
			// menuViewZoom400
			// 
			this.menuViewZoom400.Index = 2;
			this.menuViewZoom400.Text = "400%";
			this.menuViewZoom400.Click += new System.EventHandler(this.menuViewZoom400_Click);
			// 
			// menuViewZoom300
			// 
			this.menuViewZoom300.Index = 3;
			this.menuViewZoom300.Text = "300%";
			this.menuViewZoom300.Click += new System.EventHandler(this.menuViewZoom300_Click);
			// 
			// menuViewZoom200
			// 
			this.menuViewZoom200.Index = 4;
			this.menuViewZoom200.Text = "200%";
			this.menuViewZoom200.Click += new System.EventHandler(this.menuViewZoom200_Click);
			// 
			// menuViewZoom150
			// 
			this.menuViewZoom150.Index = 5;
			this.menuViewZoom150.Text = "150%";
			this.menuViewZoom150.Click += new System.EventHandler(this.menuViewZoom150_Click);
			// 
			// menuViewZoom100
			// 
			this.menuViewZoom100.Index = 6;
			this.menuViewZoom100.Text = "100%";
			this.menuViewZoom100.Click += new System.EventHandler(this.menuViewZoom100_Click);
			// 
			// menuViewZoom75
			// 
			this.menuViewZoom75.Index = 7;
			this.menuViewZoom75.Text = "75%";
			this.menuViewZoom75.Click += new System.EventHandler(this.menuViewZoom75_Click);
			// 
			// menuViewZoom50
			// 
			this.menuViewZoom50.Index = 8;
			this.menuViewZoom50.Text = "50%";
			this.menuViewZoom50.Click += new System.EventHandler(this.menuViewZoom50_Click);
			// 
			// menuViewZoom25
			// 
			this.menuViewZoom25.Index = 9;
			this.menuViewZoom25.Text = "25%";
			this.menuViewZoom25.Click += new System.EventHandler(this.menuViewZoom25_Click);
			// 
			// menuViewZoomCustomize
			// 
			this.menuViewZoomCustomize.Index = 10;
			this.menuViewZoomCustomize.Text = "Customize...";
			this.menuViewZoomCustomize.Click += new System.EventHandler(this.menuViewZoomCustomize_Click);
			// 
			// menuHelpMain
			// 
			this.menuHelpMain.Index = 3;
			this.menuHelpMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuHelpEverything,
																						 this.menuSep1,
																						 this.menuHelpAbout});
			this.menuHelpMain.Text = "&Help";
			// 
			// menuHelpEverything
			// 
			this.menuHelpEverything.Index = 0;
			this.menuHelpEverything.Text = "&Everything You Need To Know";
			this.menuHelpEverything.Click += new System.EventHandler(this.menuHelpEverything_Click);
			// 
			// menuSep1
			// 
			this.menuSep1.Index = 1;
			this.menuSep1.Text = "-";
			// 
			// menuHelpAbout
			// 
			this.menuHelpAbout.Index = 2;
			this.menuHelpAbout.Text = "&About ObveZo...";
			this.menuHelpAbout.Click += new System.EventHandler(this.menuHelpAbout_Click);
			// 
			// axWebBrowserBelrovel
			// 
			this.axWebBrowserBelrovel.Dock = System.Windows.Forms.DockStyle.Right;
			this.axWebBrowserBelrovel.Enabled = true;
			this.axWebBrowserBelrovel.Location = new System.Drawing.Point(944, 0);
			this.axWebBrowserBelrovel.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowserBelrovel.OcxState")));
			this.axWebBrowserBelrovel.Size = new System.Drawing.Size(216, 797);
			this.axWebBrowserBelrovel.TabIndex = 1;
			// 
			// AdapterMain
			// 
			this.AdapterMain.SelectCommand = this.SelectCommandMain;
			this.AdapterMain.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																								  new System.Data.Common.DataTableMapping("Table", "TaskQuery", new System.Data.Common.DataColumnMapping[] {
																																																																new System.Data.Common.DataColumnMapping("ResourceID", "ResourceID"),
																																																																new System.Data.Common.DataColumnMapping("ResourceName", "ResourceName"),
																																																																new System.Data.Common.DataColumnMapping("PID", "PID"),
																																																																new System.Data.Common.DataColumnMapping("Task_ID", "Task_ID"),
																																																																new System.Data.Common.DataColumnMapping("Task_Name", "Task_Name"),
																																																																new System.Data.Common.DataColumnMapping("Task_Start_Date", "Task_Start_Date"),
																																																																new System.Data.Common.DataColumnMapping("Task_Finish_Date", "Task_Finish_Date"),
																																																																new System.Data.Common.DataColumnMapping("Task_Pct_Comp", "Task_Pct_Comp"),
																																																																new System.Data.Common.DataColumnMapping("Task_Dur", "Task_Dur"),
																																																																new System.Data.Common.DataColumnMapping("Flag20", "Flag20"),
																																																																new System.Data.Common.DataColumnMapping("Task_RTF_Notes", "Task_RTF_Notes"),
																																																																new System.Data.Common.DataColumnMapping("Task_Act_Start", "Task_Act_Start"),
																																																																new System.Data.Common.DataColumnMapping("Task_Act_Finish", "Task_Act_Finish"),
																																																																new System.Data.Common.DataColumnMapping("Task_Priority", "Task_Priority"),
																																																																new System.Data.Common.DataColumnMapping("Task_Act_Dur", "Task_Act_Dur"),
																																																																new System.Data.Common.DataColumnMapping("Task_Rem_Dur", "Task_Rem_Dur"),
																																																																new System.Data.Common.DataColumnMapping("Proj_ID", "Proj_ID"),
																																																																new System.Data.Common.DataColumnMapping("Proj_Name", "Proj_Name"),
																																																																new System.Data.Common.DataColumnMapping("Task_Stop_Date", "Task_Stop_Date"),
																																																																new System.Data.Common.DataColumnMapping("Task_Resume_Date", "Task_Resume_Date"),
																																																																new System.Data.Common.DataColumnMapping("Task_Constraint_Type", "Task_Constraint_Type"),
																																																																new System.Data.Common.DataColumnMapping("Task_Leveling_Delay", "Task_Leveling_Delay"),
																																																																new System.Data.Common.DataColumnMapping("Task_Constraint_Date", "Task_Constraint_Date"),
																																																																new System.Data.Common.DataColumnMapping("Task_Pct_Work_Comp", "Task_Pct_Work_Comp"),
																																																																new System.Data.Common.DataColumnMapping("Task_Fixed_Cost_Accrual", "Task_Fixed_Cost_Accrual"),
																																																																new System.Data.Common.DataColumnMapping("Task_Work", "Task_Work"),
																																																																new System.Data.Common.DataColumnMapping("Task_Act_Work", "Task_Act_Work"),
																																																																new System.Data.Common.DataColumnMapping("Task_Rem_Work", "Task_Rem_Work"),
																																																																new System.Data.Common.DataColumnMapping("Task_Cost", "Task_Cost"),
																																																																new System.Data.Common.DataColumnMapping("Task_Fixed_Cost", "Task_Fixed_Cost"),
																																																																new System.Data.Common.DataColumnMapping("Task_Act_Cost", "Task_Act_Cost"),
																																																																new System.Data.Common.DataColumnMapping("Task_Dur_Fmt", "Task_Dur_Fmt"),
																																																																new System.Data.Common.DataColumnMapping("Task_UID", "Task_UID"),
																																																																new System.Data.Common.DataColumnMapping("Task_Outline_Level", "Task_Outline_Level"),
																																																																new System.Data.Common.DataColumnMapping("Task_Is_Summary", "Task_Is_Summary"),
																																																																new System.Data.Common.DataColumnMapping("Task_Outline_Num", "Task_Outline_Num")})});
			this.SelectCommandMain.CommandText = @"SELECT ResourceQuery.ResourceID, ResourceQuery.ResourceName, TaskQuery.Flag20, 
TaskQuery.PID, TaskQuery.Proj_ID, TaskQuery.Proj_Name, TaskQuery.Task_Act_Cost, 
TaskQuery.Task_Act_Dur, TaskQuery.Task_Act_Finish, TaskQuery.Task_Act_Start, 
TaskQuery.Task_Act_Work, TaskQuery.Task_Constraint_Date, TaskQuery.Task_Constraint_Type, 
TaskQuery.Task_Cost, TaskQuery.Task_Dur, TaskQuery.Task_Dur_Fmt, TaskQuery.Task_Finish_Date, 
TaskQuery.Task_Fixed_Cost, TaskQuery.Task_Fixed_Cost_Accrual, TaskQuery.Task_ID, 
TaskQuery.Task_Is_Summary, TaskQuery.Task_Leveling_Delay, TaskQuery.Task_Name, 
TaskQuery.Task_Outline_Level, TaskQuery.Task_Outline_Num, TaskQuery.Task_Pct_Comp, 
TaskQuery.Task_Pct_Work_Comp, TaskQuery.Task_Priority, TaskQuery.Task_Rem_Dur, 
TaskQuery.Task_Rem_Work, TaskQuery.Task_Resume_Date, TaskQuery.Task_RTF_Notes, 
TaskQuery.Task_Start_Date, TaskQuery.Task_Stop_Date, TaskQuery.Task_UID, 
TaskQuery.Task_Work FROM TaskQuery RIGHT OUTER JOIN ResourceQuery ON 
TaskQuery.Task_ID = ResourceQuery.TaskID WHERE (ResourceQuery.ResourceID > 0)";
			this.SelectCommandMain.Connection = this.ConnMain;
			// 
			// ConnMain
			// 
			this.ConnMain.ConnectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Password="""";User ID=Admin;Data Source=C:\x.mpd;Mode=Share Deny None;Extended Properties="""";Jet OLEDB:System database="""";Jet OLEDB:Registry Path="""";Jet OLEDB:Database Password="""";Jet OLEDB:Engine Type=5;Jet OLEDB:Database Locking Mode=1;Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password="""";Jet OLEDB:Create System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SFP=False";
			// 
			// AdapterTaskQuery
			// 
			this.AdapterTaskQuery.SelectCommand = this.SelectCommandTaskQuery;
			this.AdapterTaskQuery.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																										new System.Data.Common.DataTableMapping("Table", "MSP_TASKS", new System.Data.Common.DataColumnMapping[] {
																																																																	  new System.Data.Common.DataColumnMapping("PID", "PID"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_ID", "Task_ID"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Name", "Task_Name"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Start_Date", "Task_Start_Date"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Finish_Date", "Task_Finish_Date"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Pct_Comp", "Task_Pct_Comp"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Dur", "Task_Dur"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_RTF_Notes", "Task_RTF_Notes"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Act_Start", "Task_Act_Start"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Act_Finish", "Task_Act_Finish"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Priority", "Task_Priority"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Act_Dur", "Task_Act_Dur"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Rem_Dur", "Task_Rem_Dur"),
																																																																	  new System.Data.Common.DataColumnMapping("Proj_ID", "Proj_ID"),
																																																																	  new System.Data.Common.DataColumnMapping("Proj_Name", "Proj_Name"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Stop_Date", "Task_Stop_Date"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Resume_Date", "Task_Resume_Date"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Constraint_Type", "Task_Constraint_Type"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Leveling_Delay", "Task_Leveling_Delay"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Constraint_Date", "Task_Constraint_Date"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Pct_Work_Comp", "Task_Pct_Work_Comp"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Fixed_Cost_Accrual", "Task_Fixed_Cost_Accrual"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Work", "Task_Work"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Act_Work", "Task_Act_Work"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Rem_Work", "Task_Rem_Work"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Cost", "Task_Cost"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Fixed_Cost", "Task_Fixed_Cost"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Act_Cost", "Task_Act_Cost"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Dur_Fmt", "Task_Dur_Fmt"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_UID", "Task_UID"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Outline_Level", "Task_Outline_Level"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Is_Summary", "Task_Is_Summary"),
																																																																	  new System.Data.Common.DataColumnMapping("Task_Outline_Num", "Task_Outline_Num")})});
			this.SelectCommandTaskQuery.CommandText = @"SELECT MSP_PROJECTS.PROJ_ID AS PID, MSP_TASKS.TASK_ID, MSP_TASKS.TASK_NAME, 
MSP_TASKS.TASK_START_DATE, MSP_TASKS.TASK_FINISH_DATE, MSP_TASKS.TASK_PCT_COMP, 
MSP_TASKS.TASK_DUR, MSP_TASKS.TASK_RTF_NOTES, MSP_TASKS.TASK_ACT_START, MSP_TASKS.TASK_ACT_FINISH, 
MSP_TASKS.TASK_PRIORITY, MSP_TASKS.TASK_ACT_DUR, MSP_TASKS.TASK_REM_DUR, MSP_TASKS.PROJ_ID, 
MSP_PROJECTS.PROJ_NAME, MSP_TASKS.TASK_STOP_DATE, MSP_TASKS.TASK_RESUME_DATE, 
MSP_TASKS.TASK_CONSTRAINT_TYPE, MSP_TASKS.TASK_LEVELING_DELAY, MSP_TASKS.TASK_CONSTRAINT_DATE, 
MSP_TASKS.TASK_PCT_WORK_COMP, MSP_TASKS.TASK_FIXED_COST_ACCRUAL, MSP_TASKS.TASK_WORK, 
MSP_TASKS.TASK_ACT_WORK, MSP_TASKS.TASK_REM_WORK, MSP_TASKS.TASK_COST, MSP_TASKS.TASK_FIXED_COST, 
MSP_TASKS.TASK_ACT_COST, MSP_TASKS.TASK_DUR_FMT, MSP_TASKS.TASK_UID, MSP_TASKS.TASK_OUTLINE_LEVEL, 
MSP_TASKS.TASK_IS_SUMMARY, MSP_TASKS.TASK_OUTLINE_NUM FROM MSP_TASKS, MSP_PROJECTS 
WHERE (MSP_TASKS.PROJ_ID IN (1)) AND (MspTasks.Proj_ID = MSP_PROJECTS.PROJ_ID) AND 
(MSP_TASKS.TASK_UID > 0) ORDER BY MSP_TASKS.TASK_ID";
			this.SelectCommandTaskQuery.Connection = this.ConnMain;
			// 
			// AdapterResourceQuery
			// 
			this.AdapterResourceQuery.SelectCommand = this.SelectCommandResourceQuery;
			this.AdapterResourceQuery.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																											new System.Data.Common.DataTableMapping("Table", "MSP_ASSIGNMENTS", new System.Data.Common.DataColumnMapping[] {
																																																																  new System.Data.Common.DataColumnMapping("ResourceID", "ResourceID"),
																																																																  new System.Data.Common.DataColumnMapping("TaskID", "TaskID"),
																																																																  new System.Data.Common.DataColumnMapping("ProjectID", "ProjectID"),
																																																																  new System.Data.Common.DataColumnMapping("ResourceName", "ResourceName")})});
			this.SelectCommandResourceQuery.CommandText = @"SELECT DISTINCT MSP_ASSIGNMENTS.RES_UID AS ResourceID, MSP_ASSIGNMENTS.TASK_UID AS TaskID, 
MSP_ASSIGNMENTS.PROJ_ID AS ProjectID, MSP_RESOURCES.RES_NAME AS ResourceName FROM MSP_ASSIGNMENTS 
INNER JOIN MSP_RESOURCES ON MSP_ASSIGNMENTS.RES_UID = MSP_RESOURCES.RES_UID 
AND MSP_ASSIGNMENTS.PROJ_ID = MSP_RESOURCES.PROJ_ID WHERE (MSP_ASSIGNMENTS.PROJ_ID IN (1))";
			this.SelectCommandResourceQuery.Connection = this.ConnMain;
			// 
			// ObveZo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1160, 797);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.axWebBrowserBelrovel,
																		  this.crystalViewer});
			this.Menu = this.mainMenu1;
			this.Name = "ObveZo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = APPLICATION_TEXT;
			this.Load += new System.EventHandler(this.ObveZo_Load);
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowserBelrovel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		//======================================================================
		//
		//  Processing methods 
		//
		
		// perform File->Open processing, by calling the showOpenFileDialog()
		// method
		private void menuFileOpen_Click(object sender, System.EventArgs e)
		{
			ShowOpenFileDialog();
		}
		////////////////////////////////////////////////////////////////////////
		private void ShowOpenFileDialog()
		{
			OpenFileDialog fileChooser = new OpenFileDialog();
			
			// data types are purposefully hard-coded.  This application is
			// written for use with Microsoft Project files that have been
			// converted to Access Databases.  It will NOT work with Access
			// Database (MDB) Files that aren't MPD Files
			
			fileChooser.DefaultExt = "*.mpd";
			
			fileChooser.Filter = "Project Database Files (*.mpd)|*.mpd";
		
			fileChooser.CheckFileExists = true;

			DialogResult fileResponse = fileChooser.ShowDialog();
			
			if (fileResponse == DialogResult.OK)
			{
				LoadAndDisplayCrystalViewer(fileChooser.FileName);
			}
			
		}//end of showOpenFileDialog() method
		////////////////////////////////////////////////////////////////////////
		private bool LoadAndDisplayCrystalViewer(string strDBFileName)
		{
			//We have a Query, made up of a Set of Tables.  When the OleDbAdapter fills
			//a DataTable, the data is coming directly from the database.  We can modify
			//the DataTable, but the underlying database is not modified (this is good).
			//An OleDbConnection is made to the file using an Access compatible driver,
			//and the merged DataSet is then bound to the report.

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			ConnMain.ConnectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Password="""";User ID=Admin;"+
									    "Data Source="+strDBFileName+@";Mode=Share Deny None;Extended Properties="""";"+
									    @"Jet OLEDB:System database="""";Jet OLEDB:Registry Path="""";"+
										@"Jet OLEDB:Database Password="""";Jet OLEDB:Engine Type=5;Jet OLEDB:Database Locking Mode=1;"+
										@"Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Global Bulk Transactions=1;"+
										@"Jet OLEDB:New Database Password="""";Jet OLEDB:Create System Database=False;"+
										@"Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;"+
										@"Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SFP=False";
				
			// All three adapters share ConnMain, so the connection string set above points every
			// query at the chosen file. Fill opens and closes a closed connection itself.
			DataSet dsMerged = MergeTaskResourceData();

			//This should only occur if an error happens in the MergeTaskResourceData() function
			//because an error in that method is always caused by a failure to access the database
			//a message box is always shown in the fills, but what follows is just a  dumb check.
			if (dsMerged == null)
			{
				// The fills and the schema load have already shown their own message, so nothing
				// more is reported here.
				return false;
			}

			try
			{				
				reportDocumentMain = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
				// MAIN_RPT is the full path built in SetPathStrings. Load must come before
				// SetDataSource and before the viewer is given the document.
				reportDocumentMain.Load(MAIN_RPT);
				reportDocumentMain.PrintOptions.PaperOrientation = PaperOrientation.Landscape; 
				reportDocumentMain.SetDataSource(dsMerged);
				crystalViewer.ReportSource = reportDocumentMain;
			}
			catch(CrystalDecisions.CrystalReports.Engine.LoadSaveReportException e2)
			{
				ShowException("Error Loading RPT File: "+MAIN_RPT, e2);
				return false;
			}
			catch(Exception e3)
			{
				ShowException("Unknown Error accessing "+ MAIN_RPT + ": "+e3.ToString()+" -- "+e3.Message, e3);	
				return false;
			}
			
			//set the main window title bar
			string strTempTitle = strDBFileName.Remove(0, strDBFileName.LastIndexOf('\\')+1);
			this.Text = APPLICATION_TEXT+" - "+strTempTitle;

			//show the viewer.  The fact that we have been successful up to this point
			//means that we have definitely bound a valid report document to the 
			//crystalViewer, and thus this will work, as it is supposed to.
			ShowCrystalViewer(true);
			
			//get the number of pages in the report
			try
			{
				// The page count is cached here for OnCrystalNavigate, which uses it to decide
				// which paging items to enable. It is read only after the report has its data
				// source and is bound to the viewer.
				nReportPages = reportDocumentMain.FormatEngine.GetLastPageNumber(new ReportPageRequestContext());
			}
			catch(Exception e5)
			{
				ShowException("Unknown Error calling GetLastPageNumber: "+e5.ToString()+" -- "+e5.Message, e5);	
				return false;
			}			
			//////////////////////////////////////////////////////////
			
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			return true;
		}
		////////////////////////////////////////////////////////////////////////
		private DataTable FillTaskQuery()
		{
			// Returns null after showing a message when OLE DB cannot read the file. Other
			// exception types pass to the caller.
			DataTable dtTask = new DataTable("Table1");

			try
			{
				AdapterTaskQuery.Fill(dtTask);
			}
			catch(OleDbException e)
			{
				ShowException("Error accessing MPD File.", e);
				return null;
			}
			return dtTask;
		}
		////////////////////////////////////////////////////////////////////////
		private DataTable FillResourceQuery()
		{
			DataTable dtResource = new DataTable("Table1");

			try
			{
				AdapterResourceQuery.Fill(dtResource);
			}
			catch(OleDbException e)
			{
				ShowException("Error accessing MPD File.", e);
				return null;
			}
			return dtResource;
		}
		////////////////////////////////////////////////////////////////////////
		private DataSet MergeTaskResourceData()
		{
			//get Query table data
			DataTable dtTask = FillTaskQuery();
			
			//get Resource Query table data
			DataTable dtResource = FillResourceQuery();
			
			//return null if data is not returned from the database.  The program is useless.
			if (dtTask == null || dtResource == null)
			{
				// Both fills run before this check, so a bad file can show the error message
				// twice.
				return null;
			}

			DataSet dsMain = new DataSet();
			//////////////////////////////////////////////

			try
			{
				dsMain.ReadXmlSchema(MAIN_DATASET_FILE);
			}
			catch(Exception e2)  
			{  
				// Without Main.xsd no report can be built, so the form is closed as well.
				ShowException("Missing or corrupt file - "+MAIN_DATASET_FILE, e2, true);
				return null;  
			}  
			
			/////////////////////////////////////////////////
			// Merge the task data into the DataSet using the Task_ID as the reference

			//Now we need to make it so that the merge just knows to look at Task_ID
			//this is needed later for the merge to function
			DataColumn[] keyColumns = new DataColumn[1];
			// Task rows must be keyed on TASK_ID so that Merge matches incoming rows to existing
			// ones by key. Without a primary key every merged row is simply appended. Table 0
			// comes from Main.xsd and must contain a TASK_ID column.
			keyColumns[0] = dsMain.Tables[0].Columns["TASK_ID"];
			dsMain.Tables[0].PrimaryKey = keyColumns;
			dsMain.Tables[0].AcceptChanges();

			//merge the data from the MPD in the uninitialized Main DataTable
			dsMain.Merge(dtTask, true, MissingSchemaAction.Ignore);
			// The merge above keeps only the columns Main.xsd defines, because
			// MissingSchemaAction.Ignore drops the rest of the task query's columns. Accepting
			// here marks all merged rows unchanged.
			dsMain.AcceptChanges();

			//In order to make the final output of the merge consist of the TaskQuery data
			//with the names of the resources concatenated into one record, we must do the
			//following:

			int nTaskID = 0;
			// Maps each task id to a StringBuilder holding its resource names joined by ", ". The
			// resource query is ordered by task and then resource id, so names appear in resource
			// id order. Example: rows (5, Ann), (5, Bob), (7, Cy) give 5 → "Ann, Bob" and 7 →
			// "Cy".
			Hashtable htbl = new Hashtable();

			//composite the resource data into a StringBuilder hashtable

			for (int i=0; i<dtResource.Rows.Count; i++)
			{
				//get the current Datarow in this DataTable
				DataRow dr = dtResource.Rows[i];
			
				//get values from the current row
				nTaskID = (int)dr["TASK_ID"];
				// The cast above unboxes and needs TASK_ID to be Int32. A null resource name
				// counts as an empty string but still gets its separator, so (5, Ann), (5, null)
				// give "Ann, ".
				string strResourcename = (dr["RESOURCENAME"]==DBNull.Value ? "" : (string)dr["RESOURCENAME"] );

				// Hashtable keys are boxed ints compared by value, so rows for the same task id
				// find the same entry.
				if (htbl.ContainsKey(nTaskID))  //If the hashvalue exists, use it.
				{
					//get the stringbuilder at position nTaskID
					StringBuilder sbReceiver = (StringBuilder)htbl[nTaskID];

					//append the string, with a leading comma
					sbReceiver.Append(", "+strResourcename);
				
					//re-add the updated stringbuilder to the hashtable at position nTaskID
					htbl[nTaskID] = sbReceiver;
				}
				else 
				{
					StringBuilder sb = new StringBuilder(strResourcename);
					htbl[nTaskID] = sb;
				}
			}//end for (int i=0; i<dtResource.Rows.Count; i++)

			//Move the concatenated string back to the TaskQuery table
			DataTable dtMain = dsMain.Tables[0];
			
			// Every task row gets RESOURCENAME set. A task with no assignment gets an empty string
			// rather than keeping null.
			for (int i=0; i<dtMain.Rows.Count; i++)
			{
				//get the current Datarow in this DataTable
				DataRow dr = dtMain.Rows[i];
			
				//get values from the current row
				nTaskID = (int)dr["TASK_ID"];

				//if a hashvalue exists fo the current value, use it to initialize the new column
				string strTemp = "";
				if (htbl.ContainsKey(nTaskID))  
				{
					strTemp = (htbl[nTaskID]).ToString();					
				}
				// The task query does not return RESOURCENAME, so it must be defined in Main.xsd;
				// otherwise this assignment throws.
				dtMain.Rows[i]["RESOURCENAME"] = strTemp;
			}//end for (int i=0; i<dtMain.Rows.Count; i++)

			//commit the changes made to the dataset
			dsMain.AcceptChanges();
			return dsMain;
		}
		////////////////////////////////////////////////////////////////////////
		///
		///show or hide the CrystalReportViewer1 as neeeded
		///
		private void ShowCrystalViewer(bool show)
		{
			if (show)
			{
				//Enable the menu choices that work with the report, and show the report
				menuFilePrint.Enabled = true;
				menuFileExport.Enabled = true;
				menuViewRefresh.Enabled = true;

				menuEditFirstPage.Enabled = true;
				menuEditLastPage.Enabled = true;
				menuEditNextPage.Enabled = true;
				menuEditPreviousPage.Enabled = true;
				menuEditGotoPage.Enabled = true;
				menuEditSearchText.Enabled = true;

				menuViewRefresh.Enabled = true;
				menuViewZoom.Enabled = true;
				
				crystalViewer.Show();
			}
		}// end of showCrystalViewer(boolean show) method
		////////////////////////////////////////////////////////////////////////
		//
		//  Related utilitites
		//
		private void OnNavigateComplete(object sender, AxSHDocVw.DWebBrowserEvents2_NavigateComplete2Event e)
		{
			// This puts keyboard focus back on the report after each browser navigation, so input
			// does not stay in the web panel.
			crystalViewer.Focus();
		}

		private void OnNavigateError(object sender, AxSHDocVw.DWebBrowserEvents2_NavigateErrorEvent e)
		{
			// If the local page itself failed, only the status code is shown, because retrying it
			// would raise the same error again in a loop. Any other failure falls back to the
			// local page. The browser reports the URL in URL form, so both are compared as URLs.
			if (new Uri(LOCAL_SPV_WEBPAGE)==new Uri(e.uRL.ToString()))
			{
				MessageBox.Show(e.statusCode.ToString());
				return;
			}
			else
			{
				Navigate(LOCAL_SPV_WEBPAGE);
			}
		}

		private void OnCrystalNavigate(object o, CrystalDecisions.Windows.Forms.NavigateEventArgs e)
		{
			
			// Paging items follow the current page. With 5 pages, page 1 disables First and
			// Previous, page 5 disables Last and Next, and page 3 enables all four. A one-page
			// report disables all four.
			if (e.NewPageNumber == 1)
			{
				menuEditFirstPage.Enabled = false;
				menuEditPreviousPage.Enabled = false;
				if (nReportPages == 1)
				{
					menuEditLastPage.Enabled = false;
					menuEditNextPage.Enabled = false;
				}
				else
				{
					menuEditLastPage.Enabled = true;
					menuEditNextPage.Enabled = true;
				}
			}

			else if (nReportPages == e.NewPageNumber)
			{
				menuEditLastPage.Enabled = false;
				menuEditNextPage.Enabled = false;
				menuEditFirstPage.Enabled = true;
				menuEditPreviousPage.Enabled = true;
			}
			else
			{
				menuEditFirstPage.Enabled = true;
				menuEditPreviousPage.Enabled = true;
				menuEditLastPage.Enabled = true;
				menuEditNextPage.Enabled = true;
			}
		}
		////////////////////////////////////////////////////////////////////////
		private void SetPathStrings()
		{
			//modify the path string so we don't get exception when we don't want them:
			APPLICATION_FOLDER = APPLICATION_FOLDER.ToLower();
			//for testing purposes in Visual Studio, the application path has /bin/release
			//this will never be the case if the program has been installed correctly
			if (APPLICATION_FOLDER.IndexOf(@"\bin\")!=-1)
			{
				// Replace with null removes the text. Only bin\release\ is stripped here.
				APPLICATION_FOLDER = APPLICATION_FOLDER.Replace(@"bin\release\", null);
			}
			// The folder keeps its trailing backslash. Every path built below relies on it, since
			// file names are appended with no separator.
			APPLICATION_FOLDER = APPLICATION_FOLDER.Replace(@"obvezo.exe", "");

			LOCAL_SPV_WEBPAGE = APPLICATION_FOLDER + @"help/everything.htm";
			HTTP_SPV_WEBPAGE = "http://www.viewer-home.example/index.php?v="+Application.ProductVersion; 
			MAIN_DATASET_FILE = APPLICATION_FOLDER + @"Main.xsd";
			MAIN_RPT = APPLICATION_FOLDER + @"Main.rpt";
			HELP_FILE =  APPLICATION_FOLDER + @"help\spv.chm";
		}
		////////////////////////////////////////////////////////////////////////
		public void Navigate()
		{
			Navigate(HTTP_SPV_WEBPAGE);
		}
		////////////////////////////////////////////////////////////////////////
		public void Navigate(string url)
		{
			// Missing.Value fills the optional COM arguments (flags, target frame, post data,
			// headers) so they take their defaults.
			object ovalue = System.Reflection.Missing.Value;  
			axWebBrowserBelrovel.Navigate(url, ref ovalue, ref ovalue, ref ovalue, ref ovalue);  
		}
		////////////////////////////////////////////////////////////////////////
		private void menuFilePrint_Click(object sender, System.EventArgs e)
		{
			//Reset to Landscape on each print
			reportDocumentMain.PrintOptions.PaperOrientation = PaperOrientation.Landscape; 
			// Orientation is set again before each print so the output is always landscape.
			crystalViewer.PrintReport();
		}
		////////////////////////////////////////////////////////////////////////
		private void menuFileExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		////////////////////////////////////////////////////////////////////////
		private void menuHelpEverything_Click(object sender, System.EventArgs e)
		{
			// Opens the everything.htm topic from the compiled help file under the help folder.
			Help.ShowHelp(this, HELP_FILE, "everything.htm");
		}
		////////////////////////////////////////////////////////////////////////
		private void ModifySelectCommands()
		{
			//These queries replace the designer versions, which do not work correctly
			//with the RIGHT OUTER JOIN.  They also order the results by task id.
			SelectCommandMain.CommandText = @"SELECT ResourceQuery.ResourceID, ResourceQuery.ResourceName, TaskQuery.Proj_ID AS PID, TaskQuery.Proj_ID, 
TaskQuery.Proj_Name, TaskQuery.Task_Act_Cost, TaskQuery.Task_Act_Dur, TaskQuery.Task_Act_Finish, 
TaskQuery.Task_Act_Start, TaskQuery.Task_Act_Work, TaskQuery.Task_Constraint_Date, TaskQuery.Task_Constraint_Type, 
TaskQuery.Task_Cost, TaskQuery.Task_Dur, TaskQuery.Task_Dur_Fmt, TaskQuery.Task_Finish_Date, 
TaskQuery.Task_Fixed_Cost, TaskQuery.Task_Fixed_Cost_Accrual, TaskQuery.Task_ID, TaskQuery.Task_Is_Summary, 
TaskQuery.Task_Leveling_Delay, TaskQuery.Task_Name, TaskQuery.Task_Outline_Level, TaskQuery.Task_Outline_Num, 
TaskQuery.Task_Pct_Comp, TaskQuery.Task_Pct_Work_Comp, TaskQuery.Task_Priority, TaskQuery.Task_Rem_Dur, 
TaskQuery.Task_Rem_Work, TaskQuery.Task_Resume_Date, TaskQuery.Task_RTF_Notes, TaskQuery.Task_Start_Date, 
TaskQuery.Task_Stop_Date, TaskQuery.Task_UID, TaskQuery.Task_Work FROM TaskQuery LEFT OUTER JOIN ResourceQuery 
ON TaskQuery.Task_ID = ResourceQuery.TaskID ORDER BY TaskQuery.TASK_ID";

			// Restricted to project 1 and to tasks with TASK_UID above 0, ordered by TASK_ID. The
			// TASK_ID alias is the column name the merge keys on.
			SelectCommandTaskQuery.CommandText = @"SELECT MSP_PROJECTS.PROJ_ID AS PID, MSP_TASKS.TASK_ID AS TASK_ID, MSP_TASKS.TASK_NAME AS TASK_NAME, 
MSP_TASKS.TASK_START_DATE, MSP_TASKS.TASK_FINISH_DATE, MSP_TASKS.TASK_PCT_COMP, MSP_TASKS.TASK_DUR, 
MSP_TASKS.TASK_RTF_NOTES, MSP_TASKS.TASK_ACT_START, MSP_TASKS.TASK_ACT_FINISH, MSP_TASKS.TASK_PRIORITY, 
MSP_TASKS.TASK_ACT_DUR, MSP_TASKS.TASK_REM_DUR, MSP_TASKS.PROJ_ID, MSP_PROJECTS.PROJ_NAME, 
MSP_TASKS.TASK_STOP_DATE, MSP_TASKS.TASK_RESUME_DATE, MSP_TASKS.TASK_CONSTRAINT_TYPE, 
MSP_TASKS.TASK_LEVELING_DELAY, MSP_TASKS.TASK_CONSTRAINT_DATE, MSP_TASKS.TASK_PCT_WORK_COMP, 
MSP_TASKS.TASK_FIXED_COST_ACCRUAL, MSP_TASKS.TASK_WORK, MSP_TASKS.TASK_ACT_WORK, 
MSP_TASKS.TASK_REM_WORK, MSP_TASKS.TASK_COST, MSP_TASKS.TASK_FIXED_COST, MSP_TASKS.TASK_ACT_COST, 
MSP_TASKS.TASK_DUR_FMT, MSP_TASKS.TASK_UID, MSP_TASKS.TASK_OUTLINE_LEVEL, MSP_TASKS.TASK_IS_SUMMARY, 
MSP_TASKS.TASK_OUTLINE_NUM FROM MSP_TASKS INNER JOIN MSP_PROJECTS ON MSP_TASKS.PROJ_ID=MSP_PROJECTS.PROJ_ID 
WHERE MSP_TASKS.PROJ_ID=1 AND MSP_TASKS.TASK_UID>0 ORDER BY MSP_TASKS.TASK_ID";

			// The aliases TASK_ID and RESOURCENAME are the names read by the concatenation loop in
			// MergeTaskResourceData, and DataTable column lookup ignores case. The ORDER BY sets
			// the order in which names are joined. Assignments name their task by TASK_UID, so the
			// join to MSP_TASKS gives the TASK_ID that the task rows are keyed on.
			SelectCommandResourceQuery.CommandText = @"SELECT DISTINCT MSP_ASSIGNMENTS.RES_UID AS RESOURCEID, MSP_TASKS.TASK_ID AS Task_ID, 
MSP_ASSIGNMENTS.PROJ_ID AS PID, MSP_RESOURCES.RES_NAME AS RESOURCENAME FROM (MSP_ASSIGNMENTS 
INNER JOIN MSP_RESOURCES ON MSP_ASSIGNMENTS.RES_UID = MSP_RESOURCES.RES_UID 
AND MSP_ASSIGNMENTS.PROJ_ID = MSP_RESOURCES.PROJ_ID) INNER JOIN MSP_TASKS ON MSP_ASSIGNMENTS.TASK_UID = MSP_TASKS.TASK_UID 
AND MSP_ASSIGNMENTS.PROJ_ID = MSP_TASKS.PROJ_ID WHERE MSP_ASSIGNMENTS.PROJ_ID=1 
ORDER BY MSP_TASKS.TASK_ID, MSP_ASSIGNMENTS.RES_UID";
		}
		////////////////////////////////////////////////////////////////////////
		private void menuHelpAbout_Click(object sender, System.EventArgs e)
		{
			FormHelpAbout f = new FormHelpAbout(this);
			// Shown modeless and not disposed here. The main form is passed to it.
			f.Show();
		}
		////////////////////////////////////////////////////////////////////////
		private void menuFileExport_Click(object sender, System.EventArgs e)
		{
			crystalViewer.ExportReport();
		}
		////////////////////////////////////////////////////////////////////////
		private void menuViewRefresh_Click(object sender, System.EventArgs e)
		{
			crystalViewer.RefreshReport();
		}
		////////////////////////////////////////////////////////////////////////
		private void menuEditLastPage_Click(object sender, System.EventArgs e)
		{
			crystalViewer.ShowLastPage();
		}
		////////////////////////////////////////////////////////////////////////
		private void menuEditFirstPage_Click(object sender, System.EventArgs e)
		{
			crystalViewer.ShowFirstPage();
		}
		////////////////////////////////////////////////////////////////////////
		private void menuEditNextPage_Click(object sender, System.EventArgs e)
		{
			crystalViewer.ShowNextPage();
		}
		////////////////////////////////////////////////////////////////////////
		private void menuEditPreviousPage_Click(object sender, System.EventArgs e)
		{
			crystalViewer.ShowPreviousPage();
		}
		////////////////////////////////////////////////////////////////////////
		private void menuViewZoom_Click(object sender, System.EventArgs e)
		{
		}
		////////////////////////////////////////////////////////////////////////
		private void menuViewZoomPageWidth_Click(object sender, System.EventArgs e)
		{
			// For this viewer, 1 and 2 select page-width and whole-page fit, while the other
			// values are percentages.
			crystalViewer.Zoom(1);
		}
		////////////////////////////////////////////////////////////////////////
		private void menuViewZoomWholePage_Click(object sender, System.EventArgs e)
		{
			crystalViewer.Zoom(2);
		}
		////////////////////////////////////////////////////////////////////////
		private void menuViewZoom400_Click(object sender, System.EventArgs e)
		{
			crystalViewer.Zoom(400);
		}
		////////////////////////////////////////////////////////////////////////
		private void menuViewZoom300_Click(object sender, System.EventArgs e)
		{
			crystalViewer.Zoom(300);
		}
		////////////////////////////////////////////////////////////////////////
		private void menuViewZoom200_Click(object sender, System.EventArgs e)
		{
			crystalViewer.Zoom(200);
		}
		////////////////////////////////////////////////////////////////////////
		private void menuViewZoom150_Click(object sender, System.EventArgs e)
		{
			crystalViewer.Zoom(150);
		}
		////////////////////////////////////////////////////////////////////////
		private void menuViewZoom100_Click(object sender, System.EventArgs e)
		{
			crystalViewer.Zoom(100);
		}
		////////////////////////////////////////////////////////////////////////
		private void menuViewZoom75_Click(object sender, System.EventArgs e)
		{
			crystalViewer.Zoom(75);
		}
		////////////////////////////////////////////////////////////////////////
		private void menuViewZoom50_Click(object sender, System.EventArgs e)
		{
			crystalViewer.Zoom(50);
		}
		////////////////////////////////////////////////////////////////////////
		private void menuViewZoom25_Click(object sender, System.EventArgs e)
		{
			crystalViewer.Zoom(25);
		}
		////////////////////////////////////////////////////////////////////////
		private void menuViewZoomCustomize_Click(object sender, System.EventArgs e)
		{
			FormCrystalMultiUse f = new FormCrystalMultiUse(FormCrystalMultiUse.MODE_ZOOM, this);
			f.ShowDialog(this);
			// Only a confirmed dialog changes the zoom. ShowDialog does not dispose the form when
			// it closes, so it is disposed here.
			if (f.DialogResult != DialogResult.Cancel)
			{
				crystalViewer.Zoom(f.ZOOM_FACTOR_GET);
			}
			f.Dispose();
		}
		////////////////////////////////////////////////////////////////////////
		private void menuEditGotoPage_Click(object sender, System.EventArgs e)
		{
			FormCrystalMultiUse f = new FormCrystalMultiUse(FormCrystalMultiUse.MODE_GOTO_PAGE, this);
			f.ShowDialog(this);
			if (f.DialogResult != DialogResult.Cancel)
			{
				crystalViewer.ShowNthPage(f.GOTO_PAGE_GET);
			}
			f.Dispose();			
		}
		////////////////////////////////////////////////////////////////////////
		private void menuEditSearchText_Click(object sender, System.EventArgs e)
		{
			FormCrystalMultiUse f = new FormCrystalMultiUse(FormCrystalMultiUse.MODE_SEARCH, this);
			f.ShowDialog(this);
			// The same dialog is shown again after each search, so searching repeats until the
			// dialog closes with anything but OK.
			while (f.DialogResult == DialogResult.OK)
			{
				crystalViewer.SearchForText(f.SEARCH_TEXT_GET);
				f.ShowDialog(this);
			}
			f.Dispose();			
		}
		////////////////////////////////////////////////////////////////////////
		///
		/// This is just a utility function not used by the application.
		/// You would use this function only to compile a Dataset from a data
		/// source, the first time you do the program.  Only the XmlSchema 
		/// file should accompany the release of this program.  This method
		/// is intentionally not called by any method, and gets no action in
		/// an onclick code.  A convenient button can be added to the menu if
		/// you wish to get the file written for alterations.  You should call
		/// it as follows:
		/// 
		/// 1.       string strDBFileName =  being a string representing a valid
		///			 OleDb path to a valid .mpd+ (actually, any .mdb compatible file
		///			 with data conforming to the the SelectCommandMain);
		///	

		///	2. string strTargetFileName = @"mainxsd.xml"; being a disk path
		///    to a valid file destination for the XmlSchema
		////////////////////////////////////////////////////////////////////////
		private void WriteXMLSchemaToFile(string strDBFileName, string strTargetFileName) 
		{

			ConnMain.ConnectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Password="""";User ID=Admin;"+
									    "Data Source="+strDBFileName+@";Mode=Share Deny None;Extended Properties="""";"+
									    @"Jet OLEDB:System database="""";Jet OLEDB:Registry Path="""";"+
										@"Jet OLEDB:Database Password="""";Jet OLEDB:Engine Type=5;Jet OLEDB:Database Locking Mode=1;"+
										@"Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Global Bulk Transactions=1;"+
										@"Jet OLEDB:New Database Password="""";Jet OLEDB:Create System Database=False;"+
										@"Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;"+
										@"Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SFP=False";
			//fill the table
			DataTable dtTask = new DataTable();
			// AdapterMain reads the joined TaskQuery and ResourceQuery, and only the structure of
			// the result is kept below.
			AdapterMain.Fill(dtTask);

			//Create the clone
			DataTable dtTaskClone = dtTask.Clone();

			//Add the clone to a DataSet
			DataSet  dsTask = new DataSet();
			// Clone copies columns and constraints but no rows, so the written file is a schema
			// only.
			dsTask.Tables.Add(dtTaskClone);
   
			//Write out the XML Schema File
			string strWriteFileName =  APPLICATION_FOLDER+strTargetFileName;
			try
			{
				dsTask.WriteXmlSchema(strWriteFileName);
			}
			catch(Exception e1)
			{  
				ShowException("Exception writing XML Schema.", e1);
			}
		}
		//end of WriteXMLSchemaToFile method
	}//end of class
}//end of namespace
