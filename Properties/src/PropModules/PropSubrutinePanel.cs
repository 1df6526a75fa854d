/*
 * Lets the user choose one subroutine name for a PropSubrutine from a list of names supplied by
 * the caller. The constructor either starts from a new PropSubrutine or edits the one passed in.
 * When the control loads, the combo box is filled from the list and the property's current name is
 * preselected. UpdateProperties then copies the chosen name into the property, which the
 * Properties getter hands back.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Properties.PropModules
{
	public class PropSubrutinePanel : PropertiesPanel 
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox cbSubrutine;
		private System.Windows.Forms.Label lSubrutine;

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
			this.cbSubrutine = new System.Windows.Forms.ComboBox();
			this.lSubrutine = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox1.Controls.Add(this.cbSubrutine);
			this.groupBox1.Controls.Add(this.lSubrutine);
			this.groupBox1.Location = new System.Drawing.Point(5, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(190, 75);
			this.groupBox1.TabIndex = 19;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Configuración";
			// 
			// cbSubrutine
			// 
			this.cbSubrutine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSubrutine.FormattingEnabled = true;
			this.cbSubrutine.Location = new System.Drawing.Point(25, 41);
			this.cbSubrutine.Name = "cbSubrutine";
			this.cbSubrutine.Size = new System.Drawing.Size(140, 21);
			this.cbSubrutine.TabIndex = 17;
			// 
			// lSubrutine
			// 
			this.lSubrutine.AutoSize = true;
			this.lSubrutine.Location = new System.Drawing.Point(25, 25);
			this.lSubrutine.Name = "lSubrutine";
			this.lSubrutine.Size = new System.Drawing.Size(55, 13);
			this.lSubrutine.TabIndex = 16;
			this.lSubrutine.Text = "Subrutina:";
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

		private void PropSubrutinePanel_Load(object sender, System.EventArgs e)
		{
			foreach (string str in subrutines)
				this.cbSubrutine.Items.Add(str);
			// Items are the caller's strings, so a name that is not in the list matches nothing
			// and the box stays unselected.
			this.cbSubrutine.SelectedItem = this.property.Subrutine;
		}

		public override void UpdateProperties()
		{
			// Index -1 means no choice, including a stored name that was missing from the list;
			// the exception stops the update before a null item reaches ToString.
			if (this.cbSubrutine.SelectedIndex==-1)
				throw new PropertiesException("Must be seleted one subrutine");
			property.Update(this.cbSubrutine.SelectedItem.ToString());
		}
	}
}
