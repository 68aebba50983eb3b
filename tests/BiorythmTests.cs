using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Biorythm;
using Xunit;

public class BiorythmTests
{
	static readonly DateTime Birth = new DateTime(2000, 1, 1);

	// A Form with a BrmBox filling its 320x320 client area, as the example joins them.
	static BrmBox NewBox(out Form form){
		form = new Form();
		form.ClientSize = new Size(320, 320);
		BrmBox box = new BrmBox{ Dock = DockStyle.Fill };
		form.Controls.Add(box);
		return box;
	}

	// Opens a date dialog through open() and answers it with date, by OK or Cancel.
	static void Answer(Action open, DateTime date, string button = "OK"){
		Timer timer = new Timer{ Interval = 50 };
		timer.Tick += (s, e) => {
			Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "日付入力");
			ComboBox[] lists = dlg == null ? new ComboBox[0] : dlg.Controls.OfType<ComboBox>().ToArray();
			if (lists.Length < 3) return;
			timer.Stop();
			lists[0].Text = date.ToString("yyyy");
			lists[1].Text = date.ToString("MM");
			lists[2].Text = date.ToString("dd");
			dlg.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
		};
		timer.Start();
		open();
		timer.Dispose();
	}

	// The mean row of the red curve's pixels in column x of the drawn Image.
	static double RedRow(BrmBox box, int x){
		Bitmap image = (Bitmap)box.Image;
		var rows = Enumerable.Range(80, 230).Where(y => {
			Color c = image.GetPixel(x, y);
			return c.R > 150 && c.G < 100 && c.B < 100;
		}).ToArray();
		Assert.NotEmpty(rows);
		return rows.Average();
	}

	[Theory]
	[InlineData(23 * 400, 195)]	// whole periods: on the midline
	[InlineData(6, 86)]	// a quarter period: near the peak
	public void PhysicalCurveAtTheTargetDate(int days, int row){
		BrmBox box = NewBox(out Form form);
		Answer(() => box.SetDOB(), Birth);
		Answer(() => box.SetDOT(), Birth.AddDays(days));
		box.Display();
		// The target-date step (k just below 15 after its 0.1 steps) is drawn at x = 10 + 149.
		Assert.InRange(RedRow(box, 159), row - 1.5, row + 1.5);
		form.Dispose();
	}

	[Fact]
	public void CancelKeepsTheEarlierDate(){
		BrmBox box = NewBox(out Form form);
		Answer(() => box.SetDOB(), Birth);
		Answer(() => box.SetDOB(), Birth.AddDays(-6), "Cancel");
		Answer(() => box.SetDOT(), Birth.AddDays(23 * 400));
		box.Display();
		Assert.InRange(RedRow(box, 159), 193.5, 196.5);
		form.Dispose();
	}

	[Fact]
	public void ResizeKeepsTheDrawnTopLeftPart(){
		BrmBox box = NewBox(out Form form);
		box.Display();
		Bitmap before = new Bitmap(box.Image);
		form.ClientSize = new Size(400, 300);
		Bitmap after = (Bitmap)box.Image;
		Assert.Equal(new Size(400, 300), after.Size);
		for (int y = 0; y < 300; y += 7)
			for (int x = 0; x < 320; x += 7)
				Assert.Equal(before.GetPixel(x, y), after.GetPixel(x, y));
		form.Dispose();
	}
}
