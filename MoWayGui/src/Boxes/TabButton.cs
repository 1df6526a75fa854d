/*
 * User control that draws one routine tab as a label with a right-click menu and leaves all
 * actions to its host through events. OrderPosition stores the routine index and also moves the
 * control, so changing the index repositions the tab. Select and Deselect only swap colors; the
 * host decides which tab is current. Label and menu clicks raise SelectTab, CreateTab, DeleteTab
 * (with the stored index) or ChangeTabName, each skipped when nobody has subscribed.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace MoWayGui.Boxes
{
	/// <summary>
	/// Pestaña de una rutina, encima del diagrama (control personalizado)
	/// </summary>
	public class TabButton : UserControl
	{
		#region Atributos

		private Label lRutineName;
		private ContextMenuStrip cmTab;
		private ToolStripMenuItem miCreate;
		private ToolStripMenuItem miChangeName;
		private ToolStripMenuItem miDelete;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Posición de la pestaña, igual al índice de su rutina (0 es la principal)
		/// </summary>
		private int orderPosition;

		#endregion

		#region Delegados

		public delegate void SelectTabEvent(object sender);
		public delegate void CreateTabEvent(object sender);
		public delegate void DeleteTabEvent(object sender, int index);
		public delegate void ChangeTabNameEvent(object sender);

		#endregion

		#region Eventos

		public event SelectTabEvent SelectTab;
		public event CreateTabEvent CreateTab;
		public event DeleteTabEvent DeleteTab;
		public event ChangeTabNameEvent ChangeTabName;

		#endregion

		#region Constructors

		/// <summary>
		/// Assigning through the properties rather than the fields sets the location and the label
		/// text as well.
		/// </summary>
		public TabButton(int orderPosition, string rutineName, bool selected)
		{
			InitializeComponent();

			OrderPosition = orderPosition;
			RutineName = rutineName;
			// La pestaña 0 es la rutina principal, que no se puede eliminar
			miDelete.Visible = orderPosition != 0;
			if (selected)
				Select();
			else
				Deselect();
		}

		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		#endregion

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lRutineName = new System.Windows.Forms.Label();
			this.cmTab = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miCreate = new System.Windows.Forms.ToolStripMenuItem();
			this.miChangeName = new System.Windows.Forms.ToolStripMenuItem();
			this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.cmTab.SuspendLayout();
			this.SuspendLayout();
			// 
			// lRutineName
			// 
			this.lRutineName.ContextMenuStrip = this.cmTab;
			this.lRutineName.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lRutineName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lRutineName.Name = "lRutineName";
			this.lRutineName.TabIndex = 0;
			this.lRutineName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lRutineName.Click += new System.EventHandler(this.lRutineName_Click);
			// 
			// cmTab
			// 
			this.cmTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miCreate,
			this.miChangeName,
			this.miDelete});
			this.cmTab.Name = "cmTab";
			// 
			// miCreate
			// 
			this.miCreate.Name = "miCreate";
			this.miCreate.Text = "Nueva subrutina";
			this.miCreate.Click += new System.EventHandler(this.miCreate_Click);
			// 
			// miChangeName
			// 
			this.miChangeName.Name = "miChangeName";
			this.miChangeName.Text = "Cambiar nombre";
			this.miChangeName.Click += new System.EventHandler(this.miChangeName_Click);
			// 
			// miDelete
			// 
			this.miDelete.Name = "miDelete";
			this.miDelete.Text = "Eliminar subrutina";
			this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
			// 
			// TabButton
			// 
			this.Controls.Add(this.lRutineName);
			this.Name = "TabButton";
			this.Size = new System.Drawing.Size(90, 20);
			this.cmTab.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region Propiedades

		public int OrderPosition
		{
			get { return orderPosition; }
			set
			{
				// Each tab is 90 wide plus a 2-pixel gap, so index 2 lands at x = 15 + 92 * 2 =
				// 199.
				orderPosition = value;
				// Las pestañas van en fila sobre el diagrama, que empieza en (15, 55)
				Location = new Point(15 + 92 * value, 35);
			}
		}

		public string RutineName
		{
			get { return lRutineName.Text; }
			set { lRutineName.Text = value; }
		}

		#endregion

		#region Métodos

		/// <summary>
		/// new hides Control.Select, so calling Select through a Control reference focuses the
		/// control instead of recoloring it.
		/// </summary>
		public new void Select()
		{
			lRutineName.BackColor = Color.FromArgb(0, 70, 150);
			lRutineName.ForeColor = Color.White;
		}

		public void Deselect()
		{
			lRutineName.BackColor = Color.FromArgb(180, 200, 250);
			lRutineName.ForeColor = Color.Black;
		}

		#endregion

		#region Eventos de los controles

		/// <summary>
		/// Cualquier clic selecciona la pestaña; el derecho abre además el menú
		/// </summary>
		private void lRutineName_Click(object sender, EventArgs e)
		{
			if (SelectTab != null)
				SelectTab(this);
		}

		private void miCreate_Click(object sender, EventArgs e)
		{
			if (CreateTab != null)
				CreateTab(this);
		}

		/// <summary>
		/// WorkBox cambia el nombre de la rutina seleccionada, así que antes se selecciona esta
		/// </summary>
		private void miChangeName_Click(object sender, EventArgs e)
		{
			if (SelectTab != null)
				SelectTab(this);
			if (ChangeTabName != null)
				ChangeTabName(this);
		}

		private void miDelete_Click(object sender, EventArgs e)
		{
			// Passes orderPosition so the handler knows which routine to remove without inspecting
			// the sender.
			if (DeleteTab != null)
				DeleteTab(this, orderPosition);
		}

		#endregion
	}
}
