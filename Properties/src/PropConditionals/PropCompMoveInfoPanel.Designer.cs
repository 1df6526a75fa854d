namespace Properties.PropConditionals
{
    partial class PropCompMoveInfoPanel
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
            this.nudOperValueH = new System.Windows.Forms.NumericUpDown();
            this.cbOperVariableH = new System.Windows.Forms.ComboBox();
            this.lOperatorH = new System.Windows.Forms.Label();
            this.cbComparative = new System.Windows.Forms.ComboBox();
            this.nudOperValueL = new System.Windows.Forms.NumericUpDown();
            this.cbOperVariableL = new System.Windows.Forms.ComboBox();
            this.lOperatorL = new System.Windows.Forms.Label();
            this.cbMoveInformation = new System.Windows.Forms.ComboBox();
            this.lMoveInformation = new System.Windows.Forms.Label();
            this.gbConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudOperValueH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOperValueL)).BeginInit();
            this.SuspendLayout();
            // 
            // gbConfiguration
            // 
            this.gbConfiguration.BackColor = System.Drawing.SystemColors.Control;
            this.gbConfiguration.Controls.Add(this.nudOperValueH);
            this.gbConfiguration.Controls.Add(this.cbOperVariableH);
            this.gbConfiguration.Controls.Add(this.lOperatorH);
            this.gbConfiguration.Controls.Add(this.cbComparative);
            this.gbConfiguration.Controls.Add(this.nudOperValueL);
            this.gbConfiguration.Controls.Add(this.cbOperVariableL);
            this.gbConfiguration.Controls.Add(this.lOperatorL);
            this.gbConfiguration.Controls.Add(this.cbMoveInformation);
            this.gbConfiguration.Controls.Add(this.lMoveInformation);
            this.gbConfiguration.Location = new System.Drawing.Point(5, 3);
            this.gbConfiguration.Name = "gbConfiguration";
            this.gbConfiguration.Size = new System.Drawing.Size(250, 205);
            this.gbConfiguration.TabIndex = 15;
            this.gbConfiguration.TabStop = false;
            this.gbConfiguration.Text = "Configuración";
            // 
            // nudOperValueH
            // 
            this.nudOperValueH.BackColor = System.Drawing.SystemColors.Window;
            this.nudOperValueH.Enabled = false;
            this.nudOperValueH.Location = new System.Drawing.Point(171, 170);
            this.nudOperValueH.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nudOperValueH.Name = "nudOperValueH";
            this.nudOperValueH.Size = new System.Drawing.Size(50, 20);
            this.nudOperValueH.TabIndex = 30;
            // 
            // cbOperVariableH
            // 
            this.cbOperVariableH.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOperVariableH.Enabled = false;
            this.cbOperVariableH.FormattingEnabled = true;
            this.cbOperVariableH.Items.AddRange(new object[] {
            "constante"});
            this.cbOperVariableH.Location = new System.Drawing.Point(25, 169);
            this.cbOperVariableH.Name = "cbOperVariableH";
            this.cbOperVariableH.Size = new System.Drawing.Size(140, 21);
            this.cbOperVariableH.TabIndex = 29;
            this.cbOperVariableH.SelectedIndexChanged += new System.EventHandler(this.cbOperVariableH_SelectedIndexChanged);
            // 
            // lOperatorH
            // 
            this.lOperatorH.AutoSize = true;
            this.lOperatorH.Location = new System.Drawing.Point(25, 153);
            this.lOperatorH.Name = "lOperatorH";
            this.lOperatorH.Size = new System.Drawing.Size(92, 13);
            this.lOperatorH.TabIndex = 28;
            this.lOperatorH.Text = "Operando auxiliar:";
            // 
            // cbComparative
            // 
            this.cbComparative.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbComparative.FormattingEnabled = true;
            this.cbComparative.Items.AddRange(new object[] {
            ">",
            ">=",
            "<",
            "<=",
            "==",
            "!="});
            this.cbComparative.Location = new System.Drawing.Point(65, 75);
            this.cbComparative.Name = "cbComparative";
            this.cbComparative.Size = new System.Drawing.Size(60, 21);
            this.cbComparative.TabIndex = 27;
            // 
            // nudOperValueL
            // 
            this.nudOperValueL.BackColor = System.Drawing.SystemColors.Window;
            this.nudOperValueL.Location = new System.Drawing.Point(171, 125);
            this.nudOperValueL.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nudOperValueL.Name = "nudOperValueL";
            this.nudOperValueL.Size = new System.Drawing.Size(50, 20);
            this.nudOperValueL.TabIndex = 18;
            // 
            // cbOperVariableL
            // 
            this.cbOperVariableL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOperVariableL.FormattingEnabled = true;
            this.cbOperVariableL.Items.AddRange(new object[] {
            "constante"});
            this.cbOperVariableL.Location = new System.Drawing.Point(25, 124);
            this.cbOperVariableL.Name = "cbOperVariableL";
            this.cbOperVariableL.Size = new System.Drawing.Size(140, 21);
            this.cbOperVariableL.TabIndex = 17;
            this.cbOperVariableL.SelectedIndexChanged += new System.EventHandler(this.cbOperVariableL_SelectedIndexChanged);
            // 
            // lOperatorL
            // 
            this.lOperatorL.AutoSize = true;
            this.lOperatorL.Location = new System.Drawing.Point(25, 108);
            this.lOperatorL.Name = "lOperatorL";
            this.lOperatorL.Size = new System.Drawing.Size(57, 13);
            this.lOperatorL.TabIndex = 16;
            this.lOperatorL.Text = "Operando:";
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
            this.cbMoveInformation.Location = new System.Drawing.Point(25, 41);
            this.cbMoveInformation.Name = "cbMoveInformation";
            this.cbMoveInformation.Size = new System.Drawing.Size(180, 21);
            this.cbMoveInformation.TabIndex = 14;
            this.cbMoveInformation.SelectedIndexChanged += new System.EventHandler(this.cbMoveInformation_SelectedIndexChanged);
            // 
            // lMoveInformation
            // 
            this.lMoveInformation.AutoSize = true;
            this.lMoveInformation.Location = new System.Drawing.Point(25, 25);
            this.lMoveInformation.Name = "lMoveInformation";
            this.lMoveInformation.Size = new System.Drawing.Size(136, 13);
            this.lMoveInformation.TabIndex = 13;
            this.lMoveInformation.Text = "Información de movimiento:";
            // 
            // PropCompMoveInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbConfiguration);
            this.Name = "PropCompMoveInfoPanel";
            this.Size = new System.Drawing.Size(260, 215);
            this.Load += new System.EventHandler(this.PropCompMoveInfoPanel_Load);
            this.gbConfiguration.ResumeLayout(false);
            this.gbConfiguration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudOperValueH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOperValueL)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbConfiguration;
        private System.Windows.Forms.ComboBox cbComparative;
        private System.Windows.Forms.NumericUpDown nudOperValueL;
        private System.Windows.Forms.ComboBox cbOperVariableL;
        private System.Windows.Forms.Label lOperatorL;
        private System.Windows.Forms.ComboBox cbMoveInformation;
        private System.Windows.Forms.Label lMoveInformation;
        private System.Windows.Forms.NumericUpDown nudOperValueH;
        private System.Windows.Forms.ComboBox cbOperVariableH;
        private System.Windows.Forms.Label lOperatorH;

    }
}
