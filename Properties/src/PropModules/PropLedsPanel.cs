/*
 * Edits a PropLeds module by mapping two fixed combo lists onto enums. Load selects the items
 * whose indices equal the stored Led and Status values. UpdateProperties casts the chosen indices
 * back and passes them to property.Update, changing the new or passed-in module in place.
 */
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
        private ComboBox cbStatus;
        private Label lStatus;
        private ComboBox cbLed;
        private Label lLed;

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
            cbLed.SelectedIndex = (int) property.Led;
            // Example: a Status of 2 selects the third item, Parpadear. A value past the item
            // count, such as 5 for Led, makes the SelectedIndex setter throw.
            cbStatus.SelectedIndex = (int) property.Status;
        }
        public override void UpdateProperties()
        {
            // The combos are DropDownList and Load always selects an item, so the index is never
            // typed text; -1 would still cast to an out-of-range enum value.
            property.Update((Leds) cbLed.SelectedIndex, (LedStatus) cbStatus.SelectedIndex);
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

        /// <summary>
        /// The item lists below fix the index mapping used by Load and UpdateProperties, so
        /// reordering or inserting items changes which enum values they stand for.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbConfiguration = new System.Windows.Forms.GroupBox();
            this.cbStatus = new System.Windows.Forms.ComboBox();
            this.lStatus = new System.Windows.Forms.Label();
            this.cbLed = new System.Windows.Forms.ComboBox();
            this.lLed = new System.Windows.Forms.Label();
            this.gbConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbConfiguration
            // 
            this.gbConfiguration.BackColor = System.Drawing.SystemColors.Control;
            this.gbConfiguration.Controls.Add(this.cbStatus);
            this.gbConfiguration.Controls.Add(this.lStatus);
            this.gbConfiguration.Controls.Add(this.cbLed);
            this.gbConfiguration.Controls.Add(this.lLed);
            this.gbConfiguration.Location = new System.Drawing.Point(5, 3);
            this.gbConfiguration.Name = "gbConfiguration";
            this.gbConfiguration.Size = new System.Drawing.Size(190, 125);
            this.gbConfiguration.TabIndex = 17;
            this.gbConfiguration.TabStop = false;
            this.gbConfiguration.Text = "Configuración";
            // 
            // cbStatus
            // 
            this.cbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStatus.FormattingEnabled = true;
            this.cbStatus.Items.AddRange(new object[] {
            "Encender",
            "Apagar",
            "Parpadear"});
            this.cbStatus.Location = new System.Drawing.Point(25, 91);
            this.cbStatus.Name = "cbStatus";
            this.cbStatus.Size = new System.Drawing.Size(140, 21);
            this.cbStatus.TabIndex = 17;
            // 
            // lStatus
            // 
            this.lStatus.AutoSize = true;
            this.lStatus.Location = new System.Drawing.Point(25, 75);
            this.lStatus.Name = "lStatus";
            this.lStatus.Size = new System.Drawing.Size(43, 13);
            this.lStatus.TabIndex = 16;
            this.lStatus.Text = "Acción:";
            // 
            // cbLed
            // 
            this.cbLed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLed.FormattingEnabled = true;
            this.cbLed.Items.AddRange(new object[] {
            "Todos",
            "Delantero izquierdo",
            "Delantero derecho",
            "Superior verde",
            "Superior rojo"});
            this.cbLed.Location = new System.Drawing.Point(25, 41);
            this.cbLed.Name = "cbLed";
            this.cbLed.Size = new System.Drawing.Size(140, 21);
            this.cbLed.TabIndex = 14;
            // 
            // lLed
            // 
            this.lLed.AutoSize = true;
            this.lLed.Location = new System.Drawing.Point(25, 25);
            this.lLed.Name = "lLed";
            this.lLed.Size = new System.Drawing.Size(33, 13);
            this.lLed.TabIndex = 13;
            this.lLed.Text = "Leds:";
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
