namespace Properties.PropConditionals {
    partial class PropOptoPanel {
        /// <summary> 
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de componentes

        /// <summary> 
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent() {
            this.gbConfiguration = new System.Windows.Forms.GroupBox();
            this.cbRightOpto = new System.Windows.Forms.ComboBox();
            this.lRightOpto = new System.Windows.Forms.Label();
            this.cbLeftOpto = new System.Windows.Forms.ComboBox();
            this.lLeftOpto = new System.Windows.Forms.Label();
            this.gbConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbConfiguration
            // 
            this.gbConfiguration.BackColor = System.Drawing.SystemColors.Control;
            this.gbConfiguration.Controls.Add(this.cbRightOpto);
            this.gbConfiguration.Controls.Add(this.lRightOpto);
            this.gbConfiguration.Controls.Add(this.cbLeftOpto);
            this.gbConfiguration.Controls.Add(this.lLeftOpto);
            this.gbConfiguration.Location = new System.Drawing.Point(5, 3);
            this.gbConfiguration.Name = "gbConfiguration";
            this.gbConfiguration.Size = new System.Drawing.Size(190, 125);
            this.gbConfiguration.TabIndex = 18;
            this.gbConfiguration.TabStop = false;
            this.gbConfiguration.Text = "Configuración";
            // 
            // cbRightOpto
            // 
            this.cbRightOpto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRightOpto.FormattingEnabled = true;
            this.cbRightOpto.Items.AddRange(new object[] {
            "Blanco",
            "Negro",
            "No chequear"});
            this.cbRightOpto.Location = new System.Drawing.Point(25, 91);
            this.cbRightOpto.Name = "cbRightOpto";
            this.cbRightOpto.Size = new System.Drawing.Size(140, 21);
            this.cbRightOpto.TabIndex = 17;
            // 
            // lRightOpto
            // 
            this.lRightOpto.AutoSize = true;
            this.lRightOpto.Location = new System.Drawing.Point(25, 75);
            this.lRightOpto.Name = "lRightOpto";
            this.lRightOpto.Size = new System.Drawing.Size(80, 13);
            this.lRightOpto.TabIndex = 16;
            this.lRightOpto.Text = "Línea derecha:";
            // 
            // cbLeftOpto
            // 
            this.cbLeftOpto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLeftOpto.FormattingEnabled = true;
            this.cbLeftOpto.Items.AddRange(new object[] {
            "Blanco",
            "Negro",
            "No chequear"});
            this.cbLeftOpto.Location = new System.Drawing.Point(25, 41);
            this.cbLeftOpto.Name = "cbLeftOpto";
            this.cbLeftOpto.Size = new System.Drawing.Size(140, 21);
            this.cbLeftOpto.TabIndex = 14;
            // 
            // lLeftOpto
            // 
            this.lLeftOpto.AutoSize = true;
            this.lLeftOpto.Location = new System.Drawing.Point(25, 25);
            this.lLeftOpto.Name = "lLeftOpto";
            this.lLeftOpto.Size = new System.Drawing.Size(83, 13);
            this.lLeftOpto.TabIndex = 13;
            this.lLeftOpto.Text = "Línea izquierda:";
            // 
            // PropOptoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbConfiguration);
            this.Name = "PropOptoPanel";
            this.Size = new System.Drawing.Size(200, 135);
            this.Load += new System.EventHandler(this.PropOptoPanel_Load);
            this.gbConfiguration.ResumeLayout(false);
            this.gbConfiguration.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbConfiguration;
        private System.Windows.Forms.ComboBox cbRightOpto;
        private System.Windows.Forms.Label lRightOpto;
        private System.Windows.Forms.ComboBox cbLeftOpto;
        private System.Windows.Forms.Label lLeftOpto;
    }
}
