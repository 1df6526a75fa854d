/*
 * Edits a comparison condition made of a first variable, one of six operators and a second operand
 * that is either another variable or a constant from 0 to 255. Either constructor stores the
 * PropComparative to edit and the variable names. The combos are filled only in the Load handler,
 * which also selects the stored values. UpdateProperties reads the controls back and writes them
 * into that same object through its Update method, and Properties exposes that object. Entry 0 of
 * the second-operand list is the constant entry, and picking it is what enables the numeric box.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace Properties.PropConditionals
{
	/// <summary>
	/// Panel de configuración de las propiedades del módulo comparativo.
	/// </summary>
	public class PropComparativePanel : PropertiesPanel
	{
		#region Atributos
		private System.Windows.Forms.GroupBox gbConfiguration;
		private System.Windows.Forms.ComboBox cbComparative;
		private System.Windows.Forms.NumericUpDown nudOpe2Value;
		private System.Windows.Forms.ComboBox cbOpe2Variable;
		private System.Windows.Forms.Label lOperator2;
		private System.Windows.Forms.ComboBox cbOpe1Variable;
		private System.Windows.Forms.Label lOperator1;
		private ResourceManager messages;
		/// <summary>
		/// The object being edited; UpdateProperties writes into it in place, so with the second
		/// constructor the caller's own instance is changed.
		/// </summary>
		private PropComparative property;
		private ArrayList variables;
		private System.ComponentModel.IContainer components = null;
		#endregion
		#region Constructores
		/// <summary>
		/// Constructor para cuando es una nueva configuración del modulo
		/// </summary>
		/// <param name="variables">Variables que hay en el módulo start</param>
		public PropComparativePanel(ArrayList variables)
		{
			InitializeComponent();
			messages = new ResourceManager("Properties.Messages", typeof(PropComparativePanel).Assembly);
			property = new PropComparative();
			this.variables = variables;
		}
		/// <summary>
		/// Constructor a partir de una propiedad ya creada
		/// </summary>
		/// <param name="property">Propiedad del módulo</param>
		/// <param name="variables">Variables que hay en el módulo start</param>
		public PropComparativePanel(PropComparative property, ArrayList variables)
		{
			InitializeComponent();
			messages = new ResourceManager("Properties.Messages", typeof(PropComparativePanel).Assembly);
			this.property = property;
			this.variables = variables;
		}
		#endregion
		#region Diseño
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.gbConfiguration = new System.Windows.Forms.GroupBox();
			this.cbComparative = new System.Windows.Forms.ComboBox();
			this.nudOpe2Value = new System.Windows.Forms.NumericUpDown();
			this.cbOpe2Variable = new System.Windows.Forms.ComboBox();
			this.lOperator2 = new System.Windows.Forms.Label();
			this.cbOpe1Variable = new System.Windows.Forms.ComboBox();
			this.lOperator1 = new System.Windows.Forms.Label();
			this.gbConfiguration.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudOpe2Value)).BeginInit();
			this.SuspendLayout();
			// 
			// gbConfiguration
			// 
			this.gbConfiguration.BackColor = System.Drawing.SystemColors.Control;
			this.gbConfiguration.Controls.Add(this.cbComparative);
			this.gbConfiguration.Controls.Add(this.nudOpe2Value);
			this.gbConfiguration.Controls.Add(this.cbOpe2Variable);
			this.gbConfiguration.Controls.Add(this.lOperator2);
			this.gbConfiguration.Controls.Add(this.cbOpe1Variable);
			this.gbConfiguration.Controls.Add(this.lOperator1);
			this.gbConfiguration.Location = new System.Drawing.Point(5, 3);
			this.gbConfiguration.Name = "gbConfiguration";
			this.gbConfiguration.Size = new System.Drawing.Size(250, 160);
			this.gbConfiguration.TabIndex = 14;
			this.gbConfiguration.TabStop = false;
			this.gbConfiguration.Text = "Configuración";
			// 
			// cbComparative
			// 
			this.cbComparative.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbComparative.FormattingEnabled = true;
			this.cbComparative.Items.AddRange(new object[] {
						">",
						">=",
						"<",
						"<=",
						"==",
						"!="});
			this.cbComparative.Location = new System.Drawing.Point(65, 75);
			this.cbComparative.Name = "cbComparative";
			this.cbComparative.Size = new System.Drawing.Size(60, 21);
			this.cbComparative.TabIndex = 27;
			this.cbComparative.SelectedIndexChanged += new System.EventHandler(this.CbComparativeSelectedIndexChanged);
			// 
			// nudOpe2Value
			// 
			this.nudOpe2Value.BackColor = System.Drawing.SystemColors.Window;
			this.nudOpe2Value.Location = new System.Drawing.Point(171, 125);
			this.nudOpe2Value.Maximum = new decimal(new int[] {
						255,
						0,
						0,
						0});
			this.nudOpe2Value.Name = "nudOpe2Value";
			this.nudOpe2Value.Size = new System.Drawing.Size(50, 20);
			this.nudOpe2Value.TabIndex = 18;
			this.nudOpe2Value.ValueChanged += new System.EventHandler(this.NudOpe2ValueValueChanged);
			// 
			// cbOpe2Variable
			// 
			this.cbOpe2Variable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOpe2Variable.FormattingEnabled = true;
			this.cbOpe2Variable.Items.AddRange(new object[] {
						"constante"});
			this.cbOpe2Variable.Location = new System.Drawing.Point(25, 124);
			this.cbOpe2Variable.Name = "cbOpe2Variable";
			this.cbOpe2Variable.Size = new System.Drawing.Size(140, 21);
			this.cbOpe2Variable.TabIndex = 17;
			this.cbOpe2Variable.SelectedIndexChanged += new System.EventHandler(this.CbOpe2VariableSelectedIndexChanged);
			// 
			// lOperator2
			// 
			this.lOperator2.AutoSize = true;
			this.lOperator2.Location = new System.Drawing.Point(25, 108);
			this.lOperator2.Name = "lOperator2";
			this.lOperator2.Size = new System.Drawing.Size(60, 13);
			this.lOperator2.TabIndex = 16;
			this.lOperator2.Text = "Operador2:";
			// 
			// cbOpe1Variable
			// 
			this.cbOpe1Variable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOpe1Variable.FormattingEnabled = true;
			this.cbOpe1Variable.Location = new System.Drawing.Point(25, 41);
			this.cbOpe1Variable.Name = "cbOpe1Variable";
			this.cbOpe1Variable.Size = new System.Drawing.Size(140, 21);
			this.cbOpe1Variable.TabIndex = 14;
			// 
			// lOperator1
			// 
			this.lOperator1.AutoSize = true;
			this.lOperator1.Location = new System.Drawing.Point(25, 25);
			this.lOperator1.Name = "lOperator1";
			this.lOperator1.Size = new System.Drawing.Size(60, 13);
			this.lOperator1.TabIndex = 13;
			this.lOperator1.Text = "Operador1:";
			// 
			// PropComparativePanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbConfiguration);
			this.Name = "PropComparativePanel";
			this.Size = new System.Drawing.Size(260, 170);
			this.Load += new System.EventHandler(this.PropCompartivePanel_Load);
			this.gbConfiguration.ResumeLayout(false);
			this.gbConfiguration.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudOpe2Value)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		#region Metodos
		void PropCompartivePanel_Load(object sender, EventArgs e)
		{
			foreach(String var in variables)
			{
				cbOpe1Variable.Items.Add(var);
				cbOpe2Variable.Items.Add(var);
			}			
			// If the stored name is not among the loaded variables, the combo ends up with no
			// selection, which UpdateProperties later rejects.
			cbOpe1Variable.SelectedItem = property.Oper1Variable;
			// The operator combo lists its items in the order of the Comparative enum values, so
			// the enum casts straight to an index. Setting it also fires the handler that sets the
			// numeric minimum, and that happens before the value is assigned below.
			cbComparative.SelectedIndex = (int)property.Comparative;
			if(property.Oper2Variable.Equals("constant"))
				cbOpe2Variable.SelectedIndex = 0;
			else
				cbOpe2Variable.SelectedItem = property.Oper2Variable;
			// Setting Value throws if it lies outside Minimum..Maximum, which is 0..255 here, or
			// 1..255 once "<" is selected.
			nudOpe2Value.Value = property.Oper2Value;
		}
		
		/// <summary>
		/// El propietario de las propiedades
		/// </summary>
		public override iProperty Properties
		{
			get { return this.property; }
		}
		/// <summary>
		/// Actualiza las propiedades asociadas al panel
		/// </summary>
		public override void UpdateProperties()
		{
			String ope1Variable = "";
			String ope2Variable = "constant";
			// The first operand has no default entry, and a stored second operand may be missing
			// from the list, so the panel refuses to save until a variable is chosen.
			if(cbOpe1Variable.SelectedIndex==-1 || cbOpe2Variable.SelectedIndex==-1)
				throw new PropertiesException("400 La configuración no es correcta");
			ope1Variable = cbOpe1Variable.SelectedItem.ToString();
			// Index 0 keeps the "constant" default. The numeric value is passed on even when a
			// variable is chosen: for example, variable x with the box left at 7 still stores 7.
			if(cbOpe2Variable.SelectedIndex!=0)
				ope2Variable = cbOpe2Variable.SelectedItem.ToString();
			property.Update(ope1Variable,(Comparative)cbComparative.SelectedIndex,ope2Variable,Convert.ToInt32(nudOpe2Value.Value));
		}
		#endregion
		void CbOpe2VariableSelectedIndexChanged(object sender, EventArgs e)
		{
			if(cbOpe2Variable.SelectedIndex == 0)
				nudOpe2Value.Enabled = true;
			else
				nudOpe2Value.Enabled = false;
		}
		void CbComparativeSelectedIndexChanged(object sender, EventArgs e)
		{
			// Because the constant cannot go below 0, "< 0" would never hold, so the lower bound
			// is raised to 1 for "<".
			if(cbComparative.Text=="<")
				nudOpe2Value.Minimum = 1;
			else
				nudOpe2Value.Minimum = 0;
		}
		void NudOpe2ValueValueChanged(object sender, EventArgs e)
		{
			
		}
	}
}
