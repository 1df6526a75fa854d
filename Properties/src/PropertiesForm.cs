/*
 * A modal dialog that lets the user pick one property type from a combo box and edit it in a
 * matching panel. Each constructor loads the type list for its kind of properties, fills the combo
 * box with localized names and, when existing properties are given, caches their panel under their
 * type. On load that type is selected, which fires the selection handler. The handler reuses or
 * builds the panel for the chosen type, swaps it into the form and recenters the form around it.
 * Accept makes the current panel update its properties and closes with OK, after which the caller
 * reads them through Properties.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using Properties.AuxiliarForms;

namespace Properties
{
	public class PropertiesForm : Form
	{
		private IContainer components = null;
		
		private ResourceManager messages;
		private Hashtable propTypes;
		/// <summary>
		/// Panels keyed by PropertyType, so switching back to a type shows the panel already built,
		/// with its edits kept.
		/// </summary>
		private Hashtable propPanels = new Hashtable();
		private ArrayList variables;
		private ArrayList subrutines;
		/// <summary>
		/// Panel currently shown; null until a type is selected.
		/// </summary>
		private PropertiesPanel actualPropPanel;
		/// <summary>
		/// Throws rather than returning null when no type was ever selected.
		/// </summary>
		public iProperty Properties
		{
			get
			{
				if (actualPropPanel != null)
					return actualPropPanel.Properties;
				else
					throw new PropertiesException("The properties are null");
			}
		}
		private System.Windows.Forms.Label lProperties;
		private System.Windows.Forms.ComboBox cbPropertiesTypes;
		private System.Windows.Forms.Button bCancel;
		private System.Windows.Forms.Button bAccept;
		
		public PropertiesForm(iPropStart properties, ArrayList variables, ArrayList subrutines)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			messages = new ResourceManager("Properties.Messages", typeof(PropertiesForm).Assembly);
			propTypes = Property.GetPropStartsTypes();
			LoadPropertyTypes();
			
			if (properties != null)
			{
				PropertiesPanel pp = Property.GetPanel(properties, variables, subrutines);
				propPanels.Add(properties.Type, pp);
			}
			
			// Stored for the selection handler, which builds panels for types not cached here.
			this.variables = variables;
			this.subrutines = subrutines;
		}
		
		public PropertiesForm(iPropModule properties, ArrayList variables, ArrayList subrutines)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			messages = new ResourceManager("Properties.Messages", typeof(PropertiesForm).Assembly);
			propTypes = Property.GetPropModulesTypes();
			LoadPropertyTypes();
			
			if (properties != null)
			{
				PropertiesPanel pp = Property.GetPanel(properties, variables, subrutines);
				propPanels.Add(properties.Type, pp);
			}
			
			this.variables = variables;
			this.subrutines = subrutines;
		}
		
		public PropertiesForm(iPropConditional properties, ArrayList variables, ArrayList subrutines)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			messages = new ResourceManager("Properties.Messages", typeof(PropertiesForm).Assembly);
			propTypes = Property.GetPropConditionalsTypes();
			LoadPropertyTypes();
			
			if (properties != null)
			{
				PropertiesPanel pp = Property.GetPanel(properties, variables, subrutines);
				propPanels.Add(properties.Type, pp);
			}
			
			this.variables = variables;
			this.subrutines = subrutines;
		}
		
		private void PropertiesForm_Load(object sender, EventArgs e)
		{
			Location = new Point(Location.X, Location.Y-130);
		
			// Setting SelectedItem fires cbPropertyTypes_SelectedIndexChanged, which shows the
			// cached panel; with no given properties nothing is selected and Accept stays
			// disabled.
			foreach(PropertyType pt in propPanels.Keys)
				cbPropertiesTypes.SelectedItem = messages.GetString(pt.ToString());
		}
		
		private void cbPropertyTypes_SelectedIndexChanged(object sender, EventArgs e)
		{
			bAccept.Enabled = true;
			// Combo index equals the propTypes key because LoadPropertyTypes adds items in key
			// order from 0 to Count-1.
			PropertyType pt = (PropertyType)propTypes[cbPropertiesTypes.SelectedIndex];
			if (propPanels.Contains(pt))
				LoadPropertiesPanel((PropertiesPanel)propPanels[pt]);
			else
			{
				PropertiesPanel pp = Property.GetPanel(pt, variables, subrutines);
				propPanels.Add(pt, pp);
				LoadPropertiesPanel(pp);
			}
		}

		private void bAccept_Click(object sender, EventArgs e)
		{
			try
			{
				// A PropertiesException here skips closing, so the dialog stays open with the
				// error message.
				actualPropPanel.UpdateProperties();
				
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (PropertiesException)
			{
				MessageForm mf = new MessageForm("Las propiedades no están configuradas correctamente", "Error", MessageFormIcon.Error);
				
				mf.ShowDialog();
			}
		}
		
		private void bCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		
		private void LoadPropertyTypes()
		{
			for (int i = 0; i < propTypes.Count; i++)
				cbPropertiesTypes.Items.Add(
					messages.GetString(((PropertyType)propTypes[i]).ToString()));
		}
		
		private void LoadPropertiesPanel(PropertiesPanel propertiesPanel)
		{
			// The old panel is only detached; it stays in propPanels for reuse.
			if (actualPropPanel != null)
				this.Controls.Remove(actualPropPanel);
			actualPropPanel = propertiesPanel;
			this.Controls.Add(actualPropPanel);
			// For Mono: a NumericUpDown ignores the first typed text until a Value set by code has changed it.
			foreach (Control group in actualPropPanel.Controls)
				foreach (Control control in group.Controls)
					if (control is NumericUpDown)
					{
						NumericUpDown nud = (NumericUpDown)control;
						decimal value = nud.Value;
						// Forces a real change before restoring: value 5 with Maximum 100 goes to
						// 100 then back to 5; a value already at Maximum goes through Minimum
						// instead.
						nud.Value = (value == nud.Maximum) ? nud.Minimum : nud.Maximum;
						nud.Value = value;
					}
			
			// Current horizontal center, kept so the resize grows evenly on both sides: X 100 and
			// width 300 give 250, and a new width of 400 moves X to 50.
			int x = Location.X+(Size.Width/2);
			
			Size = new Size(actualPropPanel.Size.Width+36, actualPropPanel.Size.Height+130);
			Location = new Point(x-(Size.Width/2), Location.Y);
			
			// Header controls are placed relative to the new center.
			lProperties.Location = new Point((Size.Width/2)-93, 12);
			cbPropertiesTypes.Location = new Point((Size.Width/2)-83, 28);
			
			// Buttons sit below the panel, one on each side of the center.
			bAccept.Location = new Point((Size.Width/2)-88, actualPropPanel.Size.Height+70);
			bCancel.Location = new Point((Size.Width/2)+7, actualPropPanel.Size.Height+70);
		}
		
		protected override void Dispose(bool disposing)
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.lProperties = new System.Windows.Forms.Label();
			this.cbPropertiesTypes = new System.Windows.Forms.ComboBox();
			this.bCancel = new System.Windows.Forms.Button();
			this.bAccept = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lProperties
			// 
			this.lProperties.Location = new System.Drawing.Point(57, 12);
			this.lProperties.Name = "lProperties";
			this.lProperties.Size = new System.Drawing.Size(180, 13);
			this.lProperties.TabIndex = 19;
			this.lProperties.Text = "Selecciona el tipo de propiedad";
			this.lProperties.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// cbPropertiesTypes
			// 
			this.cbPropertiesTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPropertiesTypes.FormattingEnabled = true;
			this.cbPropertiesTypes.Location = new System.Drawing.Point(67, 28);
			this.cbPropertiesTypes.Name = "cbPropertiesTypes";
			this.cbPropertiesTypes.Size = new System.Drawing.Size(160, 21);
			this.cbPropertiesTypes.TabIndex = 18;
			this.cbPropertiesTypes.SelectedIndexChanged += new System.EventHandler(this.cbPropertyTypes_SelectedIndexChanged);
			// 
			// bCancel
			// 
			this.bCancel.Location = new System.Drawing.Point(157, 60);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(75, 23);
			this.bCancel.TabIndex = 21;
			this.bCancel.Text = "Cancelar";
			this.bCancel.UseVisualStyleBackColor = true;
			this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
			// 
			// bAccept
			// 
			this.bAccept.Enabled = false;
			this.bAccept.Location = new System.Drawing.Point(62, 60);
			this.bAccept.Name = "bAccept";
			this.bAccept.Size = new System.Drawing.Size(75, 23);
			this.bAccept.TabIndex = 20;
			this.bAccept.Text = "Aceptar";
			this.bAccept.UseVisualStyleBackColor = true;
			this.bAccept.Click += new System.EventHandler(this.bAccept_Click);
			// 
			// PropertiesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(294, 96);
			this.ControlBox = false;
			this.Controls.Add(this.bCancel);
			this.Controls.Add(this.bAccept);
			this.Controls.Add(this.lProperties);
			this.Controls.Add(this.cbPropertiesTypes);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PropertiesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "     Configuración de propiedades";
			this.Load += new System.EventHandler(this.PropertiesForm_Load);
			this.ResumeLayout(false);

		}
	}
}
