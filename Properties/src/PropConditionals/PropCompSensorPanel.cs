/*
 * Edits a sensor comparison: which sensor, which operator, and whether the sensor is compared with
 * a constant or with a variable. The panel is built around either a new PropCompSensor or an
 * existing one. Load copies that property into the controls, and the change handlers keep the
 * value box and its minimum in step. UpdateProperties then writes the controls back through
 * property.Update.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Properties.PropConditionals
{
	/// <summary>
	/// Panel de configuración de las propiedades del módulo de comparación de un sensor.
	/// </summary>
	public class PropCompSensorPanel : PropertiesPanel
	{
		private GroupBox gbConfiguration;
		private Label lSensor;
		private ComboBox cbSensor;
		private ComboBox cbComparative;
		private Label lOperator;
		private ComboBox cbOperVariable;
		private NumericUpDown nudOperValue;
		private PropCompSensor property;
		/// <summary>
		/// Names offered as operands besides the constant; the panel reads them only in Load.
		/// </summary>
		private ArrayList variables;

		public PropCompSensorPanel(ArrayList variables)
		{
			InitializeComponent();
			property = new PropCompSensor();
			this.variables = variables;
		}

		public PropCompSensorPanel(PropCompSensor property, ArrayList variables)
		{
			InitializeComponent();
			this.property = property;
			this.variables = variables;
		}

		public override iProperty Properties { get { return property; } }

		private void PropCompSensorPanel_Load(object sender, EventArgs e)
		{
			// Names go after the designer's "constante" item, which stands for the marker
			// "constant"; a stored name missing from the list leaves no item chosen.
			foreach (string st in variables)
				cbOperVariable.Items.Add(st);
			cbOperVariable.SelectedIndex = property.OperVariable == "constant" ? 0 : cbOperVariable.Items.IndexOf(property.OperVariable);
			// The value goes in before the comparison, whose "<" raises the minimum to 1.
			nudOperValue.Value = property.OperValue;
			// The lists keep the order of Sensors and of Comparative: >, >=, <, <=, ==, !=.
			cbSensor.SelectedIndex = (int)property.Sensor;
			cbComparative.SelectedIndex = (int)property.Comparative;
		}

		private void cbComparative_SelectedIndexChanged(object sender, EventArgs e)
		{
			// As in the comparative panel, "<" needs a constant of at least 1.
			if (cbComparative.SelectedIndex == (int)Comparative.Smaller)
				nudOperValue.Minimum = 1;
			else
				nudOperValue.Minimum = 0;
		}

		private void cbOperVariable_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 is the constant entry, so choosing a variable greys out the value box.
			// UpdateProperties still passes that box's number on.
			nudOperValue.Enabled = cbOperVariable.SelectedIndex == 0;
		}

		public override void UpdateProperties()
		{
			string operVariable = "constant";
			// -1 means no entry is chosen, for instance when a stored variable is no longer in the
			// list; the property is then left unchanged.
			if (cbOperVariable.SelectedIndex == -1)
				throw new PropertiesException("400 La configuración no es correcta");
			if (cbOperVariable.SelectedIndex != 0)
				operVariable = cbOperVariable.SelectedItem.ToString();
			// Example: choosing "<=" gives index 3, which is cast to the fourth Comparative
			// member.
			property.Update((Sensors)cbSensor.SelectedIndex, (Comparative)cbComparative.SelectedIndex, operVariable, Convert.ToInt32(nudOperValue.Value));
		}

		#region Código generado por el Diseñador de Windows Forms
		private void InitializeComponent()
		{
			this.gbConfiguration = new System.Windows.Forms.GroupBox();
			this.lSensor = new System.Windows.Forms.Label();
			this.cbSensor = new System.Windows.Forms.ComboBox();
			this.cbComparative = new System.Windows.Forms.ComboBox();
			this.lOperator = new System.Windows.Forms.Label();
			this.cbOperVariable = new System.Windows.Forms.ComboBox();
			this.nudOperValue = new System.Windows.Forms.NumericUpDown();
			this.gbConfiguration.SuspendLayout();
			this.SuspendLayout();
			this.gbConfiguration.Controls.Add(this.lSensor);
			this.gbConfiguration.Controls.Add(this.cbSensor);
			this.gbConfiguration.Controls.Add(this.cbComparative);
			this.gbConfiguration.Controls.Add(this.lOperator);
			this.gbConfiguration.Controls.Add(this.cbOperVariable);
			this.gbConfiguration.Controls.Add(this.nudOperValue);
			this.gbConfiguration.Location = new System.Drawing.Point(5, 3);
			this.gbConfiguration.Size = new System.Drawing.Size(250, 160);
			this.gbConfiguration.Text = "Configuración";
			this.lSensor.AutoSize = true;
			this.lSensor.Location = new System.Drawing.Point(25, 25);
			this.lSensor.Text = "Sensor:";
			this.cbSensor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSensor.Items.AddRange(new object[] {
			"Luminosidad",
			"Línea izquierda",
			"Línea derecha",
			"Obstáculo izquierdo",
			"Obstáculo derecho"});
			this.cbSensor.Location = new System.Drawing.Point(25, 41);
			this.cbSensor.Size = new System.Drawing.Size(140, 21);
			this.cbComparative.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbComparative.Items.AddRange(new object[] {
			">",
			">=",
			"<",
			"<=",
			"==",
			"!="});
			this.cbComparative.Location = new System.Drawing.Point(65, 75);
			this.cbComparative.Size = new System.Drawing.Size(60, 21);
			this.cbComparative.SelectedIndexChanged += new System.EventHandler(this.cbComparative_SelectedIndexChanged);
			this.lOperator.AutoSize = true;
			this.lOperator.Location = new System.Drawing.Point(25, 108);
			this.lOperator.Text = "Operando:";
			this.cbOperVariable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOperVariable.Items.AddRange(new object[] {
			"constante"});
			this.cbOperVariable.Location = new System.Drawing.Point(25, 124);
			this.cbOperVariable.Size = new System.Drawing.Size(140, 21);
			this.cbOperVariable.SelectedIndexChanged += new System.EventHandler(this.cbOperVariable_SelectedIndexChanged);
			this.nudOperValue.Location = new System.Drawing.Point(171, 125);
			this.nudOperValue.Maximum = new decimal(new int[] {255, 0, 0, 0});
			this.nudOperValue.Size = new System.Drawing.Size(50, 20);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbConfiguration);
			this.Size = new System.Drawing.Size(260, 170);
			this.Load += new System.EventHandler(this.PropCompSensorPanel_Load);
			this.gbConfiguration.ResumeLayout(false);
			this.gbConfiguration.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
