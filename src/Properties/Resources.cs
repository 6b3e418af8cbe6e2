using System;
using System.Drawing;
using System.Resources;

namespace GraEditor.Properties
{
	/// <summary>
	/// Strongly typed access to the bitmaps of Resources.resx.
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan =
			new ResourceManager("GraEditor.Properties.Resources", typeof(Resources).Assembly);

		/// <summary>
		/// Cursor of the line, arrow and polyline tools.
		/// </summary>
		internal static Bitmap pen
		{
			get { return (Bitmap)resourceMan.GetObject("pen"); }
		}

		/// <summary>
		/// Cursor of the eraser.
		/// </summary>
		internal static Bitmap draw_2562
		{
			get { return (Bitmap)resourceMan.GetObject("draw_2562"); }
		}

		/// <summary>
		/// Cursor of the pencil.
		/// </summary>
		internal static Bitmap Freehand
		{
			get { return (Bitmap)resourceMan.GetObject("Freehand"); }
		}

		/// <summary>
		/// Cursor of the hand tool.
		/// </summary>
		internal static Bitmap hand_48
		{
			get { return (Bitmap)resourceMan.GetObject("hand_48"); }
		}
	}
}
