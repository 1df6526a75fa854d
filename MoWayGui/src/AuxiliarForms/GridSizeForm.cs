/*
 * Dialog for the diagram grid's column and row counts. The constructor bounds both spinners from
 * below by the minimum size. NewSize returns the chosen values, cast to int, as a Size.
 */
#region Using directives

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace MoWayGui.AuxiliarForms
{
	/// <summary>
	/// Pide el número de columnas y filas de la rejilla del diagrama
	/// </summary>
	public class GridSizeForm : Form
	{
		#region Atributos

		private Label lColumns;
		private Label lRows;
		private NumericUpDown nudColumns;
		private NumericUpDown nudRows;
		private Button bAccept;
		private Button bCancel;

		#endregion

		#region Constructors

		/// <summary>
		/// La rejilla no puede ser menor que la mínima, que es la que ocupan los elementos
		/// </summary>
		public GridSizeForm(Size current, Size minimum)
		{
			InitializeComponent();

			nudColumns.Minimum = minimum.Width;
			nudRows.Minimum = minimum.Height;
			// Each value must lie between the spinner's Minimum and Maximum, or NumericUpDown
			// throws; Maximum keeps its default of 100.
			nudColumns.Value = current.Width;
			nudRows.Value = current.Height;
		}

		#endregion

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.lColumns = new System.Windows.Forms.Label();
			this.lRows = new System.Windows.Forms.Label();
			this.nudColumns = new System.Windows.Forms.NumericUpDown();
			this.nudRows = new System.Windows.Forms.NumericUpDown();
			this.bAccept = new System.Windows.Forms.Button();
			this.bCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nudColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRows)).BeginInit();
			this.SuspendLayout();
			// 
			// lColumns
			// 
			this.lColumns.AutoSize = true;
			this.lColumns.Location = new System.Drawing.Point(12, 17);
			this.lColumns.Name = "lColumns";
			this.lColumns.Size = new System.Drawing.Size(53, 13);
			this.lColumns.TabIndex = 0;
			this.lColumns.Text = "Columnas";
			// 
			// lRows
			// 
			this.lRows.AutoSize = true;
			this.lRows.Location = new System.Drawing.Point(12, 43);
			this.lRows.Name = "lRows";
			this.lRows.Size = new System.Drawing.Size(29, 13);
			this.lRows.TabIndex = 2;
			this.lRows.Text = "Filas";
			// 
			// nudColumns
			// 
			this.nudColumns.Location = new System.Drawing.Point(110, 15);
			this.nudColumns.Name = "nudColumns";
			this.nudColumns.Size = new System.Drawing.Size(75, 20);
			this.nudColumns.TabIndex = 1;
			// 
			// nudRows
			// 
			this.nudRows.Location = new System.Drawing.Point(110, 41);
			this.nudRows.Name = "nudRows";
			this.nudRows.Size = new System.Drawing.Size(75, 20);
			this.nudRows.TabIndex = 3;
			// 
			// bAccept
			// 
			this.bAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bAccept.Location = new System.Drawing.Point(15, 75);
			this.bAccept.Name = "bAccept";
			this.bAccept.Size = new System.Drawing.Size(75, 23);
			this.bAccept.TabIndex = 4;
			this.bAccept.Text = "Aceptar";
			this.bAccept.UseVisualStyleBackColor = true;
			// 
			// bCancel
			// 
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Location = new System.Drawing.Point(110, 75);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(75, 23);
			this.bCancel.TabIndex = 5;
			this.bCancel.Text = "Cancelar";
			this.bCancel.UseVisualStyleBackColor = true;
			// 
			// GridSizeForm
			// 
			this.AcceptButton = this.bAccept;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bCancel;
			this.ClientSize = new System.Drawing.Size(200, 125);
			this.ControlBox = false;
			this.Controls.Add(this.lColumns);
			this.Controls.Add(this.nudColumns);
			this.Controls.Add(this.lRows);
			this.Controls.Add(this.nudRows);
			this.Controls.Add(this.bAccept);
			this.Controls.Add(this.bCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "GridSizeForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "     Tamaño de la rejilla";
			((System.ComponentModel.ISupportInitialize)(this.nudColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRows)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Propiedades

		public Size NewSize
		{
			get { return new Size((int)nudColumns.Value, (int)nudRows.Value); }
		}

		#endregion
	}
}
