/*
 * A modal dialog that takes the DiaryBook's search settings. The constructor copies them into the
 * controls and clears the search text, and only the OK handler copies the controls back. Mode 0
 * hides the replace fields and retitles the form; any other mode keeps them and the designer's
 * title.
 */
using System;
using System.Windows.Forms;

namespace MyDiary
{
	/// <summary>
	/// Find (mode 0) and replace (mode 1) dialog: hands its fields to the DiaryBook's
	/// search and replace parameters; cancelled, it leaves sSearchStr empty.
	/// </summary>
	public class SearchForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblSearch;
		private System.Windows.Forms.TextBox txtSearch;
		private System.Windows.Forms.Label lblReplace;
		private System.Windows.Forms.TextBox txtReplace;
		private System.Windows.Forms.CheckBox chkMatchCase;
		private System.Windows.Forms.CheckBox chkWholeWord;
		private System.Windows.Forms.CheckBox chkReplaceAll;
		private System.Windows.Forms.RadioButton rbUp;
		private System.Windows.Forms.RadioButton rbDown;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private DiaryBook diaryBook;

		public SearchForm(DiaryBook diaryBook, int mode)
		{
			InitializeComponent();
			this.diaryBook = diaryBook;
			txtSearch.Text = diaryBook.sSearchStr;
			diaryBook.sSearchStr = "";	// only OK hands a search text back
			txtReplace.Text = diaryBook.sReplaceStr;
			chkMatchCase.Checked = diaryBook.bMatchCase;
			chkWholeWord.Checked = diaryBook.bWholeWord;
			chkReplaceAll.Checked = diaryBook.bReplaceAll;
			// One flag drives both radio buttons, so exactly one of them starts checked.
			rbDown.Checked = diaryBook.bSearchDown;
			rbUp.Checked = !diaryBook.bSearchDown;
			if (mode == 0)
			{
				this.Text = "寻找";
				lblReplace.Visible = false;
				txtReplace.Visible = false;
				chkReplaceAll.Visible = false;
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblSearch = new System.Windows.Forms.Label();
			this.txtSearch = new System.Windows.Forms.TextBox();
			this.lblReplace = new System.Windows.Forms.Label();
			this.txtReplace = new System.Windows.Forms.TextBox();
			this.chkMatchCase = new System.Windows.Forms.CheckBox();
			this.chkWholeWord = new System.Windows.Forms.CheckBox();
			this.chkReplaceAll = new System.Windows.Forms.CheckBox();
			this.rbUp = new System.Windows.Forms.RadioButton();
			this.rbDown = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblSearch
			// 
			this.lblSearch.Location = new System.Drawing.Point(16, 16);
			this.lblSearch.Name = "lblSearch";
			this.lblSearch.Size = new System.Drawing.Size(72, 20);
			this.lblSearch.TabIndex = 0;
			this.lblSearch.Text = "寻找内容：";
			// 
			// txtSearch
			// 
			this.txtSearch.Location = new System.Drawing.Point(88, 14);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new System.Drawing.Size(200, 20);
			this.txtSearch.TabIndex = 1;
			// 
			// lblReplace
			// 
			this.lblReplace.Location = new System.Drawing.Point(16, 44);
			this.lblReplace.Name = "lblReplace";
			this.lblReplace.Size = new System.Drawing.Size(72, 20);
			this.lblReplace.TabIndex = 2;
			this.lblReplace.Text = "代替为：";
			// 
			// txtReplace
			// 
			this.txtReplace.Location = new System.Drawing.Point(88, 42);
			this.txtReplace.Name = "txtReplace";
			this.txtReplace.Size = new System.Drawing.Size(200, 20);
			this.txtReplace.TabIndex = 3;
			// 
			// chkMatchCase
			// 
			this.chkMatchCase.Location = new System.Drawing.Point(16, 72);
			this.chkMatchCase.Name = "chkMatchCase";
			this.chkMatchCase.Size = new System.Drawing.Size(96, 24);
			this.chkMatchCase.TabIndex = 4;
			this.chkMatchCase.Text = "区分大小写";
			// 
			// chkWholeWord
			// 
			this.chkWholeWord.Location = new System.Drawing.Point(16, 96);
			this.chkWholeWord.Name = "chkWholeWord";
			this.chkWholeWord.Size = new System.Drawing.Size(96, 24);
			this.chkWholeWord.TabIndex = 5;
			this.chkWholeWord.Text = "全字匹配";
			// 
			// chkReplaceAll
			// 
			this.chkReplaceAll.Location = new System.Drawing.Point(16, 120);
			this.chkReplaceAll.Name = "chkReplaceAll";
			this.chkReplaceAll.Size = new System.Drawing.Size(96, 24);
			this.chkReplaceAll.TabIndex = 6;
			this.chkReplaceAll.Text = "全部代替";
			// 
			// rbUp
			// 
			this.rbUp.Location = new System.Drawing.Point(128, 72);
			this.rbUp.Name = "rbUp";
			this.rbUp.Size = new System.Drawing.Size(64, 24);
			this.rbUp.TabIndex = 7;
			this.rbUp.Text = "向上";
			// 
			// rbDown
			// 
			this.rbDown.Location = new System.Drawing.Point(128, 96);
			this.rbDown.Name = "rbDown";
			this.rbDown.Size = new System.Drawing.Size(64, 24);
			this.rbDown.TabIndex = 8;
			this.rbDown.Text = "向下";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(213, 72);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 9;
			this.btnOK.Text = "确定";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(213, 104);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "取消";
			// 
			// SearchForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(304, 152);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.rbDown);
			this.Controls.Add(this.rbUp);
			this.Controls.Add(this.chkReplaceAll);
			this.Controls.Add(this.chkWholeWord);
			this.Controls.Add(this.chkMatchCase);
			this.Controls.Add(this.txtReplace);
			this.Controls.Add(this.lblReplace);
			this.Controls.Add(this.txtSearch);
			this.Controls.Add(this.lblSearch);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SearchForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "代替";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Writes every control back, with bReverse taken from rbUp so it is the opposite of
		/// bSearchDown. Setting DialogResult closes the modal dialog. Cancel has no handler and
		/// closes through its own DialogResult, so nothing is written.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			diaryBook.sSearchStr = txtSearch.Text;
			diaryBook.sReplaceStr = txtReplace.Text;
			diaryBook.bMatchCase = chkMatchCase.Checked;
			diaryBook.bWholeWord = chkWholeWord.Checked;
			diaryBook.bReplaceAll = chkReplaceAll.Checked;
			diaryBook.bSearchDown = rbDown.Checked;
			diaryBook.bReverse = rbUp.Checked;
			this.DialogResult = DialogResult.OK;
		}
	}
}
