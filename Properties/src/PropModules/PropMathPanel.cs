/*
 * Edits a PropMath setting: a target variable, a += or -= operator, and a second operand that is
 * either a constant or another variable. Load copies the property into the controls, and picking
 * the second operand toggles the numeric box. UpdateProperties validates the choices and writes
 * them back through PropMath.Update.
 */
namespace Properties.PropModules
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Resources;
	

	/// <summary>
	/// Descripción breve de MathPanel.
	/// </summary>
	public class PropMathPanel : PropertiesPanel
	{

		private System.Windows.Forms.GroupBox gbConfiguration;
		private System.Windows.Forms.ComboBox cbOperator;
		private System.Windows.Forms.NumericUpDown nudOper2Value;
		private System.Windows.Forms.ComboBox cbOper2Variable;
		private System.Windows.Forms.Label lRadio;
		private System.Windows.Forms.ComboBox cbOper1Variable;
		private System.Windows.Forms.Label lVelocidad;
		private ResourceManager messages;
		private PropMath property;
		/// <summary>
		/// Variable names offered in both operand lists; the combo boxes are filled from it on
		/// Load, not in the constructor.
		/// </summary>
		private ArrayList variables;
		private System.ComponentModel.IContainer components = null;
		//Constructor.
		public PropMathPanel(ArrayList variables)
		{
			InitializeComponent();
			messages = new ResourceManager("Properties.Messages",
											typeof(PropMathPanel).Assembly);
			property = new PropMath();
			this.variables=variables;
		}
		//Creador para cuando le llegue un PropMath.
		public PropMathPanel(PropMath property, ArrayList variables)
		{
			InitializeComponent();
			messages = new ResourceManager("Properties.Messages",
											typeof(PropMathPanel).Assembly);
			this.property=property;
			this.variables=variables;
		}
		//Propiedad property que permite el acceso mediante un get.
		public override iProperty Properties { get { return property;}}

		private void PropMathPanel_Load(object sender, System.EventArgs e)
		{
			// cbOper2Variable already holds the constant entry at index 0, so variables[i] lands
			// at index i+1 there but at index i in cbOper1Variable.
			foreach(string st in variables)
				{
					cbOper1Variable.Items.Add(st);
					cbOper2Variable.Items.Add(st);
				}	
			
			cbOper1Variable.SelectedItem=property.Oper1Variable;
			// The operator list order (+= then -=) must match the Operator enum values, because
			// the enum is cast to an index here and back in UpdateProperties.
			cbOperator.SelectedIndex=(int)property.Operator;
			// The stored marker "constant" is matched by index 0, not by the displayed text
			// "constante".
			if (property.Oper2Variable.Equals("constant"))
				cbOper2Variable.SelectedIndex=0;
			else
				cbOper2Variable.SelectedItem=property.Oper2Variable;
			
			// Must lie within the box's 0..255 range or the NumericUpDown setter throws.
			nudOper2Value.Value=property.Oper2Value;
		}

		private void cbOper2Variable_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cbOper2Variable.SelectedIndex==0)
				nudOper2Value.Enabled=true;
			else
				nudOper2Value.Enabled=false;

		}
		//Actualización de properties con los valores de la configuración.
		public override void UpdateProperties()
		{
			string oper1Variable;
			// Kept as "constant" when index 0 is selected.
			string oper2Variable="constant";
			// With no target variable or second operand chosen the settings are rejected before
			// SelectedItem, which is null then, is read.
			if (cbOper1Variable.SelectedIndex==-1 || cbOper2Variable.SelectedIndex==-1)
				throw new PropertiesException("400 La configuración no es correcta");
			oper1Variable=cbOper1Variable.SelectedItem.ToString();
				
			if (cbOper2Variable.SelectedIndex!=0)
			oper2Variable= cbOper2Variable.SelectedItem.ToString();
		// The numeric value is sent even when the second operand is a variable; for example,
		// variable "x" with a left-over 10 passes both "x" and 10.
		property.Update(oper1Variable,(Operator)cbOperator.SelectedIndex, 
						oper2Variable, Convert.ToInt32(nudOper2Value.Value));
			
			
		}
		/// <summary>
		/// Limpiar los recursos que se estén utilizando.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container only on explicit disposal, then lets the base class
			// release the control.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Código generado por el Diseñador de Windows Forms
		/// <summary> 
		/// Método necesario para admitir el Diseñador. No se puede modificar
		/// el contenido del método con el editor de código.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbConfiguration = new System.Windows.Forms.GroupBox();
			this.cbOperator = new System.Windows.Forms.ComboBox();
			this.nudOper2Value = new System.Windows.Forms.NumericUpDown();
			this.cbOper2Variable = new System.Windows.Forms.ComboBox();
			this.lRadio = new System.Windows.Forms.Label();
			this.cbOper1Variable = new System.Windows.Forms.ComboBox();
			this.lVelocidad = new System.Windows.Forms.Label();
			this.gbConfiguration.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudOper2Value)).BeginInit();
			this.SuspendLayout();
			// 
			// gbConfiguration
			// 
			this.gbConfiguration.BackColor = System.Drawing.SystemColors.Control;
			this.gbConfiguration.Controls.Add(this.cbOperator);
			this.gbConfiguration.Controls.Add(this.nudOper2Value);
			this.gbConfiguration.Controls.Add(this.cbOper2Variable);
			this.gbConfiguration.Controls.Add(this.lRadio);
			this.gbConfiguration.Controls.Add(this.cbOper1Variable);
			this.gbConfiguration.Controls.Add(this.lVelocidad);
			this.gbConfiguration.Location = new System.Drawing.Point(5, 5);
			this.gbConfiguration.Name = "gbConfiguration";
			this.gbConfiguration.Size = new System.Drawing.Size(255, 160);
			this.gbConfiguration.TabIndex = 15;
			this.gbConfiguration.TabStop = false;
			this.gbConfiguration.Text = "Configuración";
			// 
			// cbOperator
			// 
			this.cbOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOperator.FormattingEnabled = true;
			this.cbOperator.Items.AddRange(new object[] {
			"+=",
			"-="});
			this.cbOperator.Location = new System.Drawing.Point(65, 75);
			this.cbOperator.Name = "cbOperator";
			this.cbOperator.Size = new System.Drawing.Size(60, 21);
			this.cbOperator.TabIndex = 27;
			// 
			// nudOper2Value
			// 
			this.nudOper2Value.BackColor = System.Drawing.SystemColors.Window;
			this.nudOper2Value.Location = new System.Drawing.Point(180, 125);
			this.nudOper2Value.Maximum = new System.Decimal(new int[] {
			255,
			0,
			0,
			0});
			this.nudOper2Value.Name = "nudOper2Value";
			this.nudOper2Value.Size = new System.Drawing.Size(50, 20);
			this.nudOper2Value.TabIndex = 18;
			// 
			// cbOper2Variable
			// 
			this.cbOper2Variable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOper2Variable.FormattingEnabled = true;
			this.cbOper2Variable.Items.AddRange(new object[] {
			"constante"});
			this.cbOper2Variable.Location = new System.Drawing.Point(25, 124);
			this.cbOper2Variable.Name = "cbOper2Variable";
			this.cbOper2Variable.Size = new System.Drawing.Size(140, 21);
			this.cbOper2Variable.TabIndex = 17;
			this.cbOper2Variable.SelectedIndexChanged += new System.EventHandler(this.cbOper2Variable_SelectedIndexChanged);
			// 
			// lRadio
			// 
			this.lRadio.AutoSize = true;
			this.lRadio.Location = new System.Drawing.Point(25, 108);
			this.lRadio.Name = "lRadio";
			this.lRadio.Size = new System.Drawing.Size(60, 13);
			this.lRadio.TabIndex = 16;
			this.lRadio.Text = "Operador2:";
			// 
			// cbOper1Variable
			// 
			this.cbOper1Variable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOper1Variable.FormattingEnabled = true;
			this.cbOper1Variable.Location = new System.Drawing.Point(25, 41);
			this.cbOper1Variable.Name = "cbOper1Variable";
			this.cbOper1Variable.Size = new System.Drawing.Size(140, 21);
			this.cbOper1Variable.TabIndex = 14;
			// 
			// lVelocidad
			// 
			this.lVelocidad.AutoSize = true;
			this.lVelocidad.Location = new System.Drawing.Point(25, 25);
			this.lVelocidad.Name = "lVelocidad";
			this.lVelocidad.Size = new System.Drawing.Size(60, 13);
			this.lVelocidad.TabIndex = 13;
			this.lVelocidad.Text = "Operador1:";
			// 
			// PropMathPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbConfiguration);
			this.Name = "PropMathPanel";
			this.Size = new System.Drawing.Size(265, 170);
			this.Load += new System.EventHandler(this.PropMathPanel_Load);
			this.gbConfiguration.ResumeLayout(false);
			this.gbConfiguration.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudOper2Value)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
