namespace Properties.PropModules {
	partial class PropAssignSensorPanel {
		/// <summary> 
		/// Variable del diseñador necesaria.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Limpiar los recursos que se estén utilizando.
		/// </summary>
		/// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario.</param>
		protected override void Dispose( bool disposing ) {
			if( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Código generado por el Diseñador de componentes

		/// <summary> 
		/// Método necesario para admitir el Diseñador. No se puede modificar
		/// el contenido de este método con el editor de código.
		/// </summary>
		private void InitializeComponent() {
			this.gbConfiguration = new System.Windows.Forms.GroupBox();
			this.cbSensor = new System.Windows.Forms.ComboBox();
			this.lSensor = new System.Windows.Forms.Label();
			this.cbVariable = new System.Windows.Forms.ComboBox();
			this.lVariable = new System.Windows.Forms.Label();
			this.gbConfiguration.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbConfiguration
			// 
			this.gbConfiguration.BackColor = System.Drawing.SystemColors.Control;
			this.gbConfiguration.Controls.Add( this.cbSensor );
			this.gbConfiguration.Controls.Add( this.lSensor );
			this.gbConfiguration.Controls.Add( this.cbVariable );
			this.gbConfiguration.Controls.Add( this.lVariable );
			this.gbConfiguration.Location = new System.Drawing.Point( 5, 3 );
			this.gbConfiguration.Name = "gbConfiguration";
			this.gbConfiguration.Size = new System.Drawing.Size( 190, 125 );
			this.gbConfiguration.TabIndex = 17;
			this.gbConfiguration.TabStop = false;
			this.gbConfiguration.Text = "Configuración";
			// 
			// cbSensor
			// 
			this.cbSensor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSensor.FormattingEnabled = true;
			this.cbSensor.Items.AddRange( new object[] {
            "Luminosidad",
            "Línea izquierda",
            "Línea derecha",
            "Obstáculo izquierdo",
            "Obstáculo derecho"} );
			this.cbSensor.Location = new System.Drawing.Point( 25, 91 );
			this.cbSensor.Name = "cbSensor";
			this.cbSensor.Size = new System.Drawing.Size( 140, 21 );
			this.cbSensor.TabIndex = 17;
			// 
			// lSensor
			// 
			this.lSensor.AutoSize = true;
			this.lSensor.Location = new System.Drawing.Point( 25, 75 );
			this.lSensor.Name = "lSensor";
			this.lSensor.Size = new System.Drawing.Size( 40, 13 );
			this.lSensor.TabIndex = 16;
			this.lSensor.Text = "Sensor";
			// 
			// cbVariable
			// 
			this.cbVariable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbVariable.FormattingEnabled = true;
			this.cbVariable.Location = new System.Drawing.Point( 25, 41 );
			this.cbVariable.Name = "cbVariable";
			this.cbVariable.Size = new System.Drawing.Size( 140, 21 );
			this.cbVariable.TabIndex = 14;
			// 
			// lVariable
			// 
			this.lVariable.AutoSize = true;
			this.lVariable.Location = new System.Drawing.Point( 25, 25 );
			this.lVariable.Name = "lVariable";
			this.lVariable.Size = new System.Drawing.Size( 94, 13 );
			this.lVariable.TabIndex = 13;
			this.lVariable.Text = "Variable a asignar:";
			// 
			// PropAssignSensorPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.gbConfiguration );
			this.Name = "PropAssignSensorPanel";
			this.Size = new System.Drawing.Size( 200, 135 );
			this.Load += new System.EventHandler( this.PropAssignSensorPanel_Load );
			this.gbConfiguration.ResumeLayout( false );
			this.gbConfiguration.PerformLayout();
			this.ResumeLayout( false );

		}

		#endregion

		private System.Windows.Forms.GroupBox gbConfiguration;
		private System.Windows.Forms.ComboBox cbSensor;
		private System.Windows.Forms.Label lSensor;
		private System.Windows.Forms.ComboBox cbVariable;
		private System.Windows.Forms.Label lVariable;
	}
}
