#region Using directives

using System.Windows.Forms;
using MoWayGui.Boxes;

#endregion

namespace MoWayGui
{
	/// <summary>
	/// Ventana principal del programa
	/// </summary>
	public class MainForm : Form
	{
		#region Atributos

		private ToolsBox toolsBox;

		#endregion

		#region Constructors

		public MainForm()
		{
			InitializeComponent();
		}

		#endregion

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.toolsBox = new MoWayGui.Boxes.ToolsBox();
			this.SuspendLayout();
			// 
			// toolsBox
			// 
			this.toolsBox.Location = new System.Drawing.Point(5, 5);
			this.toolsBox.Name = "toolsBox";
			this.toolsBox.Size = new System.Drawing.Size(150, 260);
			this.toolsBox.TabIndex = 0;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.Add(this.toolsBox);
			this.Name = "MainForm";
			this.Text = "Diagramas de flujo";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
