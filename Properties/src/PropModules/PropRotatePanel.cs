/*
 * Lets the user edit a rotation module's settings: mode, side and direction, a speed that is a
 * constant or a variable name, an optional time or angle limit, and a wait flag. The property is
 * supplied or created at construction, loaded into the controls by the Load handler and written
 * back only by UpdateProperties. Configuration_Changed enables a value box only while its list
 * shows the constant item and, for a limit, while its radio button is checked.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Properties.PropModules
{
	/// <summary>
	/// Panel de configuración de las propiedades del módulo de giro.
	/// </summary>
	public class PropRotatePanel : PropertiesPanel
	{
		private GroupBox gbConfiguration;
		private Label lMode;
		private ComboBox cbMode;
		private ComboBox cbMoveSide;
		private Label lSpeed;
		private ComboBox cbMoveDirection;
		private ComboBox cbSpeedVariable;
		private NumericUpDown nudSpeedValue;
		private RadioButton rbNoLimit;
		private RadioButton rbTime;
		private ComboBox cbTimeVariable;
		private NumericUpDown nudTimeValue;
		private RadioButton rbRadio;
		private ComboBox cbRadioVariable;
		private NumericUpDown nudRadioValue;
		private CheckBox cbWait;
		/// <summary>
		/// UpdateProperties writes into this same object, which is what Properties returns.
		/// </summary>
		private PropRotate property;
		/// <summary>
		/// Read only in the Load handler, where each item is cast to string.
		/// </summary>
		private ArrayList variables;

		public PropRotatePanel(ArrayList variables)
		{
			InitializeComponent();
			property = new PropRotate();
			this.variables = variables;
		}

		public PropRotatePanel(PropRotate property, ArrayList variables)
		{
			InitializeComponent();
			this.property = property;
			this.variables = variables;
		}

		public override iProperty Properties { get { return property; } }

		private void PropRotatePanel_Load(object sender, EventArgs e)
		{
			// Names go after the designer's "constante" item, which stands for the marker
			// "constant"; a stored name missing from the list leaves no item chosen.
			foreach (string st in variables)
			{
				cbSpeedVariable.Items.Add(st);
				cbTimeVariable.Items.Add(st);
				cbRadioVariable.Items.Add(st);
			}
			// The lists keep the order of RotateMode (Center, Wheel), MoveSide (Left, Right) and
			// MoveDirection (Front, Back).
			cbMode.SelectedIndex = (int)property.Mode;
			cbMoveSide.SelectedIndex = (int)property.MoveSide;
			cbMoveDirection.SelectedIndex = (int)property.MoveDirection;
			cbSpeedVariable.SelectedIndex = property.SpeedVariable == "constant" ? 0 : cbSpeedVariable.Items.IndexOf(property.SpeedVariable);
			// The speed box keeps NumericUpDown's default range of 0 to 100, and a stored value
			// outside it throws ArgumentOutOfRangeException here.
			nudSpeedValue.Value = property.SpeedValue;
			cbTimeVariable.SelectedIndex = property.TimeVariable == "constant" ? 0 : cbTimeVariable.Items.IndexOf(property.TimeVariable);
			nudTimeValue.Value = property.TimeValue;
			cbRadioVariable.SelectedIndex = property.RadioVariable == "constant" ? 0 : cbRadioVariable.Items.IndexOf(property.RadioVariable);
			nudRadioValue.Value = property.RadioValue;
			// Time wins over the angle in the generated code, so it wins here too.
			if (property.TimeEnabled)
				rbTime.Checked = true;
			else if (property.RadioEnabled)
				rbRadio.Checked = true;
			cbWait.Checked = property.WaitEnabled;
		}

		private void Configuration_Changed(object sender, EventArgs e)
		{
			// Example: with the angle checked and the constant item chosen, both cbRadioVariable
			// and nudRadioValue are enabled. With time checked instead, the angle controls are
			// disabled.
			nudSpeedValue.Enabled = cbSpeedVariable.SelectedIndex == 0;
			cbTimeVariable.Enabled = rbTime.Checked;
			nudTimeValue.Enabled = rbTime.Checked && cbTimeVariable.SelectedIndex == 0;
			cbRadioVariable.Enabled = rbRadio.Checked;
			nudRadioValue.Enabled = rbRadio.Checked && cbRadioVariable.SelectedIndex == 0;
		}

		private string Variable(ComboBox cb, bool used)
		{
			// Index 0 and a limit not in use keep the marker "constant".
			if (!used || cb.SelectedIndex == 0)
				return "constant";
			// Example: a stored SpeedVariable that is missing from the list leaves index -1, and
			// the update throws here because speed is always used.
			if (cb.SelectedIndex == -1)
				throw new PropertiesException("400 La configuración no es correcta");
			return cb.SelectedItem.ToString();
		}

		public override void UpdateProperties()
		{
			// The values are all read before Update, so a rejected configuration leaves the
			// property as it was.
			property.Update((RotateMode)cbMode.SelectedIndex, Variable(cbSpeedVariable, true), Convert.ToInt32(nudSpeedValue.Value),
				(MoveDirection)cbMoveDirection.SelectedIndex, (MoveSide)cbMoveSide.SelectedIndex,
				rbTime.Checked, Variable(cbTimeVariable, rbTime.Checked), Convert.ToInt32(nudTimeValue.Value),
				rbRadio.Checked, Variable(cbRadioVariable, rbRadio.Checked), Convert.ToInt32(nudRadioValue.Value),
				cbWait.Checked);
		}

		#region Código generado por el Diseñador de Windows Forms
		/// <summary>
		/// The time and angle boxes allow 1 to 255 and start disabled along with their lists, to
		/// match rbNoLimit being checked.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbConfiguration = new System.Windows.Forms.GroupBox();
			this.lMode = new System.Windows.Forms.Label();
			this.cbMode = new System.Windows.Forms.ComboBox();
			this.cbMoveSide = new System.Windows.Forms.ComboBox();
			this.lSpeed = new System.Windows.Forms.Label();
			this.cbMoveDirection = new System.Windows.Forms.ComboBox();
			this.cbSpeedVariable = new System.Windows.Forms.ComboBox();
			this.nudSpeedValue = new System.Windows.Forms.NumericUpDown();
			this.rbNoLimit = new System.Windows.Forms.RadioButton();
			this.rbTime = new System.Windows.Forms.RadioButton();
			this.cbTimeVariable = new System.Windows.Forms.ComboBox();
			this.nudTimeValue = new System.Windows.Forms.NumericUpDown();
			this.rbRadio = new System.Windows.Forms.RadioButton();
			this.cbRadioVariable = new System.Windows.Forms.ComboBox();
			this.nudRadioValue = new System.Windows.Forms.NumericUpDown();
			this.cbWait = new System.Windows.Forms.CheckBox();
			this.gbConfiguration.SuspendLayout();
			this.SuspendLayout();
			this.gbConfiguration.Controls.Add(this.lMode);
			this.gbConfiguration.Controls.Add(this.cbMode);
			this.gbConfiguration.Controls.Add(this.cbMoveSide);
			this.gbConfiguration.Controls.Add(this.lSpeed);
			this.gbConfiguration.Controls.Add(this.cbMoveDirection);
			this.gbConfiguration.Controls.Add(this.cbSpeedVariable);
			this.gbConfiguration.Controls.Add(this.nudSpeedValue);
			this.gbConfiguration.Controls.Add(this.rbNoLimit);
			this.gbConfiguration.Controls.Add(this.rbTime);
			this.gbConfiguration.Controls.Add(this.cbTimeVariable);
			this.gbConfiguration.Controls.Add(this.nudTimeValue);
			this.gbConfiguration.Controls.Add(this.rbRadio);
			this.gbConfiguration.Controls.Add(this.cbRadioVariable);
			this.gbConfiguration.Controls.Add(this.nudRadioValue);
			this.gbConfiguration.Controls.Add(this.cbWait);
			this.gbConfiguration.Location = new System.Drawing.Point(5, 3);
			this.gbConfiguration.Size = new System.Drawing.Size(320, 225);
			this.gbConfiguration.Text = "Configuración";
			this.lMode.AutoSize = true;
			this.lMode.Location = new System.Drawing.Point(25, 25);
			this.lMode.Text = "Giro:";
			this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMode.Items.AddRange(new object[] {
			"Centro",
			"Rueda"});
			this.cbMode.Location = new System.Drawing.Point(25, 41);
			this.cbMode.Size = new System.Drawing.Size(75, 21);
			this.cbMoveSide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMoveSide.Items.AddRange(new object[] {
			"Izquierda",
			"Derecha"});
			this.cbMoveSide.Location = new System.Drawing.Point(105, 41);
			this.cbMoveSide.Size = new System.Drawing.Size(140, 21);
			this.lSpeed.AutoSize = true;
			this.lSpeed.Location = new System.Drawing.Point(25, 70);
			this.lSpeed.Text = "Dirección y velocidad:";
			this.cbMoveDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMoveDirection.Items.AddRange(new object[] {
			"Adelante",
			"Atrás"});
			this.cbMoveDirection.Location = new System.Drawing.Point(25, 86);
			this.cbMoveDirection.Size = new System.Drawing.Size(75, 21);
			this.cbSpeedVariable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSpeedVariable.Items.AddRange(new object[] {
			"constante"});
			this.cbSpeedVariable.Location = new System.Drawing.Point(105, 86);
			this.cbSpeedVariable.Size = new System.Drawing.Size(140, 21);
			this.cbSpeedVariable.SelectedIndexChanged += new System.EventHandler(this.Configuration_Changed);
			this.nudSpeedValue.Location = new System.Drawing.Point(250, 87);
			this.nudSpeedValue.Size = new System.Drawing.Size(50, 20);
			this.rbNoLimit.AutoSize = true;
			this.rbNoLimit.Checked = true;
			this.rbNoLimit.Location = new System.Drawing.Point(25, 117);
			this.rbNoLimit.Text = "Sin límite";
			this.rbTime.Location = new System.Drawing.Point(25, 142);
			this.rbTime.Size = new System.Drawing.Size(75, 17);
			this.rbTime.Text = "Tiempo:";
			this.rbTime.CheckedChanged += new System.EventHandler(this.Configuration_Changed);
			this.cbTimeVariable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTimeVariable.Enabled = false;
			this.cbTimeVariable.Items.AddRange(new object[] {
			"constante"});
			this.cbTimeVariable.Location = new System.Drawing.Point(105, 141);
			this.cbTimeVariable.Size = new System.Drawing.Size(140, 21);
			this.cbTimeVariable.SelectedIndexChanged += new System.EventHandler(this.Configuration_Changed);
			this.nudTimeValue.Enabled = false;
			this.nudTimeValue.Location = new System.Drawing.Point(250, 142);
			this.nudTimeValue.Maximum = new decimal(new int[] {255, 0, 0, 0});
			this.nudTimeValue.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.nudTimeValue.Size = new System.Drawing.Size(50, 20);
			this.rbRadio.Location = new System.Drawing.Point(25, 167);
			this.rbRadio.Size = new System.Drawing.Size(75, 17);
			this.rbRadio.Text = "Ángulo:";
			this.rbRadio.CheckedChanged += new System.EventHandler(this.Configuration_Changed);
			this.cbRadioVariable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRadioVariable.Enabled = false;
			this.cbRadioVariable.Items.AddRange(new object[] {
			"constante"});
			this.cbRadioVariable.Location = new System.Drawing.Point(105, 166);
			this.cbRadioVariable.Size = new System.Drawing.Size(140, 21);
			this.cbRadioVariable.SelectedIndexChanged += new System.EventHandler(this.Configuration_Changed);
			this.nudRadioValue.Enabled = false;
			this.nudRadioValue.Location = new System.Drawing.Point(250, 167);
			this.nudRadioValue.Maximum = new decimal(new int[] {255, 0, 0, 0});
			this.nudRadioValue.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.nudRadioValue.Size = new System.Drawing.Size(50, 20);
			this.cbWait.AutoSize = true;
			this.cbWait.Location = new System.Drawing.Point(25, 197);
			this.cbWait.Text = "Esperar a que termine el movimiento";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbConfiguration);
			this.Size = new System.Drawing.Size(330, 235);
			this.Load += new System.EventHandler(this.PropRotatePanel_Load);
			this.gbConfiguration.ResumeLayout(false);
			this.gbConfiguration.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
