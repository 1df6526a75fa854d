/*
 * Shows a properties page for a reset module with checkboxes for time, partial distance, total
 * distance and angle. The boxes are filled from a PropResetMoveInfo when the panel loads and
 * written back to it by UpdateProperties. The angle box is hidden, yet its state still passes from
 * the module to the panel and back, so an AngleReset value keeps its value.
 */
using System;
using System.Resources;
using System.Windows.Forms;

namespace Properties.PropModules
{
    /// <summary>
    /// Panel que define la pantalla de propiedades del módulo iPropModule PropResetMoveInfo
    /// </summary>
    public class PropResetMoveInfoPanel : PropertiesPanel
    {
        ResourceManager messages;
        /// <summary>
        /// This is the module the panel edits; Properties returns it, and UpdateProperties writes
        /// into it directly.
        /// </summary>
        PropResetMoveInfo property;
        private System.ComponentModel.IContainer components = null;
        private GroupBox gbConfiguration;
        private CheckBox cbDistance;
        private CheckBox cbTotalDistance;
        private CheckBox cbTime;
        private CheckBox cbAngle;

        public override iProperty Properties
        {
            get { return property; }
        }

        public PropResetMoveInfoPanel()
        {
            InitializeComponent();

            messages = new ResourceManager("Properties.Messages", typeof(PropResetMoveInfoPanel).Assembly);
            // Without an argument the panel edits a new module with that class's default flags.
            property = new PropResetMoveInfo();
        }
        public PropResetMoveInfoPanel(PropResetMoveInfo property)
        {
            InitializeComponent();

            messages = new ResourceManager("Properties.Messages", typeof(PropResetMoveInfoPanel).Assembly);
            this.property = property;
        }
        /// <summary>
        /// The boxes are filled only at Load, so changes made to the module afterwards are not
        /// shown.
        /// </summary>
        private void PropResetMoveInfoPanel_Load(object sender, EventArgs e)
        {
            cbTime.Checked = property.TimeReset;
            cbDistance.Checked = property.DistanceReset;
            cbAngle.Checked = property.AngleReset;
            cbTotalDistance.Checked = property.TotalDistanceReset;
        }
        public override void UpdateProperties()
        {
            // Throws PropertiesException and leaves the module unchanged when no box is checked,
            // the hidden angle box included. Otherwise the flags are passed in the order time,
            // distance, angle, total distance.
            if (!cbTime.Checked && !cbDistance.Checked && !cbAngle.Checked && !cbTotalDistance.Checked)
            {
                throw new PropertiesException("One option must be checked");
            }
            property.Update(cbTime.Checked, cbDistance.Checked, cbAngle.Checked, cbTotalDistance.Checked);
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
            this.cbAngle = new System.Windows.Forms.CheckBox();
            this.cbDistance = new System.Windows.Forms.CheckBox();
            this.cbTotalDistance = new System.Windows.Forms.CheckBox();
            this.cbTime = new System.Windows.Forms.CheckBox();
            this.gbConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbConfiguration
            // 
            this.gbConfiguration.BackColor = System.Drawing.SystemColors.Control;
            this.gbConfiguration.Controls.Add(this.cbAngle);
            this.gbConfiguration.Controls.Add(this.cbDistance);
            this.gbConfiguration.Controls.Add(this.cbTotalDistance);
            this.gbConfiguration.Controls.Add(this.cbTime);
            this.gbConfiguration.Location = new System.Drawing.Point(5, 3);
            this.gbConfiguration.Name = "gbConfiguration";
            this.gbConfiguration.Size = new System.Drawing.Size(210, 110);
            this.gbConfiguration.TabIndex = 17;
            this.gbConfiguration.TabStop = false;
            this.gbConfiguration.Text = "Configuración";
            // 
            // cbAngle
            // 
            this.cbAngle.AutoSize = true;
            this.cbAngle.Location = new System.Drawing.Point(30, 110);
            this.cbAngle.Name = "cbAngle";
            this.cbAngle.Size = new System.Drawing.Size(104, 17);
            this.cbAngle.TabIndex = 3;
            this.cbAngle.Text = "Resetear ángulo";
            this.cbAngle.UseVisualStyleBackColor = true;
            this.cbAngle.Visible = false;
            // 
            // cbDistance
            // 
            this.cbDistance.AutoSize = true;
            this.cbDistance.Location = new System.Drawing.Point(30, 57);
            this.cbDistance.Name = "cbDistance";
            this.cbDistance.Size = new System.Drawing.Size(148, 17);
            this.cbDistance.TabIndex = 2;
            this.cbDistance.Text = "Resetear distancia parcial";
            this.cbDistance.UseVisualStyleBackColor = true;
            // 
            // cbTotalDistance
            // 
            this.cbTotalDistance.AutoSize = true;
            this.cbTotalDistance.Location = new System.Drawing.Point(30, 85);
            this.cbTotalDistance.Name = "cbTotalDistance";
            this.cbTotalDistance.Size = new System.Drawing.Size(152, 17);
            this.cbTotalDistance.TabIndex = 1;
            this.cbTotalDistance.Text = "Resetear cuentakilómetros";
            this.cbTotalDistance.UseVisualStyleBackColor = true;
            // 
            // cbTime
            // 
            this.cbTime.AutoSize = true;
            this.cbTime.Location = new System.Drawing.Point(30, 29);
            this.cbTime.Name = "cbTime";
            this.cbTime.Size = new System.Drawing.Size(103, 17);
            this.cbTime.TabIndex = 0;
            this.cbTime.Text = "Resetear tiempo";
            this.cbTime.UseVisualStyleBackColor = true;
            // 
            // PropResetMoveInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbConfiguration);
            this.Name = "PropResetMoveInfoPanel";
            this.Size = new System.Drawing.Size(220, 120);
            this.Load += new System.EventHandler(this.PropResetMoveInfoPanel_Load);
            this.gbConfiguration.ResumeLayout(false);
            this.gbConfiguration.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
