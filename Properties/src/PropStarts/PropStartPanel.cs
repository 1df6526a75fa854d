/*
 * Builds, when the control loads, one label and one text box for each variable name passed in,
 * stacked in 20-pixel rows inside an inner panel. The inner panel sits in a fixed 150-pixel-high
 * outer panel that clips it, and the vertical scroll bar moves it up and down so long lists can be
 * reached. Each created text box is also kept in a list in the same order as the variables.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Properties.PropStarts
{
	public class PropStartPanel  : PropertiesPanel
	{
		private System.Windows.Forms.GroupBox gbConfiguration;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.VScrollBar vScrollBar;
		private System.Windows.Forms.Panel pInternal;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private ResourceManager messages;
		private PropStart property;
		private ArrayList variables;
		private ArrayList textBoxes = new ArrayList();

		public PropStartPanel(ArrayList variables)
		{
			InitializeComponent();
			messages = new ResourceManager ("Properties.Messages", typeof(PropStartPanel).Assembly);
			property = new PropStart();
			this.variables = variables;
		}

		public PropStartPanel(PropStart property, ArrayList variables)
		{
			InitializeComponent();
			messages = new ResourceManager ("Properties.Messages", typeof(PropStartPanel).Assembly);
			this.property = property;
			this.variables = variables;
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
			this.gbConfiguration = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pInternal = new System.Windows.Forms.Panel();
			this.vScrollBar = new System.Windows.Forms.VScrollBar();
			this.gbConfiguration.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbConfiguration
			// 
			this.gbConfiguration.BackColor = System.Drawing.SystemColors.Control;
			this.gbConfiguration.Controls.Add(this.panel1);
			this.gbConfiguration.Location = new System.Drawing.Point(5, 3);
			this.gbConfiguration.Name = "gbConfiguration";
			this.gbConfiguration.Size = new System.Drawing.Size(220, 180);
			this.gbConfiguration.TabIndex = 17;
			this.gbConfiguration.TabStop = false;
			this.gbConfiguration.Text = "Inicialización";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.pInternal);
			this.panel1.Controls.Add(this.vScrollBar);
			this.panel1.Location = new System.Drawing.Point(20, 20);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(174, 150);
			this.panel1.TabIndex = 0;
			// 
			// pInternal
			// 
			this.pInternal.Location = new System.Drawing.Point(3, 3);
			this.pInternal.Name = "pInternal";
			this.pInternal.Size = new System.Drawing.Size(150, 144);
			this.pInternal.TabIndex = 1;
			// 
			// vScrollBar
			// 
			this.vScrollBar.Location = new System.Drawing.Point(156, 0);
			this.vScrollBar.Name = "vScrollBar";
			this.vScrollBar.Size = new System.Drawing.Size(17, 150);
			this.vScrollBar.TabIndex = 0;
			this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
			// 
			// PropStartPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbConfiguration);
			this.Name = "PropStartPanel";
			this.Size = new System.Drawing.Size(230, 190);
			this.Load += new System.EventHandler(this.PropStartPanel_Load);
			this.gbConfiguration.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public override iProperty Properties
		{
			get{return property;}
		}

		public override void UpdateProperties()
		{
			
		}

		private void PropStartPanel_Load(object sender, System.EventArgs e)
		{
			// Row i puts its label at y 5+20i and its text box at 2+20i, three pixels higher; for
			// i=2 that is 45 and 42.
			for (int i = 0 ; (i < this.variables.Count) ; i++)
			{
				Label lbl = new Label();
				lbl.Text = (string)this.variables[i];
				lbl.Location = new Point(5, 5+i*20);
				lbl.AutoSize = true;

				TextBox txt = new TextBox();
				txt.Location = new Point(90,2+(20)*i);
				txt.Size = new Size(40 ,20);
				this.pInternal.Controls.Add(lbl);
				this.pInternal.Controls.Add(txt);
				this.textBoxes.Add(txt);
			}
			// Height grows with the count: ten variables give 200 pixels, more than the 150-pixel
			// window, so the rest must be scrolled into view.
			this.pInternal.Size= new Size(150, 20*this.variables.Count);
			// At the bar's end the inner panel's bottom meets the visible area's.
			this.vScrollBar.LargeChange = this.panel1.Height;
			// With ten variables Bottom is 3+200=203 and LargeChange is 150, so the bar's highest
			// value is 203-150+1=54 and Top becomes 3-54=-51.
			this.vScrollBar.Maximum = this.pInternal.Bottom;
		}

		private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			// 3 is the inner panel's top in the designer.
			this.pInternal.Top = 3 - e.NewValue;
		}
	}
}
