#region Using directives

using System.Collections;
using System.Windows.Forms;
using CodeGenerator;

#endregion

namespace MoWayGui.AuxiliarForms
{
	/// <summary>
	/// Ventana con los errores y avisos de la comprobación de los diagramas
	/// </summary>
	public class ShowErrorsForm : Form
	{
		#region Atributos

		private ListBox lbErrors;

		#endregion

		#region Constructors

		public ShowErrorsForm()
		{
			InitializeComponent();
		}

		#endregion

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.lbErrors = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// lbErrors
			// 
			this.lbErrors.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbErrors.FormattingEnabled = true;
			this.lbErrors.HorizontalScrollbar = true;
			this.lbErrors.Name = "lbErrors";
			this.lbErrors.TabIndex = 0;
			// 
			// ShowErrorsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(520, 200);
			this.Controls.Add(this.lbErrors);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "ShowErrorsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "     Comprobación de los diagramas";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ShowErrorsForm_FormClosing);
			this.ResumeLayout(false);
		}

		#endregion

		#region Métodos

		/// <summary>
		/// Sustituye la lista por los errores dados. El nombre no se muestra: WorkBox pasa siempre
		/// "Prueba1".
		/// </summary>
		public void UpdateErrors(string name, ArrayList errors)
		{
			lbErrors.Items.Clear();
			foreach (DiagramError error in errors)
				lbErrors.Items.Add((error.ErrorType == ErrorType.Error ? "Error" : "Aviso") + " en " + error.DiagramName + " (columna " + (error.Location.X + 1) + ", fila " + (error.Location.Y + 1) + "): " + error.Description);

			if (errors.Count == 0)
				lbErrors.Items.Add("No se han encontrado errores");
		}

		#endregion

		#region Eventos de los controles

		/// <summary>
		/// La ventana se vuelve a mostrar en cada comprobación, así que el usuario sólo la oculta
		/// </summary>
		private void ShowErrorsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}

		#endregion
	}
}
