#region Using directives

using System.Drawing;

#endregion

namespace MoWayGui.Boxes
{
	/// <summary>
	/// Clase que construye los fondos de las cajas
	/// </summary>
	internal abstract class BackGround
	{
		#region Metodoso

		/// <summary>
		/// Simple method to create a background image
		/// </summary>
		/// <param name="width">Background width</param>
		/// <param name="height">Background height</param>
		/// <param name="cUp">First gradient color, from top</param>
		/// <param name="cDown">Second gradient color, from bottom</param>
		/// <returns>The background image</returns>
		public static Bitmap GetBackgroundImage(int width, int height, Color cUp, Color cDown)
		{
			// Border colour matches the title label's background (0, 70, 150), so the title seems
			// to sit on the frame.
			Brush bDark = new SolidBrush(Color.FromArgb(0, 70, 150));
			Brush bLight = new SolidBrush(Color.FromArgb(247, 247, 247));
			Brush bUp = new SolidBrush(cUp), bDown = new SolidBrush(cDown);

			Bitmap bmBackgroud = new Bitmap(width, height);
			Graphics grBackgroud = Graphics.FromImage(bmBackgroud);

			// The two strips fill the corners outside the rounded ellipses, so with 150x260 the
			// top 15 px take cUp and the bottom 15 px take cDown.
			grBackgroud.FillRectangle(bUp, new Rectangle(0, 0, width, 15));
			// The height argument goes past the bitmap's bottom edge; drawing is clipped to the
			// bitmap.
			grBackgroud.FillRectangle(bDown, new Rectangle(0, height - 15, width, height));

			// Four 30 px circles give rounded corners of radius 15, which is why both rectangles
			// below are inset by 15.
			grBackgroud.FillEllipse(bDark, 0, 0, 30, 30);
			grBackgroud.FillEllipse(bDark, 0, height - 30, 30, 30);
			grBackgroud.FillEllipse(bDark, width - 30, 0, 30, 30);
			grBackgroud.FillEllipse(bDark, width - 30, height - 30, 30, 30);

			// Two overlapping rectangles fill the area between the corner circles, forming the
			// dark rounded panel.
			grBackgroud.FillRectangle(bDark, 15, 0, width - 30, height);
			grBackgroud.FillRectangle(bDark, 0, 15, width, height - 30);

			// The inner light panel starts at y=20, leaving a taller dark band at the top as a
			// title bar, and a 1 px dark border on the sides.
			grBackgroud.FillEllipse(bLight, 1, 20, 30, 30);
			grBackgroud.FillEllipse(bLight, 1, height - 33, 30, 30);
			grBackgroud.FillEllipse(bLight, width - 31, 20, 30, 30);
			grBackgroud.FillEllipse(bLight, width - 31, height - 33, 30, 30);

			grBackgroud.FillRectangle(bLight, 16, 20, width - 32, height - 23);
			// With height 260 this spans y=35 to 240 and width 148, joining the lower circles at
			// y=227 and the top ones at y=20.
			grBackgroud.FillRectangle(bLight, 1, 35, width - 2, height - 55);

			grBackgroud.Dispose();
			bDark.Dispose();
			bLight.Dispose();
			bUp.Dispose();
			bDown.Dispose();

			return bmBackgroud;
		} 

		#endregion
	}
}
