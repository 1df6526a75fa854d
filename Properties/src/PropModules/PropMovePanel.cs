/*
 * Lets the user edit a movement module's settings: a direction and a value for each of two motors,
 * an optional time or distance limit, and a wait flag. Each value is either a constant or a
 * variable name. The property is supplied or created at construction, copied into the controls by
 * the Load handler, and written back only when UpdateProperties is called. Configuration_Changed
 * enables a value box only while its list shows the constant item and, for a limit, while its
 * radio button is checked.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Properties.PropModules
{
	/// <summary>
	/// Panel de configuración de las propiedades del módulo de movimiento.
	/// </summary>
	public class PropMovePanel : PropertiesPanel
	{
		private GroupBox gbConfiguration;
		private Label lLeft;
		private ComboBox cbLeftDirection;
		private ComboBox cbLeftVariable;
		private NumericUpDown nudLeftValue;
		private Label lRight;
		private ComboBox cbRightDirection;
		private ComboBox cbRightVariable;
		private NumericUpDown nudRightValue;
		private RadioButton rbNoLimit;
		private RadioButton rbTime;
		private ComboBox cbTimeVariable;
		private NumericUpDown nudTimeValue;
		private RadioButton rbDistance;
		private ComboBox cbDistanceVariable;
		private NumericUpDown nudDistanceValue;
		private CheckBox cbWait;
		/// <summary>
		/// Edited in place: UpdateProperties writes the controls back into this same object, which
		/// the Properties getter returns.
		/// </summary>
		private PropMove property;
		/// <summary>
		/// Read only in the Load handler, where each item is cast to string, so any other item type
		/// throws there.
		/// </summary>
		private ArrayList variables;

		public PropMovePanel(ArrayList variables)
		{
			InitializeComponent();
			property = new PropMove();
			this.variables = variables;
		}

		public PropMovePanel(PropMove property, ArrayList variables)
		{
			InitializeComponent();
			this.property = property;
			this.variables = variables;
		}

		public override iProperty Properties { get { return property; } }

		private void PropMovePanel_Load(object sender, EventArgs e)
		{
			// Names go after the designer's "constante" item, which stands for the marker
			// "constant"; a stored name missing from the list leaves no item chosen.
			foreach (string st in variables)
			{
				cbLeftVariable.Items.Add(st);
				cbRightVariable.Items.Add(st);
				cbTimeVariable.Items.Add(st);
				cbDistanceVariable.Items.Add(st);
			}
			// The direction lists keep the MoveDirection order: Front, Back.
			cbLeftDirection.SelectedIndex = (int)property.LeftDirection;
			// Setting SelectedIndex raises SelectedIndexChanged, so Configuration_Changed
			// refreshes the enable states as the lists are filled in.
			cbLeftVariable.SelectedIndex = property.LeftVariable == "constant" ? 0 : cbLeftVariable.Items.IndexOf(property.LeftVariable);
			// NumericUpDown throws ArgumentOutOfRangeException for a Value outside
			// Minimum..Maximum. This box keeps the default range of 0 to 100, while the time and
			// distance boxes allow 1 to 255.
			nudLeftValue.Value = property.LeftValue;
			cbRightDirection.SelectedIndex = (int)property.RightDirection;
			cbRightVariable.SelectedIndex = property.RightVariable == "constant" ? 0 : cbRightVariable.Items.IndexOf(property.RightVariable);
			nudRightValue.Value = property.RightValue;
			cbTimeVariable.SelectedIndex = property.TimeVariable == "constant" ? 0 : cbTimeVariable.Items.IndexOf(property.TimeVariable);
			nudTimeValue.Value = property.TimeValue;
			cbDistanceVariable.SelectedIndex = property.DistanceVariable == "constant" ? 0 : cbDistanceVariable.Items.IndexOf(property.DistanceVariable);
			nudDistanceValue.Value = property.DistanceValue;
			// Time wins over distance in the generated code, so it wins here too.
			if (property.TimeEnabled)
				rbTime.Checked = true;
			else if (property.DistanceEnabled)
				rbDistance.Checked = true;
			// With neither limit enabled, rbNoLimit keeps the check the designer gave it and the
			// limit controls stay disabled.
			cbWait.Checked = property.WaitEnabled;
		}

		private void Configuration_Changed(object sender, EventArgs e)
		{
			// Checking rbNoLimit unchecks rbTime or rbDistance, whose CheckedChanged brings
			// control here. Example: with time checked and variable index 2, cbTimeVariable is
			// enabled and nudTimeValue is disabled.
			nudLeftValue.Enabled = cbLeftVariable.SelectedIndex == 0;
			nudRightValue.Enabled = cbRightVariable.SelectedIndex == 0;
			cbTimeVariable.Enabled = rbTime.Checked;
			nudTimeValue.Enabled = rbTime.Checked && cbTimeVariable.SelectedIndex == 0;
			cbDistanceVariable.Enabled = rbDistance.Checked;
			nudDistanceValue.Enabled = rbDistance.Checked && cbDistanceVariable.SelectedIndex == 0;
		}

		private string Variable(ComboBox cb, bool used)
		{
			// Index 0 and a limit not in use keep the marker "constant".
			if (!used || cb.SelectedIndex == 0)
				return "constant";
			// Example: a stored DistanceVariable that is not in the list leaves index -1, so with
			// distance checked and nothing chosen the update throws here.
			if (cb.SelectedIndex == -1)
				throw new PropertiesException("400 La configuración no es correcta");
			return cb.SelectedItem.ToString();
		}

		/// <summary>
		/// Disabled boxes are still read, so an unused limit passes its last value together with
		/// the "constant" marker.
		/// </summary>
		public override void UpdateProperties()
		{
			// The values are all read before Update, so a rejected configuration leaves the
			// property as it was.
			property.Update(Variable(cbLeftVariable, true), (MoveDirection)cbLeftDirection.SelectedIndex, Convert.ToInt32(nudLeftValue.Value),
				Variable(cbRightVariable, true), (MoveDirection)cbRightDirection.SelectedIndex, Convert.ToInt32(nudRightValue.Value),
				rbTime.Checked, Variable(cbTimeVariable, rbTime.Checked), Convert.ToInt32(nudTimeValue.Value),
				rbDistance.Checked, Variable(cbDistanceVariable, rbDistance.Checked), Convert.ToInt32(nudDistanceValue.Value),
				cbWait.Checked);
		}

		#region Código generado por el Diseñador de Windows Forms
		private void InitializeComponent()
		{
			this.gbConfiguration = new System.Windows.Forms.GroupBox();
			this.lLeft = new System.Windows.Forms.Label();
			this.cbLeftDirection = new System.Windows.Forms.ComboBox();
			this.cbLeftVariable = new System.Windows.Forms.ComboBox();
			this.nudLeftValue = new System.Windows.Forms.NumericUpDown();
			this.lRight = new System.Windows.Forms.Label();
			this.cbRightDirection = new System.Windows.Forms.ComboBox();
			this.cbRightVariable = new System.Windows.Forms.ComboBox();
			this.nudRightValue = new System.Windows.Forms.NumericUpDown();
			this.rbNoLimit = new System.Windows.Forms.RadioButton();
			this.rbTime = new System.Windows.Forms.RadioButton();
			this.cbTimeVariable = new System.Windows.Forms.ComboBox();
			this.nudTimeValue = new System.Windows.Forms.NumericUpDown();
			this.rbDistance = new System.Windows.Forms.RadioButton();
			this.cbDistanceVariable = new System.Windows.Forms.ComboBox();
			this.nudDistanceValue = new System.Windows.Forms.NumericUpDown();
			this.cbWait = new System.Windows.Forms.CheckBox();
			this.gbConfiguration.SuspendLayout();
			this.SuspendLayout();
			this.gbConfiguration.Controls.Add(this.lLeft);
			this.gbConfiguration.Controls.Add(this.cbLeftDirection);
			this.gbConfiguration.Controls.Add(this.cbLeftVariable);
			this.gbConfiguration.Controls.Add(this.nudLeftValue);
			this.gbConfiguration.Controls.Add(this.lRight);
			this.gbConfiguration.Controls.Add(this.cbRightDirection);
			this.gbConfiguration.Controls.Add(this.cbRightVariable);
			this.gbConfiguration.Controls.Add(this.nudRightValue);
			this.gbConfiguration.Controls.Add(this.rbNoLimit);
			this.gbConfiguration.Controls.Add(this.rbTime);
			this.gbConfiguration.Controls.Add(this.cbTimeVariable);
			this.gbConfiguration.Controls.Add(this.nudTimeValue);
			this.gbConfiguration.Controls.Add(this.rbDistance);
			this.gbConfiguration.Controls.Add(this.cbDistanceVariable);
			this.gbConfiguration.Controls.Add(this.nudDistanceValue);
			this.gbConfiguration.Controls.Add(this.cbWait);
			this.gbConfiguration.Location = new System.Drawing.Point(5, 3);
			this.gbConfiguration.Size = new System.Drawing.Size(320, 225);
			this.gbConfiguration.Text = "Configuración";
			this.lLeft.AutoSize = true;
			this.lLeft.Location = new System.Drawing.Point(25, 25);
			this.lLeft.Text = "Motor izquierdo:";
			this.cbLeftDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLeftDirection.Items.AddRange(new object[] {
			"Adelante",
			"Atrás"});
			this.cbLeftDirection.Location = new System.Drawing.Point(25, 41);
			this.cbLeftDirection.Size = new System.Drawing.Size(75, 21);
			this.cbLeftVariable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLeftVariable.Items.AddRange(new object[] {
			"constante"});
			this.cbLeftVariable.Location = new System.Drawing.Point(105, 41);
			this.cbLeftVariable.Size = new System.Drawing.Size(140, 21);
			this.cbLeftVariable.SelectedIndexChanged += new System.EventHandler(this.Configuration_Changed);
			this.nudLeftValue.Location = new System.Drawing.Point(250, 42);
			this.nudLeftValue.Size = new System.Drawing.Size(50, 20);
			this.lRight.AutoSize = true;
			this.lRight.Location = new System.Drawing.Point(25, 70);
			this.lRight.Text = "Motor derecho:";
			this.cbRightDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRightDirection.Items.AddRange(new object[] {
			"Adelante",
			"Atrás"});
			this.cbRightDirection.Location = new System.Drawing.Point(25, 86);
			this.cbRightDirection.Size = new System.Drawing.Size(75, 21);
			this.cbRightVariable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRightVariable.Items.AddRange(new object[] {
			"constante"});
			this.cbRightVariable.Location = new System.Drawing.Point(105, 86);
			this.cbRightVariable.Size = new System.Drawing.Size(140, 21);
			this.cbRightVariable.SelectedIndexChanged += new System.EventHandler(this.Configuration_Changed);
			this.nudRightValue.Location = new System.Drawing.Point(250, 87);
			this.nudRightValue.Size = new System.Drawing.Size(50, 20);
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
			this.rbDistance.Location = new System.Drawing.Point(25, 167);
			this.rbDistance.Size = new System.Drawing.Size(75, 17);
			this.rbDistance.Text = "Distancia:";
			this.rbDistance.CheckedChanged += new System.EventHandler(this.Configuration_Changed);
			this.cbDistanceVariable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDistanceVariable.Enabled = false;
			this.cbDistanceVariable.Items.AddRange(new object[] {
			"constante"});
			this.cbDistanceVariable.Location = new System.Drawing.Point(105, 166);
			this.cbDistanceVariable.Size = new System.Drawing.Size(140, 21);
			this.cbDistanceVariable.SelectedIndexChanged += new System.EventHandler(this.Configuration_Changed);
			this.nudDistanceValue.Enabled = false;
			this.nudDistanceValue.Location = new System.Drawing.Point(250, 167);
			this.nudDistanceValue.Maximum = new decimal(new int[] {255, 0, 0, 0});
			this.nudDistanceValue.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.nudDistanceValue.Size = new System.Drawing.Size(50, 20);
			this.cbWait.AutoSize = true;
			this.cbWait.Location = new System.Drawing.Point(25, 197);
			this.cbWait.Text = "Esperar a que termine el movimiento";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbConfiguration);
			this.Size = new System.Drawing.Size(330, 235);
			this.Load += new System.EventHandler(this.PropMovePanel_Load);
			this.gbConfiguration.ResumeLayout(false);
			this.gbConfiguration.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
