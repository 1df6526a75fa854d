/*
 * Dialog that reads the name of a new variable. Accept checks the name with
 * Diagram.CheckVariableName and then against the variables list. On a failure it shows an error
 * box and keeps the form open. Only a name passing both checks closes with OK, and Variable
 * returns the typed text. No existing name is exempt from the duplicate check.
 */
#region Using directives

using System;
using System.Collections;
using System.Windows.Forms;
using Diagrams;
using Properties.AuxiliarForms;

#endregion

namespace MoWayGui.AuxiliarForms
{
	/// <summary>
	/// Pide el nombre de una variable nueva
	/// </summary>
	public class AddVariableForm : Form
	{
		#region Atributos

		private Label lName;
		private TextBox tbName;
		private Button bAccept;
		private Button bCancel;

		/// <summary>
		/// Variables ya creadas
		/// </summary>
		private ArrayList variables;

		#endregion

		#region Constructors

		public AddVariableForm(ArrayList variables)
		{
			InitializeComponent();

			this.variables = variables;
		}

		#endregion

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.lName = new System.Windows.Forms.Label();
			this.tbName = new System.Windows.Forms.TextBox();
			this.bAccept = new System.Windows.Forms.Button();
			this.bCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lName
			// 
			this.lName.AutoSize = true;
			this.lName.Location = new System.Drawing.Point(12, 12);
			this.lName.Name = "lName";
			this.lName.Size = new System.Drawing.Size(104, 13);
			this.lName.TabIndex = 0;
			this.lName.Text = "Nombre de la variable";
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(15, 30);
			this.tbName.MaxLength = 15;
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(170, 20);
			this.tbName.TabIndex = 1;
			// 
			// bAccept
			// 
			this.bAccept.Location = new System.Drawing.Point(15, 60);
			this.bAccept.Name = "bAccept";
			this.bAccept.Size = new System.Drawing.Size(75, 23);
			this.bAccept.TabIndex = 2;
			this.bAccept.Text = "Aceptar";
			this.bAccept.UseVisualStyleBackColor = true;
			this.bAccept.Click += new System.EventHandler(this.bAccept_Click);
			// 
			// bCancel
			// 
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Location = new System.Drawing.Point(110, 60);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(75, 23);
			this.bCancel.TabIndex = 3;
			this.bCancel.Text = "Cancelar";
			this.bCancel.UseVisualStyleBackColor = true;
			// 
			// AddVariableForm
			// 
			this.AcceptButton = this.bAccept;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bCancel;
			this.ClientSize = new System.Drawing.Size(200, 110);
			this.ControlBox = false;
			this.Controls.Add(this.lName);
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.bAccept);
			this.Controls.Add(this.bCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "AddVariableForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "     Variable";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Propiedades

		public string Variable
		{
			get { return tbName.Text; }
		}

		#endregion

		#region Eventos de los controles

		/// <summary>
		/// Sólo cierra con OK si el nombre es válido y no lo usa otra variable
		/// </summary>
		private void bAccept_Click(object sender, EventArgs e)
		{
			MessageForm messageForm;

			if (!Diagram.CheckVariableName(tbName.Text))
			{
				messageForm = new MessageForm("El nombre de la variable es incorrecto.\r\nDebe tener de 4 a 15 letras, números o '_'.", "Error", MessageFormIcon.Error);
				messageForm.ShowDialog();
			}
			else if (variables.Contains(tbName.Text))
			{
				messageForm = new MessageForm("El nombre de la variable es incorrecto.\r\nEl nombre está asignado a otra variable.", "Error", MessageFormIcon.Error);
				messageForm.ShowDialog();
			}
			else
			{
				// This is the only path that reports success; Cancel gets its result from the
				// button's DialogResult.
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		#endregion
	}
}
