/*
 * Opens a 320 by 320 window titled Biorythm whose whole client area is one docked BrmBox control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Biorythm {
	static class Program {
		[STAThread]
		static void Main(){
			Form form = new Form();
			form.Text = "Biorythm";
			form.ClientSize = new Size(320, 320);
			form.Controls.Add(new BrmBox{ Dock = DockStyle.Fill });
			Application.Run(form);
		}
	}
}
