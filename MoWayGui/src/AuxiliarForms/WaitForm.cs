#region Using directives

using System;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace MoWayGui.AuxiliarForms
{
	/// <summary>
	/// Ventana de espera que vive en su propio hilo mientras otro trabaja
	/// </summary>
	public class WaitForm : Form
	{
		#region Atributos

		private Label lText;

		/// <summary>
		/// Se activa cuando la ventana ya está creada y se le puede pedir que se cierre
		/// </summary>
		private ManualResetEvent loaded = new ManualResetEvent(false);

		#endregion

		#region Constructors

		public WaitForm(string text)
		{
			InitializeComponent();

			lText.Text = text;
		}

		#endregion

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.lText = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lText
			// 
			this.lText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(150)))));
			this.lText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lText.ForeColor = System.Drawing.Color.White;
			this.lText.Name = "lText";
			this.lText.TabIndex = 0;
			this.lText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// WaitForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(250, 60);
			this.ControlBox = false;
			this.Controls.Add(this.lText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "WaitForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.Load += new System.EventHandler(this.WaitForm_Load);
			this.ResumeLayout(false);
		}

		#endregion

		#region Métodos

		/// <summary>
		/// Inicio del hilo de la ventana: la muestra y atiende sus mensajes hasta Stop
		/// </summary>
		public void Start()
		{
			Application.Run(this);
		}

		/// <summary>
		/// Se llama desde otro hilo; espera a que la ventana exista y la cierra en el suyo
		/// </summary>
		public void Stop()
		{
			loaded.WaitOne();
			Invoke(new MethodInvoker(Close));
		}

		#endregion

		#region Eventos de los controles

		private void WaitForm_Load(object sender, EventArgs e)
		{
			loaded.Set();
		}

		#endregion
	}
}
