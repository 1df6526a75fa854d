/*
 * Edits a PropPause wait time, which is either a constant from 1 to 255 or the name of a variable.
 * Load copies the property into the controls, and choosing the constant entry enables the numeric
 * box. The value handler shows the constant in seconds, and UpdateProperties validates the choice
 * and writes it back through PropPause.Update.
 */
namespace Properties.PropModules
{   
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Resources;

	/// <summary>
	/// Clase PropPausePanel para los panels de propiedades relacionadadas con el
	/// actor Pause, siendo derivado de la Interfaz PropertiesPanel. 
	/// 
	/// </summary>
	public class PropPausePanel : PropertiesPanel
	{
		private ResourceManager messages;
		private PropPause property;
		private ArrayList variables;
		private System.ComponentModel.IContainer components = null;
		//Creador. Necesitamos un arrayList que  contenga el nombre de las variables.
		public PropPausePanel(ArrayList variables)
		{
			//
			// Required for Windows Form Designer support
			//
			 	InitializeComponent();
			 	
			messages = new ResourceManager("Properties.Messages",
											typeof(PropPausePanel).Assembly);
			property = new PropPause();
			this.variables=variables;
		}
			//Constructor que permite la inicialización con un PropPause cualquiera.
		public PropPausePanel(PropPause property, ArrayList variables)
		{
			//
			// Required for Windows Form Designer support
			//
			 	InitializeComponent();
			 	
			 	
			messages = new ResourceManager("Properties.Messages",
											typeof(PropPausePanel).Assembly);
			this.property=property;
			this.variables=variables;
		}
		//Propiedad property, realiza la función de acceso a property.

		public override iProperty Properties { get { return property;}}
		
		private void PropPausePanel_Load(object sender, System.EventArgs e)
		{
			// Names follow the designer's constant entry, so variables[i] appears at index i+1.
			foreach(string st in variables)
				cbTime.Items.Add(st);
				
			// The stored marker "constant" maps to index 0, whose displayed text is "constante".
			if (property.Variable=="constant")
				cbTime.SelectedIndex=0;
			else
				cbTime.SelectedItem=property.Variable;
			// Must lie in the box's 1..255 range or the setter throws; nudTime_ValueChanged runs
			// only if this differs from the current 1, so a stored 1 keeps the designer's "0.05
			// seg." label.
			nudTime.Value=property.Value;
		}

		private void cbTime_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cbTime.SelectedIndex==0)
				nudTime.Enabled=true;
			else
				nudTime.Enabled=false;	
				
				 	
		}
		//Actualización de properties con los valores de la configuración.
		public override void UpdateProperties()
		{
			string time="constant";
			
			// No selection at all is rejected; index 0 leaves time as "constant".
			if (cbTime.SelectedIndex==-1)
				throw new PropertiesException("400 La configuración no es correcta");
			if (cbTime.SelectedIndex!=0)
				time= cbTime.SelectedItem.ToString();
		property.Update(time, Convert.ToInt32(nudTime.Value));
			
			
		}
		
		private void nudTime_ValueChanged(object sender, System.EventArgs e)
		{
			// Each unit counts as 0.05 seconds: dividing by 20 gives whole seconds, and the
			// remainder times 5 gives hundredths. For 47, 47/20 = 2 and 47%20*5 = 35, shown as
			// "2.35 seg.".
			int sicleTime=Convert.ToInt32(nudTime.Value)/20;
			int restTime=Convert.ToInt32(nudTime.Value)%20*5;
			
			// Remainders are multiples of 5, so only 0 and 5 need a leading zero: 40 gives "2.00
			// seg." and 1 gives "0.05 seg.".
			if (restTime<10)
			lHelpTime.Text=sicleTime+".0"+restTime+" seg.";
			else
			lHelpTime.Text=sicleTime+"."+restTime+" seg.";
			
			
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container only on explicit disposal, before the base class
			// releases the control.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lHelpTime = new System.Windows.Forms.Label();
			this.nudTime = new System.Windows.Forms.NumericUpDown();
			this.cbTime = new System.Windows.Forms.ComboBox();
			this.lTime = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudTime)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox1.Controls.Add(this.lHelpTime);
			this.groupBox1.Controls.Add(this.nudTime);
			this.groupBox1.Controls.Add(this.cbTime);
			this.groupBox1.Controls.Add(this.lTime);
			this.groupBox1.Location = new System.Drawing.Point(5, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(190, 95);
			this.groupBox1.TabIndex = 18;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Configuración";
			// 
			// lHelpTime
			// 
			this.lHelpTime.AutoSize = true;
			this.lHelpTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lHelpTime.Location = new System.Drawing.Point(84, 70);
			this.lHelpTime.Name = "lHelpTime";
			this.lHelpTime.Size = new System.Drawing.Size(51, 13);
			this.lHelpTime.TabIndex = 31;
			this.lHelpTime.Text = "0.05 seg.";
			// 
			// nudTime
			// 
			this.nudTime.BackColor = System.Drawing.SystemColors.Window;
			this.nudTime.Location = new System.Drawing.Point(28, 68);
			this.nudTime.Maximum = new System.Decimal(new int[] {
			255,
			0,
			0,
			0});
			this.nudTime.Minimum = new System.Decimal(new int[] {
			1,
			0,
			0,
			0});
			this.nudTime.Name = "nudTime";
			this.nudTime.Size = new System.Drawing.Size(50, 20);
			this.nudTime.TabIndex = 18;
			this.nudTime.Value = new System.Decimal(new int[] {
			1,
			0,
			0,
			0});
			this.nudTime.ValueChanged += new System.EventHandler(this.nudTime_ValueChanged);
			// 
			// cbTime
			// 
			this.cbTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTime.FormattingEnabled = true;
			this.cbTime.Items.AddRange(new object[] {
			"constante"});
			this.cbTime.Location = new System.Drawing.Point(25, 41);
			this.cbTime.Name = "cbTime";
			this.cbTime.Size = new System.Drawing.Size(140, 21);
			this.cbTime.TabIndex = 17;
			this.cbTime.SelectedIndexChanged += new System.EventHandler(this.cbTime_SelectedIndexChanged);
			// 
			// lTime
			// 
			this.lTime.AutoSize = true;
			this.lTime.Location = new System.Drawing.Point(25, 25);
			this.lTime.Name = "lTime";
			this.lTime.Size = new System.Drawing.Size(95, 13);
			this.lTime.TabIndex = 16;
			this.lTime.Text = "Tiempo de espera:";
			// 
			// PropPausePanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Name = "PropPausePanel";
			this.Size = new System.Drawing.Size(200, 105);
			this.Load += new System.EventHandler(this.PropPausePanel_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudTime)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.NumericUpDown nudTime;
		private System.Windows.Forms.ComboBox cbTime;
		private System.Windows.Forms.Label lTime;
		/// <summary>
		/// Shows the constant wait in seconds and is rewritten by nudTime_ValueChanged.
		/// </summary>
		private System.Windows.Forms.Label lHelpTime;
	}
}
