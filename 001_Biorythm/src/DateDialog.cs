/*
 * Modal date picker: the caller passes a prompt and, once ShowDialog returns OK, reads the chosen
 * day from date. The controls are built in the Load handler, where the heights of the auto-sized
 * labels set the vertical layout. OK joins the year, month and day texts and parses them. If they
 * do not form a real date, an error is shown and the dialog closes without an OK result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

#pragma warning disable 0219

namespace Biorythm {
	class DateDialog : Form {
		/// <summary>
		/// This is set only by a successful parse in OkButton_Click.
		/// </summary>
		private DateTime _date;
		private string message;
		ComboBox yyList;
		ComboBox mmList;
		ComboBox ddList;
		Button OkBtn;
		Button CancelBtn;

		public DateTime date{
			get{ return _date; }
		}

		public DateDialog(string str){
			message = str;
			Text = "日付入力";
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Size = new Size(240, 200);
			this.Load += new EventHandler(Dlg_Load);
		}


		private void Dlg_Load(object sender, System.EventArgs e){
			Label msgLbl = new Label();
			msgLbl.Location = new Point(10, 10);
			msgLbl.AutoSize = true;
			msgLbl.Text = message;
			this.Controls.Add(msgLbl);

			// 西暦年拘束Label作成
			Label yyLbl = new Label();
			// Each row sits below the heights of the rows above it plus 10 pixels of spacing per
			// row.
			yyLbl.Location = new Point(10 , msgLbl.Height + 20);
			yyLbl.AutoSize = true;
			yyLbl.Text = "年（西暦）";
			this.Controls.Add(yyLbl);

			// 年拘束ComboBox作成
			yyList = new ComboBox();
			yyList.Location = new Point(yyLbl.Width + 20, msgLbl.Height + 20);
			// Years are listed newest first, from the current year down to 1923.
			for(int k=System.DateTime.Today.Year; k>=1923; k--) yyList.Items.Add(k.ToString("D4"));
			this.Controls.Add(yyList);


			// 月拘束Label作成
			Label mmLbl = new Label();
			mmLbl.Location = new Point(10 , msgLbl.Height + yyLbl.Height + 30);
			mmLbl.AutoSize = true;
			mmLbl.Text = "月";
			this.Controls.Add(mmLbl);

			// 月拘束ComboBox作成
			mmList = new ComboBox();
			mmList.Location = new Point(yyLbl.Width + 20, msgLbl.Height + yyList.Height + 30);
			for(int k=1; k<=12; k++) mmList.Items.Add(k.ToString("D2"));
			this.Controls.Add(mmList); 


			// 日拘束Label作成
			Label ddLbl = new Label();
			ddLbl.Location = new Point(10 , msgLbl.Height + yyLbl.Height + mmLbl.Height + 40);
			ddLbl.AutoSize = true;
			ddLbl.Text = "日";
			this.Controls.Add(ddLbl);

			// 日拘束ComboBox作成
			ddList = new ComboBox();
			ddList.Location = new Point(yyLbl.Width + 20, msgLbl.Height + yyList.Height + mmList.Height + 40);
			// All 31 days are offered for every month, so a date such as 02/30 is only rejected
			// when OK parses it.
			for(int k=1; k<=31; k++) ddList.Items.Add(k.ToString("D2"));
			this.Controls.Add(ddList);

			// キャンセルボタンを作成
			CancelBtn = new Button();
			CancelBtn.Location = new Point(10, ClientSize.Height - CancelBtn.Height - 10);
			CancelBtn.Text = "Cancel";
			CancelBtn.AutoSize = true;
			CancelBtn.Click += new EventHandler(CancelButton_Click);
			this.Controls.Add(CancelBtn);

			// OKボタンを作成
			OkBtn = new Button();
			// This uses the button's default size, since AutoSize is set only afterwards.
			OkBtn.Location = new Point(ClientSize.Width - OkBtn.Width - 10, ClientSize.Height - OkBtn.Height - 10);
			OkBtn.Text = "OK";
			OkBtn.AutoSize = true;
			OkBtn.Click += new EventHandler(OkButton_Click);
			this.Controls.Add(OkBtn);

			// Enter presses OK and Esc presses Cancel.
			AcceptButton = OkBtn;
			CancelButton = CancelBtn;
		}


		private void OkButton_Click(object sender, System.EventArgs e){
			try{
				// This builds a string such as "2000/04/01" and parses it with the current
				// culture. Empty or typed-in texts that are not a date also land in the catch.
				_date = DateTime.Parse(yyList.Text+"/"+mmList.Text+"/"+ddList.Text);
			}catch{
				MessageBox.Show("選択された日付が不正です", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Any result other than OK makes SetDOB and SetDOT keep their previous date.
				this.DialogResult = DialogResult.None;
				this.Close();
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
			return;
		}


		private void CancelButton_Click(object sender, System.EventArgs e){
			this.DialogResult = DialogResult.Cancel;
			this.Close();
			return;
		}
	}
}
