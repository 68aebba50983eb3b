/*
 * Draws a 30-day biorhythm chart into an off-screen bitmap that the box shows as its Image. The
 * context menu collects a birth date and a target date through DateDialog and then draws the
 * chart. Display uses whatever dates are stored when it runs. Resizing makes a new bitmap and
 * copies across the part of the old picture that still fits.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#pragma warning disable 0219

namespace Biorythm {
	public class BrmBox : PictureBox{
		/// <summary>
		/// hGraph always draws into this bitmap, so it is rebuilt whenever the bitmap is replaced.
		/// </summary>
		Bitmap Canvas = null;
		Graphics hGraph = null;
		/// <summary>
		/// Until set through the dialogs, both dates keep DateTime's default value, which gives an
		/// elapsed span of zero.
		/// </summary>
		DateTime DOB;
		DateTime DOT;
		ContextMenu contextMenu;
		MenuItem miDOB;
		MenuItem miDOT;
		MenuItem miDisplay;

		public BrmBox(){
			this.ClientSize = new Size(320, 320);
			BackColor = SystemColors.Control;
			SizeChanged += new EventHandler(Control_SizeChanged);
			Canvas = new Bitmap(this.Width, this.Height);
			hGraph = Graphics.FromImage(Canvas);
			hGraph.SmoothingMode = SmoothingMode.AntiAlias;
			hGraph.PixelOffsetMode = PixelOffsetMode.HighQuality;

			miDOB = new MenuItem();
			miDOB.Index = 0;
			miDOB.Text = "生年月日入力";
			miDOT = new MenuItem();
			miDOT.Index = 0;
			miDOT.Text = "指定日入力";
			miDisplay = new MenuItem();
			miDisplay.Index = 0;
			miDisplay.Text = "グラフ表示";

			contextMenu = new ContextMenu();
			contextMenu.MenuItems.Add(miDOB);
			contextMenu.MenuItems.Add(miDOT);
			contextMenu.MenuItems.Add(miDisplay);

			ContextMenu = contextMenu;

			miDOB.Click += new EventHandler(SetDOB);
			miDOT.Click += new EventHandler(SetDOT);
			miDisplay.Click += new EventHandler(Display);
		}

		// デストラクタ
		~BrmBox(){
			if (hGraph != null) hGraph.Dispose();
			if (Canvas != null) Canvas.Dispose();
		}

		private void Control_SizeChanged(object sender, EventArgs e){

			Rectangle dRect, sRect;
			Image tImg;

			// A zero width or height would make the Bitmap constructor throw, so the old picture
			// is kept until a real size arrives.
			if (this.Width*this.Height == 0) return;

			tImg = (Bitmap)Canvas.Clone();
			Canvas.Dispose();
			Canvas = new Bitmap(this.Width, this.Height);

			// Both rectangles are the top-left overlap of the old and new sizes, so nothing is
			// scaled: going from 320x320 to 400x200 copies 320x200 pixels.
			if (this.Width > tImg.Width){
				if (this.Height > tImg.Height){
					dRect = new Rectangle(0, 0, tImg.Width, tImg.Height);
					sRect = new Rectangle(0, 0, tImg.Width, tImg.Height);
				}
				else{
					dRect = new Rectangle(0, 0, tImg.Width, this.Height);
					sRect = new Rectangle(0, 0, tImg.Width, this.Height);

				}
			}
			else {
				if (this.Height > tImg.Height){
					dRect = new Rectangle(0, 0, this.Width, tImg.Height);
					sRect = new Rectangle(0, 0, this.Width, tImg.Height);
				}
				else{
					dRect = new Rectangle(0, 0, this.Width, this.Height);
					sRect = new Rectangle(0, 0, this.Width, this.Height);
				}
			}


			// The old Graphics is bound to the disposed bitmap, so a new one is made with the
			// constructor's smoothing settings.
			hGraph.Dispose();
			hGraph = Graphics.FromImage(Canvas);
			hGraph.SmoothingMode = SmoothingMode.AntiAlias;
			hGraph.PixelOffsetMode = PixelOffsetMode.HighQuality;
			hGraph.DrawImage(tImg, dRect, sRect, GraphicsUnit.Pixel);
			Image = Canvas;
			tImg.Dispose();
		}


		public void SetDOB(object sender = null, EventArgs e = null){
			DateDialog dlg = new DateDialog("生年月日を入力してください。");
			if (dlg.ShowDialog() == DialogResult.OK) DOB = dlg.date;
			dlg.Dispose();
		}


		public void SetDOT(object sender = null, EventArgs e = null){
			DateDialog dlg = new DateDialog("バイオリズムを見る年月日を指定してください。");
			if (dlg.ShowDialog() == DialogResult.OK) DOT = dlg.date;
			dlg.Dispose();
		}


		public void Display(object sender = null, EventArgs e = null){
			// Only whole days count, because elapsed.Days drops any time of day.
			TimeSpan elapsed = DOT - DOB;
			int GraphCenter;
			Color orgColor = ForeColor;

			hGraph.Clear(BackColor);
			Brush redBrush = new SolidBrush(Color.Red);
			Brush greenBrush = new SolidBrush(Color.Green);
			Brush blueBrush = new SolidBrush(Color.Blue);
			Brush violetBrush = new SolidBrush(Color.BlueViolet);

			hGraph.DrawString(
				"身体周期(Physical Cycle):",
				SystemFonts.DefaultFont,
				redBrush,
				10.0f, 10.0f,
				new StringFormat(StringFormatFlags.NoWrap)
			);
			hGraph.DrawString(
				"感情周期(Emotional Cycle):",
				SystemFonts.DefaultFont,
				greenBrush,
				10.0f, 30.0f,
				new StringFormat(StringFormatFlags.NoWrap)
			);
			hGraph.DrawString(
				"知性周期(Intellectual Cycle):",
				SystemFonts.DefaultFont,
				blueBrush,
				10.0f, 50.0f,
				new StringFormat(StringFormatFlags.NoWrap)
			);

			// グラフ枠を描画
			hGraph.DrawRectangle(Pens.Black, 10, 80, Width-20, Height-90);
			// This is the midline of the frame, which spans y=80 to Height-10. With Height 320 it
			// is 250/2+70 = 195, halfway between 80 and 310.
			GraphCenter = (Height-70)/2 + 70;
			hGraph.DrawLine(Pens.Black, 10, GraphCenter, Width-10, GraphCenter);

			// 前半分用1日刻みの線を描画
			for(int k=1; k<15; k++){
				// The frame is split into thirty columns. Column 15 is skipped because
				// 10+15*(Width-20)/30 equals Width/2, where the target-date line is drawn.
				hGraph.DrawLine(Pens.Silver, 10+(int)(k*(Width-20)/30.0), 80, 10+(int)(k*(Width-20)/30.0), Height-10);
			}
			// 後半分の1日刻みの線を描画
			for(int k=16; k<30; k++){
				hGraph.DrawLine(Pens.Silver, 10+(int)(k*(Width-20)/30.0), 80, 10+(int)(k*(Width-20)/30.0), Height-10);
			}
			// 当日のラインを描画
			hGraph.DrawLine(Pens.BlueViolet, Width/2, 80, Width/2, Height-10);
			hGraph.DrawString(
				DOT.ToString("yyyy年MM月dd日"),
				SystemFonts.DefaultFont,
				violetBrush,
				Width/2-40, 64,
				new StringFormat(StringFormatFlags.NoWrap)
			);


			int prevX, prevP, prevE, prevI, currX;
			string semP="", semE="", semI="";
			double k0;
			int curP, curE, curI;
			prevX = prevP = prevE = prevI = 0;

			// 30日分のバイオリズムを描画
			for(double k=0; k<30; k+=0.1){
				// k0 is the day offset from birth; at the center step k = 15, it equals
				// elapsed.Days.
				k0 = elapsed.Days + k - 15;
				currX = 10+(int)(k*(Width-20)/30.0);
				// The periods are 23, 28 and 33 days. The amplitude (Height-100)/2 leaves 5 pixels
				// to each frame edge, and the sine is negated because screen y grows downward.
				curP = (int)(-Math.Sin(2.0*Math.PI*k0/23.0)*(Height-100)/2.0) + GraphCenter;
				curE = (int)(-Math.Sin(2.0*Math.PI*k0/28.0)*(Height-100)/2.0) + GraphCenter;
				curI = (int)(-Math.Sin(2.0*Math.PI*k0/33.0)*(Height-100)/2.0) + GraphCenter;


				// k accumulates rounding error in its 0.1 steps, so it is rounded to find the
				// target-date step (k = 15) that the labels describe.
				if(Math.Round(k*10)==150){
					// Since values are truncated to whole pixels, the "on the line" case covers a
					// small band around each zero crossing.
					if(curP < GraphCenter) semP = "高調期";
					else if (curP == GraphCenter) semP = "不安定日";
					else semP = "低調期";

					if(curE < GraphCenter) semE = "高調期";
					else if (curE == GraphCenter) semE = "不安定日";
					else semE = "低調期";

					if(curI < GraphCenter) semI = "高調期";
					else if (curI == GraphCenter) semI = "不安定日";
					else semI = "低調期";
				}


				// The first sample only sets the previous point; after that, each step joins the
				// previous point to the current one.
				if(k>0){
					hGraph.DrawLine(Pens.Red, prevX, prevP, currX, curP);
					hGraph.DrawLine(Pens.Green, prevX, prevE, currX, curE);
					hGraph.DrawLine(Pens.Blue, prevX, prevI, currX, curI);
				}
				prevX = currX;
				prevP = curP;
				prevE = curE;
				prevI = curI;
			}


			// The phase labels go at x=160, beside the legend texts at the same y positions 10, 30
			// and 50.
			hGraph.DrawString(
				semP,
				SystemFonts.DefaultFont,
				redBrush,
				160,10,
				new StringFormat(StringFormatFlags.NoWrap)
			);
			hGraph.DrawString(
				semE,
				SystemFonts.DefaultFont,
				greenBrush,
				160,30,
				new StringFormat(StringFormatFlags.NoWrap)
			);
			hGraph.DrawString(
				semI,
				SystemFonts.DefaultFont,
				blueBrush,
				160,50,
				new StringFormat(StringFormatFlags.NoWrap)
			);

			Image = Canvas;
			redBrush.Dispose();
			greenBrush.Dispose();
			blueBrush.Dispose();
			violetBrush.Dispose();
			ForeColor = orgColor;
		}
	}
}
