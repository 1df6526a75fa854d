using System;
using System.Resources;
using System.Windows.Forms;

namespace Properties.PropModules
{
    /// <summary>
    /// Panel que define la pantalla de propiedades del módulo iPropModule PropLeds
    /// </summary>
    public class PropLedsPanel : PropertiesPanel
    {
        ResourceManager messages;
        PropLeds property;
        private System.ComponentModel.IContainer components = null;
        private GroupBox gbConfiguration;
        private ComboBox cbValor;
        private Label lRadio;
        private ComboBox cbVariable;
        private Label lVariable;

        public override iProperty Properties
        {
            get { return property; }
        }

        public PropLedsPanel()
        {
            InitializeComponent();

            messages = new ResourceManager("Properties.Messages", typeof(PropLedsPanel).Assembly);
            property = new PropLeds();
        }
        public PropLedsPanel(PropLeds property)
        {
            InitializeComponent();

            messages = new ResourceManager("Properties.Messages", typeof(PropLedsPanel).Assembly);
            this.property = property;
        }
        private void PropLedsPanel_Load(object sender, EventArgs e)
        {
            // The combo item order must match the Leds and LedStatus enum values, because indices
            // are cast directly to and from them.
            cbVariable.SelectedIndex = (int) property.Led;
            cbValor.SelectedIndex = (int) property.Status;
        }
        public override void UpdateProperties()
        {
            // The combos are DropDownList and Load always selects an item, so the index is never
            // typed text; -1 would still cast to an out-of-range enum value.
            property.Update((Leds) cbVariable.SelectedIndex, (LedStatus) cbValor.SelectedIndex);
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
            this.cbValor = new System.Windows.Forms.ComboBox();
            this.lRadio = new System.Windows.Forms.Label();
            this.cbVariable = new System.Windows.Forms.ComboBox();
            this.lVariable = new System.Windows.Forms.Label();
            this.gbConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbConfiguration
            // 
            this.gbConfiguration.BackColor = System.Drawing.SystemColors.Control;
            this.gbConfiguration.Controls.Add(this.cbValor);
            this.gbConfiguration.Controls.Add(this.lRadio);
            this.gbConfiguration.Controls.Add(this.cbVariable);
            this.gbConfiguration.Controls.Add(this.lVariable);
            this.gbConfiguration.Location = new System.Drawing.Point(5, 3);
            this.gbConfiguration.Name = "gbConfiguration";
            this.gbConfiguration.Size = new System.Drawing.Size(190, 125);
            this.gbConfiguration.TabIndex = 17;
            this.gbConfiguration.TabStop = false;
            this.gbConfiguration.Text = "Configuración";
            // 
            // cbValor
            // 
            this.cbValor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValor.FormattingEnabled = true;
            this.cbValor.Items.AddRange(new object[] {
            "Encender",
            "Apagar",
            "Parpadear"});
            this.cbValor.Location = new System.Drawing.Point(25, 91);
            this.cbValor.Name = "cbValor";
            this.cbValor.Size = new System.Drawing.Size(140, 21);
            this.cbValor.TabIndex = 17;
            // 
            // lRadio
            // 
            this.lRadio.AutoSize = true;
            this.lRadio.Location = new System.Drawing.Point(25, 75);
            this.lRadio.Name = "lRadio";
            this.lRadio.Size = new System.Drawing.Size(43, 13);
            this.lRadio.TabIndex = 16;
            this.lRadio.Text = "Acción:";
            // 
            // cbVariable
            // 
            this.cbVariable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVariable.FormattingEnabled = true;
            this.cbVariable.Items.AddRange(new object[] {
            "Todos",
            "Delantero izquierdo",
            "Delantero derecho",
            "Superior verde",
            "Superior rojo"});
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
            this.lVariable.Size = new System.Drawing.Size(33, 13);
            this.lVariable.TabIndex = 13;
            this.lVariable.Text = "Leds:";
            // 
            // PropLedsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbConfiguration);
            this.Name = "PropLedsPanel";
            this.Size = new System.Drawing.Size(200, 135);
            this.Load += new System.EventHandler(this.PropLedsPanel_Load);
            this.gbConfiguration.ResumeLayout(false);
            this.gbConfiguration.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
