namespace Properties.PropModules
{
    partial class PropAssignMoveInfoPanel
    {
        /// <summary> 
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de componentes

        /// <summary> 
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido del método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbConfiguration = new System.Windows.Forms.GroupBox();
            this.cbMoveInformation = new System.Windows.Forms.ComboBox();
            this.lRadio = new System.Windows.Forms.Label();
            this.cbVariableH = new System.Windows.Forms.ComboBox();
            this.lVariableH = new System.Windows.Forms.Label();
            this.cbVariableL = new System.Windows.Forms.ComboBox();
            this.lVariableL = new System.Windows.Forms.Label();
            this.gbConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbConfiguration
            // 
            this.gbConfiguration.BackColor = System.Drawing.SystemColors.Control;
            this.gbConfiguration.Controls.Add(this.cbMoveInformation);
            this.gbConfiguration.Controls.Add(this.lRadio);
            this.gbConfiguration.Controls.Add(this.cbVariableH);
            this.gbConfiguration.Controls.Add(this.lVariableH);
            this.gbConfiguration.Controls.Add(this.cbVariableL);
            this.gbConfiguration.Controls.Add(this.lVariableL);
            this.gbConfiguration.Location = new System.Drawing.Point(5, 3);
            this.gbConfiguration.Name = "gbConfiguration";
            this.gbConfiguration.Size = new System.Drawing.Size(230, 175);
            this.gbConfiguration.TabIndex = 17;
            this.gbConfiguration.TabStop = false;
            this.gbConfiguration.Text = "Configuración";
            // 
            // cbMoveInformation
            // 
            this.cbMoveInformation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMoveInformation.FormattingEnabled = true;
            this.cbMoveInformation.Items.AddRange(new object[] {
            "Tiempo",
            "Velocidad izquierda",
            "Velocidad derecha",
            "Distancia izquierda",
            "Distancia derecha",
            "Ángulo",
            "Cuentakilómetros"});
            this.cbMoveInformation.Location = new System.Drawing.Point(25, 141);
            this.cbMoveInformation.Name = "cbMoveInformation";
            this.cbMoveInformation.Size = new System.Drawing.Size(180, 21);
            this.cbMoveInformation.TabIndex = 22;
            this.cbMoveInformation.SelectedIndexChanged += new System.EventHandler(this.cbMoveInformation_SelectedIndexChanged);
            // 
            // lRadio
            // 
            this.lRadio.AutoSize = true;
            this.lRadio.Location = new System.Drawing.Point(25, 125);
            this.lRadio.Name = "lRadio";
            this.lRadio.Size = new System.Drawing.Size(136, 13);
            this.lRadio.TabIndex = 21;
            this.lRadio.Text = "Información de movimiento:";
            // 
            // cbVariableH
            // 
            this.cbVariableH.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVariableH.FormattingEnabled = true;
            this.cbVariableH.Location = new System.Drawing.Point(25, 91);
            this.cbVariableH.Name = "cbVariableH";
            this.cbVariableH.Size = new System.Drawing.Size(140, 21);
            this.cbVariableH.TabIndex = 20;
            // 
            // lVariableH
            // 
            this.lVariableH.AutoSize = true;
            this.lVariableH.Location = new System.Drawing.Point(25, 75);
            this.lVariableH.Name = "lVariableH";
            this.lVariableH.Size = new System.Drawing.Size(83, 13);
            this.lVariableH.TabIndex = 19;
            this.lVariableH.Text = "Variable auxiliar:";
            // 
            // cbVariableL
            // 
            this.cbVariableL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVariableL.FormattingEnabled = true;
            this.cbVariableL.Location = new System.Drawing.Point(25, 41);
            this.cbVariableL.Name = "cbVariableL";
            this.cbVariableL.Size = new System.Drawing.Size(140, 21);
            this.cbVariableL.TabIndex = 14;
            // 
            // lVariableL
            // 
            this.lVariableL.AutoSize = true;
            this.lVariableL.Location = new System.Drawing.Point(25, 25);
            this.lVariableL.Name = "lVariableL";
            this.lVariableL.Size = new System.Drawing.Size(94, 13);
            this.lVariableL.TabIndex = 13;
            this.lVariableL.Text = "Variable a asignar:";
            // 
            // PropAssignMoveInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbConfiguration);
            this.Name = "PropAssignMoveInfoPanel";
            this.Size = new System.Drawing.Size(240, 185);
            this.Load += new System.EventHandler(this.PropAssignMoveInfoPanel_Load);
            this.gbConfiguration.ResumeLayout(false);
            this.gbConfiguration.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbConfiguration;
        private System.Windows.Forms.ComboBox cbVariableL;
        private System.Windows.Forms.Label lVariableL;
        private System.Windows.Forms.ComboBox cbMoveInformation;
        private System.Windows.Forms.Label lRadio;
        private System.Windows.Forms.ComboBox cbVariableH;
        private System.Windows.Forms.Label lVariableH;
    }
}
