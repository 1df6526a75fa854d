/*
 * Resizable read-only window for generated assembly code. LoadAsmCode replaces the text with the
 * strings of an ArrayList. A close by the user only hides the form, so the same instance can be
 * shown again.
 */
#region Using directives

using System.Collections;
using System.Windows.Forms;

#endregion

namespace MoWayGui.AuxiliarForms
{
	/// <summary>
	/// Ventana con el código ensamblador generado
	/// </summary>
	public class ShowAsmForm : Form
	{
		#region Atributos

		private TextBox tbAsm;

		#endregion

		#region Constructors

		public ShowAsmForm()
		{
			InitializeComponent();
		}

		#endregion

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.tbAsm = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// tbAsm
			// 
			this.tbAsm.BackColor = System.Drawing.Color.White;
			this.tbAsm.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbAsm.Font = new System.Drawing.Font("Courier New", 9F);
			this.tbAsm.Multiline = true;
			this.tbAsm.Name = "tbAsm";
			this.tbAsm.ReadOnly = true;
			this.tbAsm.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbAsm.TabIndex = 0;
			this.tbAsm.WordWrap = false;
			// 
			// ShowAsmForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(520, 480);
			this.Controls.Add(this.tbAsm);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "ShowAsmForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "     Código ensamblador";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ShowAsmForm_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Métodos

		public void LoadAsmCode(ArrayList lines)
		{
			tbAsm.Lines = (string[])lines.ToArray(typeof(string));
		}

		#endregion

		#region Eventos de los controles

		/// <summary>
		/// La ventana se vuelve a mostrar con cada código generado, así que el usuario sólo la oculta
		/// </summary>
		private void ShowAsmForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Other close reasons, such as application exit, still close the form for real.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}

		#endregion
	}
}
