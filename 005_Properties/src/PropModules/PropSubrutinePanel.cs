using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Properties.PropModules
{
	/// <summary>
	/// Panel for choosing which subroutine a block calls, from the names passed in at construction.
	/// </summary>
	public class PropSubrutinePanel : PropertiesPanel 
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox cbTime;
		private System.Windows.Forms.Label lTime;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private ResourceManager messages;
		private PropSubrutine property;
		private ArrayList subrutines;

		public PropSubrutinePanel(ArrayList subrutines)
		{
			InitializeComponent();
			messages = new ResourceManager ("Properties.Messages", typeof(PropSubrutinePanel).Assembly);
			property = new PropSubrutine();
			this.subrutines =  subrutines;
		}

		public PropSubrutinePanel(PropSubrutine property, ArrayList subrutines)
		{
			InitializeComponent();
			messages = new ResourceManager ("Properties.Messages", typeof(PropSubrutinePanel).Assembly);
			this.property = property;
			this.subrutines =  subrutines;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbTime = new System.Windows.Forms.ComboBox();
			this.lTime = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox1.Controls.Add(this.cbTime);
			this.groupBox1.Controls.Add(this.lTime);
			this.groupBox1.Location = new System.Drawing.Point(5, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(190, 75);
			this.groupBox1.TabIndex = 19;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Configuración";
			// 
			// cbTime
			// 
			this.cbTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTime.FormattingEnabled = true;
			this.cbTime.Location = new System.Drawing.Point(25, 41);
			this.cbTime.Name = "cbTime";
			this.cbTime.Size = new System.Drawing.Size(140, 21);
			this.cbTime.TabIndex = 17;
			// 
			// lTime
			// 
			this.lTime.AutoSize = true;
			this.lTime.Location = new System.Drawing.Point(25, 25);
			this.lTime.Name = "lTime";
			this.lTime.Size = new System.Drawing.Size(55, 13);
			this.lTime.TabIndex = 16;
			this.lTime.Text = "Subrutina:";
			// 
			// PropSubrutinePanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Name = "PropSubrutinePanel";
			this.Size = new System.Drawing.Size(201, 85);
			this.Load += new System.EventHandler(this.PropSubrutinePanel_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		public override iProperty Properties
		{
			get{return property;}
		}

		/// <summary>
		/// Items are filled on Load, so the combo is empty until then. If the stored subroutine is
		/// not among the names, no item is selected.
		/// </summary>
		private void PropSubrutinePanel_Load(object sender, System.EventArgs e)
		{
			foreach (string str in subrutines)
				this.cbTime.Items.Add(str);
			this.cbTime.SelectedItem = this.property.Subrutine;
		}

		public override void UpdateProperties()
		{
			// Nothing is written to the property while no subroutine is selected, so the exception
			// leaves the previous value in place.
			if (this.cbTime.SelectedIndex==-1)
				throw new PropertiesException("Must be seleted one subrutine");
			property.Update(this.cbTime.SelectedItem.ToString());
		}
	}
}
