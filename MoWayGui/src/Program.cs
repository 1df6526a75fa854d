#region Using directives

using System;
using System.Windows.Forms;

#endregion

namespace MoWayGui
{
	/// <summary>
	/// Punto de entrada del programa
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MainForm());
		}
	}
}
