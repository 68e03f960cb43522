/*
 * Runs a single-window diary editor in which each calendar day holds one rich-text entry per user,
 * stored as RTF bytes in a diary table over an OLE DB connection opened when the form loads.
 * Changing the date or user, choosing exit and closing the window each call saveText before the
 * state moves on; after a date or user change, loadText fetches the matching row. The two methods
 * are linked by shared fields. hasEntry, set by loadText, decides whether saveText updates or
 * inserts, and bTextChanged keeps an unedited entry from being written back. Menu items and
 * toolbar buttons share helpers for fonts, colors, files, search, replace and printing, and
 * SearchForm fills the public search fields before doFind or doReplace read them.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;

namespace MyDiary
{
	/// <summary>
	/// The form is also the program's entry point, through Main below.
	/// </summary>
	public class DiaryBook : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MonthCalendar Calendar;
		protected System.Windows.Forms.RichTextBox DiaryTextBox;
		/// <summary>
		/// Opened once in DiaryBook_Load and closed on exit or on closing; every query reuses it,
		/// so loadText and saveText fall into their catch blocks when it is not open.
		/// </summary>
		public System.Data.OleDb.OleDbConnection conn1 = new System.Data.OleDb.OleDbConnection();
		/// <summary>
		/// True when loadText found a row for the current date and user, which makes saveText
		/// update that row instead of inserting one.
		/// </summary>
		private bool hasEntry = false;
		private System.Windows.Forms.Label LTitle;
		private System.Windows.Forms.FontDialog FontDialog;
		private System.Windows.Forms.ColorDialog ColorDialog;

		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Static, so shared by every DiaryBook instance; Calendar_DateChanged updates it only
		/// after saving, so the save still targets the previous day.
		/// </summary>
		private static System.DateTime selectDate;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menExit;
		private System.Windows.Forms.MenuItem menSaveFile;
		private System.Windows.Forms.MenuItem menPasteFile;
		private System.Windows.Forms.MenuItem menUser;
		private System.Windows.Forms.MenuItem menAbout;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.Label lblCharCount;
		private System.Windows.Forms.MenuItem menPrint;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menFind;
		private System.Windows.Forms.MenuItem menReplace;
		private System.Windows.Forms.MenuItem menOptions;
		private System.Windows.Forms.MenuItem menFont;
		private System.Windows.Forms.MenuItem menColor;
		private System.Windows.Forms.MenuItem menPaste;
		private System.Windows.Forms.MenuItem menDeleteText;
		private System.Windows.Forms.MenuItem menSelectAll;
		/// <summary>
		/// Null until page setup is first opened; print and preview apply it only when it is
		/// non-null, otherwise the document keeps its own defaults.
		/// </summary>
		private System.Drawing.Printing.PageSettings storedPageSettings=null;			
		private System.Windows.Forms.MenuItem menPrintPreview;
		private System.Windows.Forms.MenuItem menPageSetUp;
		private System.Windows.Forms.Label lblDay;
		private System.Windows.Forms.ComboBox cbbFonts;
		private System.Windows.Forms.ComboBox cbbFontSize;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton tbbBold;
		private System.Windows.Forms.ImageList imlTools;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;

		/// <summary>
		/// Set by the User dialog, which receives this form; the queries always pass it lowercased.
		/// </summary>
		public string User_Name = "";

		/// <summary>
		/// Public so SearchForm can write them; doFind and doReplace read them only after that
		/// dialog closes.
		/// </summary>
		public string sSearchStr = "";       // search and replace text
		public string sReplaceStr = "";
		public bool bReplaceAll = true;      // search and replace parameters
		public bool bReverse = false;
		public bool bMatchCase = true;
		public bool bWholeWord = true;
		public bool bSearchDown = true;
		/// <summary>
		/// Starts true, is set by every TextChanged and is cleared by loadText and by a successful
		/// saveText; saveText returns at once while it is false.
		/// </summary>
		public bool bTextChanged = true;			// for diffing Save

		private System.Windows.Forms.TrackBar trackBar1;
		/// <summary>
		/// initFont shows this image on lblDay whenever it is non-null.
		/// </summary>
		public Image dayPic=null;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menHelpContent;
		private System.Windows.Forms.Label lblThanks;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.ToolBarButton toolBarButton7;
		private System.Windows.Forms.ToolBarButton toolBarButton8;
		private System.Windows.Forms.ToolBarButton toolBarButton9;
		private System.Windows.Forms.ToolBarButton toolBarButton10;
		private System.Windows.Forms.ToolBarButton toolBarButton11;
		private System.Windows.Forms.ToolBarButton toolBarButton12;

		public DiaryBook()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DiaryBook));
			this.Calendar = new System.Windows.Forms.MonthCalendar();
			this.DiaryTextBox = new System.Windows.Forms.RichTextBox();
			this.LTitle = new System.Windows.Forms.Label();
			this.lblDay = new System.Windows.Forms.Label();
			this.FontDialog = new System.Windows.Forms.FontDialog();
			this.ColorDialog = new System.Windows.Forms.ColorDialog();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menUser = new System.Windows.Forms.MenuItem();
			this.menSaveFile = new System.Windows.Forms.MenuItem();
			this.menPasteFile = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menPrint = new System.Windows.Forms.MenuItem();
			this.menPrintPreview = new System.Windows.Forms.MenuItem();
			this.menPageSetUp = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menExit = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menPaste = new System.Windows.Forms.MenuItem();
			this.menDeleteText = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menFind = new System.Windows.Forms.MenuItem();
			this.menReplace = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menSelectAll = new System.Windows.Forms.MenuItem();
			this.menOptions = new System.Windows.Forms.MenuItem();
			this.menFont = new System.Windows.Forms.MenuItem();
			this.menColor = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menHelpContent = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menAbout = new System.Windows.Forms.MenuItem();
			this.lblCharCount = new System.Windows.Forms.Label();
			this.cbbFonts = new System.Windows.Forms.ComboBox();
			this.cbbFontSize = new System.Windows.Forms.ComboBox();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.tbbBold = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton8 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton9 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton10 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton11 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton12 = new System.Windows.Forms.ToolBarButton();
			this.imlTools = new System.Windows.Forms.ImageList(this.components);
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.lblThanks = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			this.SuspendLayout();
			// 
			// Calendar
			// 
			this.Calendar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.Calendar.Location = new System.Drawing.Point(0, 32);
			this.Calendar.MaxSelectionCount = 1;
			this.Calendar.Name = "Calendar";
			this.Calendar.TabIndex = 0;
			this.Calendar.TitleBackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(128)));
			this.Calendar.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.Calendar_DateChanged);
			// 
			// DiaryTextBox
			// 
			this.DiaryTextBox.AcceptsTab = true;
			this.DiaryTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DiaryTextBox.Location = new System.Drawing.Point(0, 184);
			this.DiaryTextBox.Name = "DiaryTextBox";
			this.DiaryTextBox.Size = new System.Drawing.Size(704, 336);
			this.DiaryTextBox.TabIndex = 0;
			this.DiaryTextBox.Text = "请输入...";
			this.DiaryTextBox.TextChanged += new System.EventHandler(this.DiaryTextBox_TextChanged);
			this.DiaryTextBox.SelectionChanged += new System.EventHandler(this.DiaryTextBox_SelectionChanged);
			// 
			// LTitle
			// 
			this.LTitle.BackColor = System.Drawing.Color.Transparent;
			this.LTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LTitle.Font = new System.Drawing.Font("Monotype Corsiva", 27.75F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LTitle.ForeColor = System.Drawing.Color.Purple;
			this.LTitle.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.LTitle.Location = new System.Drawing.Point(544, 32);
			this.LTitle.Name = "LTitle";
			this.LTitle.Size = new System.Drawing.Size(160, 48);
			this.LTitle.TabIndex = 0;
			this.LTitle.Text = "My Diary";
			// 
			// lblDay
			// 
			this.lblDay.BackColor = System.Drawing.Color.Transparent;
			this.lblDay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblDay.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDay.Image = ((System.Drawing.Image)(resources.GetObject("lblDay.Image")));
			this.lblDay.Location = new System.Drawing.Point(544, 80);
			this.lblDay.Name = "lblDay";
			this.lblDay.Size = new System.Drawing.Size(160, 104);
			this.lblDay.TabIndex = 0;
			// 
			// FontDialog
			// 
			this.FontDialog.ShowApply = true;
			this.FontDialog.Apply += new System.EventHandler(this.FontDialog_Apply);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.menuItem2,
																					  this.menOptions,
																					  this.menuItem3});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menUser,
																					  this.menSaveFile,
																					  this.menPasteFile,
																					  this.menuItem10,
																					  this.menPrint,
																					  this.menPrintPreview,
																					  this.menPageSetUp,
																					  this.menuItem12,
																					  this.menExit});
			this.menuItem1.Text = "文件";
			// 
			// menUser
			// 
			this.menUser.Index = 0;
			this.menUser.Text = "改换用户";
			this.menUser.Click += new System.EventHandler(this.menUser_Click);
			// 
			// menSaveFile
			// 
			this.menSaveFile.Index = 1;
			this.menSaveFile.Text = "存入文件";
			this.menSaveFile.Click += new System.EventHandler(this.menSaveFile_Click);
			// 
			// menPasteFile
			// 
			this.menPasteFile.Index = 2;
			this.menPasteFile.Text = "文件输入";
			this.menPasteFile.Click += new System.EventHandler(this.menPasteFile_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 3;
			this.menuItem10.Text = "-";
			// 
			// menPrint
			// 
			this.menPrint.Index = 4;
			this.menPrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.menPrint.Text = "打印";
			this.menPrint.Click += new System.EventHandler(this.menPrint_Click);
			// 
			// menPrintPreview
			// 
			this.menPrintPreview.Index = 5;
			this.menPrintPreview.Text = "打印预视";
			this.menPrintPreview.Click += new System.EventHandler(this.menPrintPreview_Click);
			// 
			// menPageSetUp
			// 
			this.menPageSetUp.Index = 6;
			this.menPageSetUp.Text = "打印调整";
			this.menPageSetUp.Click += new System.EventHandler(this.menPageSetUp_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 7;
			this.menuItem12.Text = "-";
			// 
			// menExit
			// 
			this.menExit.Index = 8;
			this.menExit.Text = "退出";
			this.menExit.Click += new System.EventHandler(this.menExit_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menPaste,
																					  this.menDeleteText,
																					  this.menuItem5,
																					  this.menuItem6,
																					  this.menuItem4,
																					  this.menSelectAll});
			this.menuItem2.Text = "编辑";
			// 
			// menPaste
			// 
			this.menPaste.Index = 0;
			this.menPaste.Text = "从 Clipboard填入";
			this.menPaste.Click += new System.EventHandler(this.menPaste_Click);
			// 
			// menDeleteText
			// 
			this.menDeleteText.Index = 1;
			this.menDeleteText.Text = "删除选择";
			this.menDeleteText.Click += new System.EventHandler(this.menDeleteText_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 2;
			this.menuItem5.Text = "-";
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 3;
			this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menFind,
																					  this.menReplace});
			this.menuItem6.Text = "寻找和代替";
			// 
			// menFind
			// 
			this.menFind.Index = 0;
			this.menFind.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.menFind.Text = "寻找";
			this.menFind.Click += new System.EventHandler(this.menFind_Click);
			// 
			// menReplace
			// 
			this.menReplace.Index = 1;
			this.menReplace.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			this.menReplace.Text = "代替";
			this.menReplace.Click += new System.EventHandler(this.menReplace_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 4;
			this.menuItem4.Text = "-";
			// 
			// menSelectAll
			// 
			this.menSelectAll.Index = 5;
			this.menSelectAll.Text = "选择全篇";
			this.menSelectAll.Click += new System.EventHandler(this.menSelectAll_Click);
			// 
			// menOptions
			// 
			this.menOptions.Index = 2;
			this.menOptions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menFont,
																					   this.menColor});
			this.menOptions.Text = "设置";
			// 
			// menFont
			// 
			this.menFont.Index = 0;
			this.menFont.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
			this.menFont.Text = "字体";
			this.menFont.Click += new System.EventHandler(this.Font_Click);
			// 
			// menColor
			// 
			this.menColor.Index = 1;
			this.menColor.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftC;
			this.menColor.Text = "颜色";
			this.menColor.Click += new System.EventHandler(this.Color_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 3;
			this.menuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menHelpContent,
																					  this.menuItem7,
																					  this.menAbout});
			this.menuItem3.Text = "帮助";
			// 
			// menHelpContent
			// 
			this.menHelpContent.Index = 0;
			this.menHelpContent.Text = "内容";
			this.menHelpContent.Click += new System.EventHandler(this.menHelpContent_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 1;
			this.menuItem7.Text = "-";
			// 
			// menAbout
			// 
			this.menAbout.Index = 2;
			this.menAbout.Text = "关于";
			this.menAbout.Click += new System.EventHandler(this.menAbout_Click);
			// 
			// lblCharCount
			// 
			this.lblCharCount.BackColor = System.Drawing.Color.Yellow;
			this.lblCharCount.Location = new System.Drawing.Point(0, 520);
			this.lblCharCount.Name = "lblCharCount";
			this.lblCharCount.Size = new System.Drawing.Size(720, 24);
			this.lblCharCount.TabIndex = 0;
			// 
			// cbbFonts
			// 
			this.cbbFonts.Location = new System.Drawing.Point(200, 32);
			this.cbbFonts.Name = "cbbFonts";
			this.cbbFonts.Size = new System.Drawing.Size(128, 21);
			this.cbbFonts.TabIndex = 2;
			this.cbbFonts.Visible = false;
			this.cbbFonts.SelectedIndexChanged += new System.EventHandler(this.cbbFonts_SelectedIndexChanged);
			// 
			// cbbFontSize
			// 
			this.cbbFontSize.Location = new System.Drawing.Point(328, 32);
			this.cbbFontSize.Name = "cbbFontSize";
			this.cbbFontSize.Size = new System.Drawing.Size(48, 21);
			this.cbbFontSize.TabIndex = 3;
			this.cbbFontSize.Visible = false;
			this.cbbFontSize.SelectedIndexChanged += new System.EventHandler(this.cbbFontSize_SelectedIndexChanged);
			// 
			// toolBar1
			// 
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.tbbBold,
																						this.toolBarButton1,
																						this.toolBarButton2,
																						this.toolBarButton3,
																						this.toolBarButton4,
																						this.toolBarButton5,
																						this.toolBarButton6,
																						this.toolBarButton7,
																						this.toolBarButton8,
																						this.toolBarButton9,
																						this.toolBarButton10,
																						this.toolBarButton11,
																						this.toolBarButton12});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imlTools;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(702, 28);
			this.toolBar1.TabIndex = 0;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// tbbBold
			// 
			this.tbbBold.ImageIndex = 0;
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 1;
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 2;
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 3;
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.ImageIndex = 4;
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.ImageIndex = 5;
			// 
			// toolBarButton6
			// 
			this.toolBarButton6.ImageIndex = 6;
			// 
			// toolBarButton7
			// 
			this.toolBarButton7.ImageIndex = 7;
			// 
			// toolBarButton8
			// 
			this.toolBarButton8.ImageIndex = 8;
			// 
			// toolBarButton9
			// 
			this.toolBarButton9.ImageIndex = 9;
			// 
			// toolBarButton10
			// 
			this.toolBarButton10.ImageIndex = 10;
			// 
			// toolBarButton11
			// 
			this.toolBarButton11.ImageIndex = 11;
			// 
			// toolBarButton12
			// 
			this.toolBarButton12.ImageIndex = 12;
			// 
			// imlTools
			// 
			this.imlTools.ImageSize = new System.Drawing.Size(16, 16);
			this.imlTools.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTools.ImageStream")));
			this.imlTools.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// trackBar1
			// 
			this.trackBar1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.trackBar1.Location = new System.Drawing.Point(376, 32);
			this.trackBar1.Maximum = 100;
			this.trackBar1.Minimum = 40;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(136, 45);
			this.trackBar1.TabIndex = 4;
			this.trackBar1.TickFrequency = 10;
			this.trackBar1.Value = 100;
			this.trackBar1.Visible = false;
			this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
			// 
			// lblThanks
			// 
			this.lblThanks.BackColor = System.Drawing.Color.Transparent;
			this.lblThanks.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblThanks.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.lblThanks.Location = new System.Drawing.Point(200, 72);
			this.lblThanks.Name = "lblThanks";
			this.lblThanks.Size = new System.Drawing.Size(312, 112);
			this.lblThanks.TabIndex = 12;
			this.lblThanks.Text = "欢迎您使用本程序。如果您喜欢支持本程序的继续编辑，请寄$10于如下地址：";
			// 
			// DiaryBook
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.ClientSize = new System.Drawing.Size(702, 543);
			this.Controls.Add(this.lblThanks);
			this.Controls.Add(this.trackBar1);
			this.Controls.Add(this.cbbFontSize);
			this.Controls.Add(this.cbbFonts);
			this.Controls.Add(this.lblCharCount);
			this.Controls.Add(this.lblDay);
			this.Controls.Add(this.LTitle);
			this.Controls.Add(this.DiaryTextBox);
			this.Controls.Add(this.Calendar);
			this.Controls.Add(this.toolBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "DiaryBook";
			this.Text = "My Diary, Jane Doe, October, 2004";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.DiaryBook_Closing);
			this.Load += new System.EventHandler(this.DiaryBook_Load);
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Windows Forms needs a single-threaded apartment for the clipboard and common dialogs
		/// this form uses.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new DiaryBook());
		}

		/// <summary>
		/// Fires on the dialog's Apply button, which ShowApply enables, so the selection changes
		/// before OK is pressed.
		/// </summary>
		private void FontDialog_Apply(object sender, System.EventArgs e)
		{
			DiaryTextBox.SelectionFont=FontDialog.Font;
		}

		public void ShowError(string errMsg)
		{
			MessageBox.Show(errMsg,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
		}

		public void ShowInfo(string infoMsg)
		{
			MessageBox.Show(infoMsg,"信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
		}

		public bool ShowYesNo(string infoMsg)
		{
			DialogResult result = MessageBox.Show(infoMsg,"请回答",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			return (result==DialogResult.Yes);
		}

		/// <summary>
		/// Reads the entry for selectDate and User_Name into the box as RTF. The date is matched as
		/// the current culture's short date string, the same form saveText writes. The steps after
		/// the catch run even when the read fails, so the count and change flag always match what
		/// the box shows.
		/// </summary>
		private void loadText()
		{

			try
			{
				string selDate = selectDate.ToShortDateString();

				string cmdText = "select diary_text from diary where enter_date = '"+selDate+"' and user_name = @UserName";

				OleDbCommand cmd = new OleDbCommand(cmdText, conn1);
				cmd.Parameters.Add(new OleDbParameter("@UserName", User_Name.ToLower()));
				OleDbDataReader dr = cmd.ExecuteReader();

				if(dr.Read())
				{
					hasEntry=true;		// the row is there, even when its text cannot be read
					// The first GetBytes call, with a null buffer, returns the field length used
					// to size the array; the second call fills that array.
					byte[] fileBytes = new byte[Convert.ToInt32(dr.GetBytes(0, 0, null, 0, Int32.MaxValue))];
					long bytesRead = dr.GetBytes(0, 0, fileBytes, 0, fileBytes.Length);
					ASCIIEncoding anAscii = new ASCIIEncoding();

					// The bytes are decoded as ASCII, which fits RTF's 7-bit text; any byte above
					// 127 would decode as a question mark.
					DiaryTextBox.Rtf = anAscii.GetString(fileBytes, 0, Convert.ToInt32(bytesRead));
				}
				else
				{
					// No row was found, so the box is cleared and the next save inserts.
					DiaryTextBox.Rtf = "";
					hasEntry=false;
				}

				dr.Close();
			}
			catch
			{
				ShowError("读取错误！");
			}
			DiaryTextBox.SelectionLength=0;
			showCharCount();
			// Loading fires TextChanged, so the flag is cleared here to keep freshly loaded text
			// from counting as an edit.
			bTextChanged=false;
		}

		/// <summary>
		/// Stores the box for selectDate and User_Name. SaveFile writes RTF to temp.rtf in the
		/// working directory, and those bytes are read back into one binary parameter. An empty box
		/// with no existing row writes nothing.
		/// </summary>
		private void saveText()
		{
			if(bTextChanged==false)
				return;

			DiaryTextBox.SaveFile("temp.rtf");
			FileStream FStrm = new FileStream("temp.rtf",FileMode.Open,FileAccess.Read);

			int rtfDataLen = Convert.ToInt32(FStrm.Length);
			byte[] btbinData = new byte[rtfDataLen];
			FStrm.Read(btbinData, 0, rtfDataLen);

			// Built once before the branch and added to whichever command runs.
			OleDbParameter Param = new OleDbParameter("@DiaryText",OleDbType.Binary,btbinData.Length,ParameterDirection.Input, false, 0, 0,null ,DataRowVersion.Current, btbinData);

			string selDate = selectDate.ToShortDateString();
			string userName = User_Name.ToLower();

			try
			{
				// OLE DB binds parameters by position, not by name, so each command adds them in
				// the order of its placeholders: text then user for the update, user then text for
				// the insert.
				if(hasEntry==true)
				{
					string cmdText = "update diary set diary_text=@DiaryText where enter_date = '"+selDate+"' and user_name = @UserName";

					OleDbCommand oleCmd = new OleDbCommand(cmdText, conn1);
					oleCmd.Parameters.Add(Param);
					oleCmd.Parameters.Add(new OleDbParameter("@UserName", userName));
					oleCmd.ExecuteNonQuery();
				}
				else 
				{
					// For example, a new day left empty has Text.Length 0 and no row, so no insert
					// happens.
					if(DiaryTextBox.Text.Length > 0)
					{
						string cmdText = "insert into diary(user_name,enter_date,diary_text) values (@UserName,'"+selDate+"', @DiaryText)";

						OleDbCommand oleCmd = new OleDbCommand(cmdText, conn1);
						oleCmd.Parameters.Add(new OleDbParameter("@UserName", userName));
						oleCmd.Parameters.Add(Param);
						oleCmd.ExecuteNonQuery();
					}
				}
				bTextChanged=false;		// saved: 退出 and then closing the window do not save it again
			}
			catch
			{
				ShowError("储存错误！");
			}
			if(FStrm!=null)
				FStrm.Close();
		}

		/// <summary>
		/// DateChanged can fire without the day changing, so the handler acts only on a different
		/// day. It saves first while selectDate still holds the old day, then moves selectDate and
		/// loads the new entry.
		/// </summary>
		private void Calendar_DateChanged(object sender, System.Windows.Forms.DateRangeEventArgs e)
		{
			if (selectDate != Calendar.SelectionStart)
			{
				saveText();
				// This fires TextChanged, but loadText clears bTextChanged again afterwards.
				DiaryTextBox.Text="";
				selectDate = Calendar.SelectionStart;
				loadText();
				initFont();
				DiaryTextBox.Focus();
			}
		}

		/// <summary>
		/// Fills the two combo boxes, which start hidden, with each installed family name and a
		/// fixed list of point sizes.
		/// </summary>
		private void LoadFonts()
		{
			System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection();
			foreach (System.Drawing.FontFamily ff in fonts.Families)
			{ 
				cbbFonts.Items.Add(ff.Name);
			}
			int[] fontSizes={8,9,10,11,12,14,16,18,20,22,24,26,28,36,48,72};
			foreach(int fSize in fontSizes)
			{
				cbbFontSize.Items.Add(fSize.ToString());
			}
		}

		private void writeNote()
		{			
			string note=  "\n\n\t\tJane Doe\n\t\t100 Sample Street\n\t\tSpringfield, ST  00000" ;
			lblThanks.Text+=note;
		}


		/// <summary>
		/// Loads one file picked at random from the folder. A missing folder, a file that is not an
		/// image, or an empty folder all end in the catch and return null; with an empty folder,
		/// Next(0) gives 0 and fi[0] throws.
		/// </summary>
		public Image getRandomImage(string path)
		{
			Image img ;
			try
			{
				System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(path);
				System.IO.FileInfo[] fi = dir.GetFiles();
				System.Random ra = new Random((int)DateTime.Now.Ticks);
				int ri=ra.Next(fi.Length);
				img=Image.FromFile(fi[ri].FullName);
			}
			catch
			{
				img=null;
			}
		
			return img;
		}

		private void showTitleBar()
		{
			// Replaces the designer's caption with a greeting that shows today's date, not the
			// selected date.
			Text="欢迎 "+User_Name+ " 今天是"+DateTime.Today.ToLongDateString()+"";
		}

		private void showCharCount()
		{
			lblCharCount.Text="篇幅长度: "+DiaryTextBox.Text.Length;
		}

		/// <summary>
		/// An empty day gets a 12-point font of the current face, while stored entries keep the
		/// fonts in their RTF. The combo boxes then mirror the font at the caret, which is moved to
		/// the end of the text.
		/// </summary>
		private void initFont()
		{
			if(!hasEntry)
				DiaryTextBox.SelectionFont=new Font(DiaryTextBox.SelectionFont.Name,12);
			cbbFonts.Text=DiaryTextBox.SelectionFont.Name;
			cbbFontSize.Text=DiaryTextBox.SelectionFont.Size.ToString();
			DiaryTextBox.SelectionStart=DiaryTextBox.Text.Length;
			if(dayPic!=null)
				this.lblDay.Image=dayPic;
		}

		/// <summary>
		/// Order matters. The connection must be open before the User dialog, and that dialog must
		/// set User_Name before loadText queries by it. If opening fails, Application.Exit is
		/// called and the rest is skipped.
		/// </summary>
		private void DiaryBook_Load(object sender, System.EventArgs e)
		{
			// Taken from the calendar's initial selection, so the first load and later DateChanged
			// comparisons start from the day shown.
			selectDate = Calendar.SelectionStart;
			try
			{
				conn1.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=MyDiary.dat";
				conn1.Open();
			}
			catch
			{
				ShowError("找不到数据存储库MyDiary.mdb");
				Application.Exit();
				return;
			}
			// Copies the designer font to the caret so initFont reads a defined SelectionFont.
			DiaryTextBox.SelectionFont=DiaryTextBox.Font;
			LoadFonts();

			User user = new User(this);
			user.ShowDialog();      // Get user info
			this.BackgroundImage =  getRandomImage("back");
			writeNote();			
			loadText();            // Load the first display
			showTitleBar();    // show welcome msg
			initFont();
			DiaryTextBox.Focus();
		}

		/// <summary>
		/// If a save already ran and nothing changed since, bTextChanged is false and saveText
		/// returns without writing.
		/// </summary>
		private void DiaryBook_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			saveText();  
			conn1.Close();
		}

		/// <summary>
		/// Only OK applies the font here. Changes made earlier with Apply went through
		/// FontDialog_Apply and stay in place after Cancel.
		/// </summary>
		private void doFont()
		{
			FontDialog.Font=DiaryTextBox.SelectionFont;			
			if ( FontDialog.ShowDialog() == DialogResult.OK )
			{
				DiaryTextBox.SelectionFont=FontDialog.Font;
			}
		}

		private void Font_Click(object sender, System.EventArgs e)
		{
			doFont();
		}



		private void doColor()
		{
			ColorDialog.Color=DiaryTextBox.SelectionColor;
			if ( ColorDialog.ShowDialog() == DialogResult.OK )
				DiaryTextBox.SelectionColor = ColorDialog.Color;
		}

		private void Color_Click(object sender, System.EventArgs e)
		{
			doColor();
		}

		private void menExit_Click(object sender, System.EventArgs e)
		{
			saveText();
			conn1.Close();
			Application.Exit();
		}
		/// <summary>
		/// Exports the box as RTF to the chosen path whatever extension is picked; neither the
		/// database nor bTextChanged is touched.
		/// </summary>
		private void doSaveFile()
		{
			SaveFileDialog saveFile1=new SaveFileDialog();			
			saveFile1.Filter = @"Rich Text(*.rtf)|*.rtf|All file(*.*)|*.*";
			if ( saveFile1.ShowDialog() == DialogResult.OK )
				DiaryTextBox.SaveFile(saveFile1.FileName ); 			
		}

		private void menSaveFile_Click(object sender, System.EventArgs e)
		{
			doSaveFile();
		}

		/// <summary>
		/// Asks before overwriting a non-empty box. Loading replaces the whole text and fires
		/// TextChanged, so the next database save stores the loaded content.
		/// </summary>
		private void doPasteFile()
		{
			if(DiaryTextBox.Text.Length > 0)
				if(!ShowYesNo("这将会抹去本页内容。是否继续？"))
					return;
			OpenFileDialog openFile1=new OpenFileDialog();
			openFile1.Filter = @"Rich Text(*.rtf)|*.rtf|All file(*.*)|*.*";
			if ( openFile1.ShowDialog() == DialogResult.OK )
				DiaryTextBox.LoadFile(openFile1.FileName ); 	
		}

		private void menPasteFile_Click(object sender, System.EventArgs e)
		{
			doPasteFile();
		}


		/// <summary>
		/// A different name after the dialog starts a switch. User_Name is briefly set back to the
		/// old name so saveText stores the entry under its owner, then the new name is restored,
		/// the calendar jumps to today and that entry is loaded. Only the old name is lowercased,
		/// so old name Bob and new name bob compare equal and nothing switches.
		/// </summary>
		private void menUser_Click(object sender, System.EventArgs e)
		{
			string tempName=User_Name;
			User user = new User(this);
			user.ShowDialog(this);      // Get user info
			if(tempName.ToLower() != User_Name)
			{
				string newName=User_Name;
				User_Name=tempName;
				saveText();
				User_Name=newName;
				DiaryTextBox.Text="";
				Calendar.SelectionStart=Calendar.TodayDate;
				selectDate=Calendar.SelectionStart;
				this.BackgroundImage =  getRandomImage("back");
				loadText();            // Load the first display
				showTitleBar();    // show welcome msg
				initFont();
			}
		}

		private void menAbout_Click(object sender, System.EventArgs e)
		{
			ShowInfo("My Diary 编辑 Jane Doe. 11/01/04");   // popup about box
		}

		private void menDelete_Click(object sender, System.EventArgs e)
		{
			if(ShowYesNo("你是否确定删除本日内容?") == true)
			{
				DiaryTextBox.Text="";
				showCharCount();
			}
		}

		/// <summary>
		/// Fires for programmatic changes such as loads as well as for typing.
		/// </summary>
		private void DiaryTextBox_TextChanged(object sender, System.EventArgs e)
		{
			bTextChanged=true;	
			showCharCount();
		}

		/// <summary>
		/// Pastes RTF when the clipboard has it, so formatting survives, and falls back to plain
		/// text otherwise; any exception is shown with its message.
		/// </summary>
		private void menPaste_Click(object sender, System.EventArgs e)
		{
			try 
			{
				DataObject obj = (DataObject)Clipboard.GetDataObject();
				if (obj.GetDataPresent(DataFormats.Rtf))
				{
					string stext = (String)obj.GetData(DataFormats.Rtf);
					if ( !stext.Equals("") )
						DiaryTextBox.SelectedRtf=(stext);
				}
				else if (obj.GetDataPresent(DataFormats.Text))				
				{
					string stext = (String)obj.GetData(DataFormats.Text);
					if ( !stext.Equals("") )
						DiaryTextBox.SelectedText=stext;
				}
			}
			catch (Exception exc)
			{
				ShowError("错误："+exc.Message);
			}
		}

		/// <summary>
		/// An empty SelectedRtf removes the selected text together with its formatting.
		/// </summary>
		private void menDeleteText_Click(object sender, System.EventArgs e)
		{
			DiaryTextBox.SelectedRtf="";
		}

		private void menSelectAll_Click(object sender, System.EventArgs e)
		{
			DiaryTextBox.SelectAll();
		}


		/// <summary>
		/// Settings are created once and handed to the dialog, which edits that same object, so
		/// later print and preview calls see the changes.
		/// </summary>
		private void menPageSetUp_Click(object sender, System.EventArgs e)
		{
			try
			{
				PageSetupDialog pageSetup=new System.Windows.Forms.PageSetupDialog();
				
				if(storedPageSettings==null)
					storedPageSettings = new System.Drawing.Printing.PageSettings();
				pageSetup.PageSettings=storedPageSettings;
				pageSetup.ShowDialog();
			}	
			catch (Exception exc)
			{
				ShowError("制定错误： "+exc.Message);
			}
		}

		/// <summary>
		/// The document gets the plain Text and the box's base Font, not the RTF, so fonts and
		/// colors applied to parts of the text are not passed on.
		/// </summary>
		private void menPrintPreview_Click(object sender, System.EventArgs e)
		{
			try
			{
				string title= "日记: "+User_Name+" 日期: "+selectDate.ToLongDateString()+".";
				StringReader tempText = new StringReader(DiaryTextBox.Text);
				TextPrintDocument doc = new TextPrintDocument(title, tempText, DiaryTextBox.Font);
				
				if(storedPageSettings!=null)
					doc.DefaultPageSettings=storedPageSettings;
				PrintPreviewDialog dialog = new PrintPreviewDialog();
				dialog.Document = doc;
				dialog.ShowDialog();
			}	
			catch (Exception exc)
			{
				ShowError("预视打印错误： "+exc.Message);
			}
		}

		/// <summary>
		/// Built the same way as the preview; printing starts only when the print dialog returns
		/// OK.
		/// </summary>
		private void doPrint()
		{
			string title= "日记: "+User_Name+" 日期: "+selectDate.ToLongDateString()+".";
			StringReader tempText = new StringReader(DiaryTextBox.Text);
			TextPrintDocument doc = new TextPrintDocument(title, tempText, DiaryTextBox.Font);
		
			if(storedPageSettings!=null)
				doc.DefaultPageSettings=storedPageSettings;
			PrintDialog dialog = new PrintDialog();
			dialog.Document = doc;
			DialogResult result=dialog.ShowDialog();
			if(result==DialogResult.OK)
			{
				doc.Print();
			}
		}

		private void menPrint_Click(object sender, System.EventArgs e)
		{
			doPrint();
		}

		/// <summary>
		/// A non-empty selection seeds the search text before SearchForm, in mode 0, edits the
		/// shared fields; an empty search text ends the find.
		/// </summary>
		private void doFind()
		{		
			if(DiaryTextBox.SelectedText.Length > 0 )
				sSearchStr=DiaryTextBox.SelectedText;

			SearchForm searchForm=new SearchForm(this,0);
			searchForm.ShowDialog();

			if(sSearchStr.Equals(""))
				return;

			int searchStart;
			int searchLength;

			if(bSearchDown)
			{
				// A downward search starts after the current selection, so a repeated find steps
				// past the previous match.
				searchStart=DiaryTextBox.SelectionStart+DiaryTextBox.SelectionLength;
				searchLength=DiaryTextBox.Text.Length;
			}
			else
			{
				searchStart=0;
				searchLength=DiaryTextBox.SelectionStart;
			}
			// A selection that differs from the search text limits the search to that selection,
			// while a selection equal to the search text counts as a repeat find.
			if(!DiaryTextBox.SelectedText.Equals("") && !DiaryTextBox.SelectedText.Equals(sSearchStr))
			{
				searchLength=DiaryTextBox.SelectionLength;
				searchStart=DiaryTextBox.SelectionStart;
			}
			RichTextBoxFinds richTextBoxFinds = RichTextBoxFinds.None;
			if ( bMatchCase ) richTextBoxFinds |= RichTextBoxFinds.MatchCase;
			if ( bWholeWord ) richTextBoxFinds |= RichTextBoxFinds.WholeWord;
			// Direction comes from bReverse here; bSearchDown only picks the range.
			if ( bReverse   ) richTextBoxFinds |= RichTextBoxFinds.Reverse;

			// The third argument of Find is an end position, hence start plus length.
			int foundAt=DiaryTextBox.Find(sSearchStr,searchStart, searchStart + searchLength, richTextBoxFinds);
			if(foundAt >= 0)
			{
				DiaryTextBox.SelectionStart=foundAt;
				DiaryTextBox.SelectionLength=sSearchStr.Length;
			}
			else
				ShowInfo("未找到： ["+sSearchStr+"]");
		}

		private void menFind_Click(object sender, System.EventArgs e)
		{
			doFind();
		}

		/// <summary>
		/// SearchForm runs in mode 1. A selection limits the range to itself; otherwise replace-all
		/// covers the whole text, and a single replace searches from the caret downward or from 0
		/// up to the caret. No reverse flag is applied.
		/// </summary>
		private void doReplace()
		{			
			if(DiaryTextBox.SelectedText.Length > 0 )
				sSearchStr=DiaryTextBox.SelectedText;
	
			SearchForm searchReplaceForm=new SearchForm(this,1);
			searchReplaceForm.ShowDialog();
	
			if(sSearchStr.Equals(""))
				return;
			int searchStart;
			int searchLength;

			if(bSearchDown)
			{
				searchStart=DiaryTextBox.SelectionStart;
				searchLength=DiaryTextBox.Text.Length;
			}
			else
			{
				searchStart=0;
				searchLength=DiaryTextBox.SelectionStart;
			}
			if(!DiaryTextBox.SelectedText.Equals(""))
			{
				searchLength=DiaryTextBox.SelectionLength;
				searchStart=DiaryTextBox.SelectionStart;
			}
			else if ( bReplaceAll )
			{
				searchStart=0;
				searchLength=DiaryTextBox.Text.Length;
			}
			RichTextBoxFinds richTextBoxFinds = RichTextBoxFinds.None;
			if ( bMatchCase ) richTextBoxFinds |= RichTextBoxFinds.MatchCase;
			if ( bWholeWord ) richTextBoxFinds |= RichTextBoxFinds.WholeWord;

			// Each replacement shifts later text by the length difference, so searchEnd moves by
			// that amount and the next search starts after the inserted text. For example,
			// replacing cat with tiger in a range ending at 20 with a hit at 5 moves the end to 22
			// and the next start to 10.
			int searchEnd = searchStart + searchLength;

			int replaceCount=0;
			int foundAt=0;
			while ( (foundAt=DiaryTextBox.Find(sSearchStr, searchStart, searchEnd,richTextBoxFinds)) >=0 )			
			{
				DiaryTextBox.SelectionStart=foundAt;
				DiaryTextBox.SelectionLength=sSearchStr.Length;				
				DiaryTextBox.SelectedText=sReplaceStr;
				// The inserted text is left selected, so the last replacement stays highlighted.
				DiaryTextBox.SelectionStart=foundAt;
				DiaryTextBox.SelectionLength=sReplaceStr.Length;	
				searchEnd   = searchEnd + sReplaceStr.Length - sSearchStr.Length;
				searchStart = foundAt + sReplaceStr.Length;
				replaceCount++;
				// A single replace stops after its first hit.
				if(!bReplaceAll)
					break;
			}	
			if(replaceCount == 0)
				ShowInfo("未找到： ["+sSearchStr+"]");
			else
				ShowInfo("替换总数： "+replaceCount);
		}

		private void menReplace_Click(object sender, System.EventArgs e)
		{
			doReplace();
		}

		/// <summary>
		/// Uses the chosen face at the selection's size. Any failure, such as a null SelectionFont
		/// over mixed fonts, leaves the selection as it was.
		/// </summary>
		private void cbbFonts_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				DiaryTextBox.SelectionFont=new Font(this.cbbFonts.Text,DiaryTextBox.SelectionFont.SizeInPoints);
			}
			catch {}
		}

		/// <summary>
		/// Int32.Parse rejects a size with decimals such as 10.5, so that choice changes nothing.
		/// </summary>
		private void cbbFontSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{				
				DiaryTextBox.SelectionFont=new Font(DiaryTextBox.SelectionFont.Name,Int32.Parse(this.cbbFontSize.Text));
			}
			catch {}
		}

		/// <summary>
		/// Mirrors the selection onto the button indices used by toolBar1_ButtonClick: 0 to 2 for
		/// font styles and 3 to 5 for alignment. HorizontalAlignment has Left 0, Right 1 and Center
		/// 2, so Left needs an equality test while the other two test their own value. Buttons 8
		/// and 9 are forced up.
		/// </summary>
		private void setToolBarState()
		{
			Font font=DiaryTextBox.SelectionFont;
			
			toolBar1.Buttons[0].Pushed=font!=null && font.Bold;
			toolBar1.Buttons[1].Pushed=font!=null && font.Underline;
			toolBar1.Buttons[2].Pushed=font!=null && font.Italic;
			toolBar1.Buttons[3].Pushed=(DiaryTextBox.SelectionAlignment == HorizontalAlignment.Left);
			toolBar1.Buttons[4].Pushed=((DiaryTextBox.SelectionAlignment & HorizontalAlignment.Center)!=0);
			toolBar1.Buttons[5].Pushed=((DiaryTextBox.SelectionAlignment & HorizontalAlignment.Right)!=0);
			toolBar1.Buttons[8].Pushed=false;
			toolBar1.Buttons[9].Pushed=false;
		}

		/// <summary>
		/// XOR flips only the given style bit; for example, Bold and Italic XOR Bold leaves Italic.
		/// When SelectionFont is null, nothing changes.
		/// </summary>
		private void toggleFontStyle(FontStyle style)
		{
			if(DiaryTextBox.SelectionFont!=null)
				DiaryTextBox.SelectionFont = new Font(DiaryTextBox.SelectionFont.Name,
					DiaryTextBox.SelectionFont.Size, DiaryTextBox.SelectionFont.Style ^ style);
		}

		/// <summary>
		/// Dispatches on the button's position in toolBar1.Buttons, so reordering the designer's
		/// AddRange changes what each button does; setToolBarState then syncs the pressed states.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			switch (toolBar1.Buttons.IndexOf(e.Button))
			{     
				case 0 :
					toggleFontStyle(FontStyle.Bold);
					break;
				case 1 :
					toggleFontStyle(FontStyle.Underline);
					break;
				case 2 :
					toggleFontStyle(FontStyle.Italic);
					break;
				case 3 :
					DiaryTextBox.SelectionAlignment = HorizontalAlignment.Left;
					break;
				case 4 :
					DiaryTextBox.SelectionAlignment = HorizontalAlignment.Center;
					break;
				case 5 :
					DiaryTextBox.SelectionAlignment = HorizontalAlignment.Right;
					break;
				case 6 :
					doFont();
					break;
				case 7 :
					doColor();
					break;
				case 8 :
					doSaveFile();
					break;
				case 9 :
					doPasteFile();
					break;
				case 10 :
					doFind();
					break;
				case 11 :
					doReplace();
					break;
				case 12 :
					doPrint();
					break;
			}
			setToolBarState();			
		}

		private void DiaryTextBox_SelectionChanged(object sender, System.EventArgs e)
		{
			// Skipped when the selection spans several fonts, because SelectionFont is then null.
			if(DiaryTextBox.SelectionFont!=null)
			{
				Font selFont=DiaryTextBox.SelectionFont;
				cbbFonts.Text=selFont.Name;
				cbbFontSize.Text=selFont.Size.ToString();
				setToolBarState();
			}			
		}
		
		private void trackBar1_ValueChanged(object sender, System.EventArgs e)
		{
			// The track bar runs from 40 to 100, so opacity ranges from 0.4 to 1.0; the cast to
			// double comes first, so 70 gives 0.7 instead of integer 0.
			this.Opacity=(double)trackBar1.Value/100;
		}

		private void menHelpContent_Click(object sender, System.EventArgs e)
		{
			// The help file is looked up in the working directory, like the database file and
			// temp.rtf.
			if(File.Exists("MyDiary.chm"))
			{
				Help.ShowHelp(this, "MyDiary.chm");
			}
			else
				ShowError("未找到帮助文件：MyDiary.chm!");
		}
	}
}
