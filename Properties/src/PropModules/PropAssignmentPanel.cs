/*
 * Edits a PropAssignment through a panel. A constructor takes either a new module or an existing
 * one, along with the list of variable names. The Load handler fills both combo boxes from that
 * list and selects the stored target and source. UpdateProperties then writes the selection back
 * through property.Update. If UpdateProperties runs before Load has filled the combos, both
 * indexes are -1 and it throws PropertiesException.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Collections;

namespace Properties.PropModules
{
    /// <summary>
    /// Panel que define la pantalla de propiedades del módulo iPropModule PropAssignment
    /// </summary>
    public class PropAssignmentPanel : PropertiesPanel
    {
        ResourceManager messages;
        PropAssignment property;
        /// <summary>
        /// Variable names from the caller; the panel only reads them, in the Load handler.
        /// </summary>
        ArrayList variables;
        private System.ComponentModel.IContainer components = null;
        private GroupBox gbConfiguration;
        private NumericUpDown nudValor;
        private ComboBox cbValor;
        private Label lRadio;
        private ComboBox cbVariable;
        private Label lVariable;

        /// <summary>
        /// Returns the module being edited; it holds the panel's choices only after
        /// UpdateProperties has run.
        /// </summary>
        public override iProperty Properties
        {
            get { return property; }
        }

        /// <summary>
        /// Starts from a new PropAssignment. If its Variable is not in the list, Load leaves
        /// cbVariable unselected and UpdateProperties throws until the user picks one.
        /// </summary>
        public PropAssignmentPanel(ArrayList variables)
        {
            InitializeComponent();

            messages = new ResourceManager("Properties.Messages", typeof(PropAssignmentPanel).Assembly);
            property = new PropAssignment();
            this.variables = variables;
        }
        /// <summary>
        /// Edits the given module in place: UpdateProperties changes this same object rather than a
        /// copy.
        /// </summary>
        public PropAssignmentPanel(PropAssignment property, ArrayList variables)
        {
            InitializeComponent();

            messages = new ResourceManager("Properties.Messages", typeof(PropAssignmentPanel).Assembly);
            this.property = property;
            this.variables = variables;
        }
        private void PropAssignmentPanel_Load(object sender, EventArgs e)
        {
            // Item 0 of cbValor is the designer-added constant entry, so variable names start at
            // index 1 there but at 0 in cbVariable.
            foreach (string s in variables)
            {
                cbVariable.Items.Add(s);
                cbValor.Items.Add(s);
            }
            cbVariable.SelectedItem = property.Variable;
            // The stored marker "constant" differs from the displayed text "constante", so it maps
            // to index 0 rather than by item text.
            if (property.Valor == "constant") cbValor.SelectedIndex = 0;
            else cbValor.SelectedItem = property.Valor;
            // nudValor only allows 0 to 255; a stored Value outside that range throws here.
            nudValor.Value = property.Value;
        }
        /// <summary>
        /// Also fires when Load selects the stored source, so the numeric box's enabled state
        /// matches the loaded module from the start.
        /// </summary>
        private void cbValor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the constant choice uses the numeric value; for a variable source it is kept
            // but ignored.
            if (cbValor.SelectedIndex == 0) nudValor.Enabled = true;
            else nudValor.Enabled = false;
        }
        public override void UpdateProperties()
        {
            string valueVariable = "constant";
            // Index 0 of cbValor keeps the constant marker; a stored name missing from the list
            // leaves no item chosen.
            if (cbVariable.SelectedIndex == -1 || cbValor.SelectedIndex == -1)
            {
                throw new PropertiesException("This variable must be assigned");
            }
            // Example: with items constante, speed, count and count chosen at index 2,
            // valueVariable becomes count.
            if (cbValor.SelectedIndex != 0) valueVariable = cbValor.SelectedItem.ToString();
            // The numeric value is saved even when a variable is chosen, so it returns if the user
            // switches back to constant.
            property.Update(cbVariable.SelectedItem.ToString(), valueVariable, Convert.ToInt32(nudValor.Value));
        }

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gbConfiguration = new System.Windows.Forms.GroupBox();
            this.nudValor = new System.Windows.Forms.NumericUpDown();
            this.cbValor = new System.Windows.Forms.ComboBox();
            this.lRadio = new System.Windows.Forms.Label();
            this.cbVariable = new System.Windows.Forms.ComboBox();
            this.lVariable = new System.Windows.Forms.Label();
            this.gbConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudValor)).BeginInit();
            this.SuspendLayout();
            // 
            // gbConfiguration
            // 
            this.gbConfiguration.BackColor = System.Drawing.SystemColors.Control;
            this.gbConfiguration.Controls.Add(this.nudValor);
            this.gbConfiguration.Controls.Add(this.cbValor);
            this.gbConfiguration.Controls.Add(this.lRadio);
            this.gbConfiguration.Controls.Add(this.cbVariable);
            this.gbConfiguration.Controls.Add(this.lVariable);
            this.gbConfiguration.Location = new System.Drawing.Point(5, 3);
            this.gbConfiguration.Name = "gbConfiguration";
            this.gbConfiguration.Size = new System.Drawing.Size(255, 125);
            this.gbConfiguration.TabIndex = 16;
            this.gbConfiguration.TabStop = false;
            this.gbConfiguration.Text = "Configuración";
            // 
            // nudValor
            // 
            this.nudValor.BackColor = System.Drawing.SystemColors.Window;
            this.nudValor.Location = new System.Drawing.Point(180, 92);
            this.nudValor.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nudValor.Name = "nudValor";
            this.nudValor.Size = new System.Drawing.Size(50, 20);
            this.nudValor.TabIndex = 18;
            // 
            // cbValor
            // 
            this.cbValor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValor.FormattingEnabled = true;
            this.cbValor.Items.AddRange(new object[] {
            "constante"});
            this.cbValor.Location = new System.Drawing.Point(25, 91);
            this.cbValor.Name = "cbValor";
            this.cbValor.Size = new System.Drawing.Size(140, 21);
            this.cbValor.TabIndex = 17;
            this.cbValor.SelectedIndexChanged += new System.EventHandler(this.cbValor_SelectedIndexChanged);
            // 
            // lRadio
            // 
            this.lRadio.AutoSize = true;
            this.lRadio.Location = new System.Drawing.Point(25, 75);
            this.lRadio.Name = "lRadio";
            this.lRadio.Size = new System.Drawing.Size(80, 13);
            this.lRadio.TabIndex = 16;
            this.lRadio.Text = "Valor a asignar:";
            // 
            // cbVariable
            // 
            this.cbVariable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVariable.FormattingEnabled = true;
            this.cbVariable.Location = new System.Drawing.Point(25, 41);
            this.cbVariable.Name = "cbVariable";
            this.cbVariable.Size = new System.Drawing.Size(140, 21);
            this.cbVariable.TabIndex = 14;
            // 
            // lVariable
            // 
            this.lVariable.AutoSize = true;
            this.lVariable.Location = new System.Drawing.Point(25, 25);
            this.lVariable.Name = "lVariable";
            this.lVariable.Size = new System.Drawing.Size(94, 13);
            this.lVariable.TabIndex = 13;
            this.lVariable.Text = "Variable a asignar:";
            // 
            // PropAssignmentPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbConfiguration);
            this.Name = "PropAssignmentPanel";
            this.Size = new System.Drawing.Size(269, 135);
            this.Load += new System.EventHandler(this.PropAssignmentPanel_Load);
            this.gbConfiguration.ResumeLayout(false);
            this.gbConfiguration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudValor)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
