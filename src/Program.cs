using System;
using System.Drawing;
using System.Windows.Forms;

namespace GraEditor
{
	static class Program
	{
		/// <summary>
		/// Optional arguments, in the host's place: the file of the original drawing, then the path
		/// the explanation picture is saved to.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			frmMain frm = new frmMain();
			if (args.Length > 0)
			{
				frm.SourceBitmapFilePath = args[0];
				frm.SourceBitmap = new Bitmap(args[0]);
			}
			if (args.Length > 1)
				frm.EplainBitmapFilePath = args[1];
			Application.Run(frm);
		}
	}
}
