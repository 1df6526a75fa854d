/*
 * A WinForms panel that edits a PropInfrared condition through two drop-down lists, one per side,
 * each offering three choices. On Load the lists are set from the property's LeftStatus and
 * RightStatus. UpdateProperties casts each selected index back to InfraStatus and passes both to
 * property.Update. Properties exposes the object being edited.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;              // Needed for type Color
using System.Resources;

namespace Properties.PropConditionals
{
    /// <summary>
    /// Panel de configuración de la condición de sensores infrarrojos.
    /// </summary>
    public class PropInfraredPanel : PropertiesPanel
    {
        #region Private Members

        private System.Windows.Forms.GroupBox gbConfiguration;
        private System.Windows.Forms.ComboBox cbRightInfrared;
        private System.Windows.Forms.Label lRightInfrared;
        private System.Windows.Forms.ComboBox cbLeftInfrared;
        private System.Windows.Forms.Label lLeftInfrared;
        private ResourceManager messages;
        private PropInfrared property;
        private System.ComponentModel.IContainer components = null;

        #endregion

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbConfiguration = new System.Windows.Forms.GroupBox();
            this.cbRightInfrared = new System.Windows.Forms.ComboBox();
            this.lRightInfrared = new System.Windows.Forms.Label();
            this.cbLeftInfrared = new System.Windows.Forms.ComboBox();
            this.lLeftInfrared = new System.Windows.Forms.Label();
            this.gbConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbConfiguration
            // 
            this.gbConfiguration.BackColor = System.Drawing.SystemColors.Control;
            this.gbConfiguration.Controls.Add(this.cbRightInfrared);
            this.gbConfiguration.Controls.Add(this.lRightInfrared);
            this.gbConfiguration.Controls.Add(this.cbLeftInfrared);
            this.gbConfiguration.Controls.Add(this.lLeftInfrared);
            this.gbConfiguration.Location = new System.Drawing.Point(5, 3);
            this.gbConfiguration.Name = "gbConfiguration";
            this.gbConfiguration.Size = new System.Drawing.Size(190, 125);
            this.gbConfiguration.TabIndex = 17;
            this.gbConfiguration.TabStop = false;
            this.gbConfiguration.Text = "Configuración";
            // 
            // cbRightInfrared
            // 
            this.cbRightInfrared.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRightInfrared.FormattingEnabled = true;
            this.cbRightInfrared.Items.AddRange(new object[] {
            "Hay obstáculo",
            "No hay obstáculo",
            "No chequear"});
            this.cbRightInfrared.Location = new System.Drawing.Point(25, 91);
            this.cbRightInfrared.Name = "cbRightInfrared";
            this.cbRightInfrared.Size = new System.Drawing.Size(140, 21);
            this.cbRightInfrared.TabIndex = 17;
            // 
            // lRightInfrared
            // 
            this.lRightInfrared.AutoSize = true;
            this.lRightInfrared.Location = new System.Drawing.Point(25, 75);
            this.lRightInfrared.Name = "lRightInfrared";
            this.lRightInfrared.Size = new System.Drawing.Size(97, 13);
            this.lRightInfrared.TabIndex = 16;
            this.lRightInfrared.Text = "Obstáculo derecho";
            // 
            // cbLeftInfrared
            // 
            this.cbLeftInfrared.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLeftInfrared.FormattingEnabled = true;
            this.cbLeftInfrared.Items.AddRange(new object[] {
            "Hay obstáculo",
            "No hay obstáculo",
            "No chequear"});
            this.cbLeftInfrared.Location = new System.Drawing.Point(25, 41);
            this.cbLeftInfrared.Name = "cbLeftInfrared";
            this.cbLeftInfrared.Size = new System.Drawing.Size(140, 21);
            this.cbLeftInfrared.TabIndex = 14;
            // 
            // lLeftInfrared
            // 
            this.lLeftInfrared.AutoSize = true;
            this.lLeftInfrared.Location = new System.Drawing.Point(25, 25);
            this.lLeftInfrared.Name = "lLeftInfrared";
            this.lLeftInfrared.Size = new System.Drawing.Size(100, 13);
            this.lLeftInfrared.TabIndex = 13;
            this.lLeftInfrared.Text = "Obstáculo izquierdo";
            // 
            // PropInfraredPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbConfiguration);
            this.Name = "PropInfraredPanel";
            this.Size = new System.Drawing.Size(200, 135);
            this.Load += new System.EventHandler(this.PropInfraredPanel_Load);
            this.gbConfiguration.ResumeLayout(false);
            this.gbConfiguration.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructors y Destructors

        public PropInfraredPanel()
        {
            InitializeComponent();
            messages = new ResourceManager("Properties.Messages", typeof(PropInfraredPanel).Assembly);
            // Without an argument the panel edits a fresh PropInfrared, so Load shows whatever
            // statuses that object starts with.
            property = new PropInfrared();
        }
        
        /// <summary>
        /// Constructor que toma como parámetro la propiedad a configurar
        /// </summary>
        /// <param name="property">Propiedad a configurar</param>
        public PropInfraredPanel (PropInfrared property)
        {
            InitializeComponent();
            messages = new ResourceManager("Properties.Messages", typeof(PropInfraredPanel).Assembly);
            // Keeps the caller's object itself, so UpdateProperties changes it in place and the
            // caller sees the new statuses.
            this.property = property;
        }
        #endregion

        #region Métodos sobreeescritos de la clase base

        // Actualiza la configuración de la propiedad existente con la nueva configuración
        // proveniente del panel
        public override void UpdateProperties()
        {
            // Both sides Undefined is rejected before Update runs, so a failed update leaves the
            // property's earlier statuses intact.
            if( cbLeftInfrared.SelectedIndex == (int)InfraStatus.Undefined && cbRightInfrared.SelectedIndex == (int)InfraStatus.Undefined )throw new PropertiesException("Can't be both Indefined");
            property.Update((InfraStatus)cbLeftInfrared.SelectedIndex, (InfraStatus)cbRightInfrared.SelectedIndex);
        }

        public override iProperty Properties
        {
            get{ return property; }
        }

        private void PropInfraredPanel_Load(object sender, System.EventArgs e)
        {
            // The casts assume each list's item order matches the numeric InfraStatus values. A
            // status below -1 or at or past the item count (3) would make the SelectedIndex setter
            // throw.
            cbLeftInfrared.SelectedIndex = (int)property.LeftStatus;
            cbRightInfrared.SelectedIndex = (int)property.RightStatus;
        }

        #endregion
    }
}
