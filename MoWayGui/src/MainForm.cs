/*
 * Main window that wires the tool palette, the diagram work area and the variable list together.
 * Almost every menu item forwards to one WorkBox method. WorkBox events flow back to update the
 * title, the variable list, the palette selection and whether Delete subroutine is enabled. Tool
 * changes travel both ways: a palette choice goes to WorkBox, and a WorkBox change reselects the
 * tool in the palette. Edit items are enabled from WorkBox state each time that menu opens, and
 * closing prompts to save unsaved changes.
 */
#region Using directives

using System.Collections;
using System.Windows.Forms;
using Diagrams;
using MoWayGui.Boxes;
using Properties.AuxiliarForms;

#endregion

namespace MoWayGui
{
	/// <summary>
	/// Ventana principal del programa
	/// </summary>
	public class MainForm : Form
	{
		#region Atributos

		private ToolsBox toolsBox;
		private WorkBox workBox;
		private Label lVariables;
		private ListBox lbVariables;
		private MenuStrip menuStrip;
		private ToolStripMenuItem miFile;
		private ToolStripMenuItem miNew;
		private ToolStripMenuItem miOpen;
		private ToolStripMenuItem miSave;
		private ToolStripMenuItem miSaveAs;
		private ToolStripMenuItem miEdit;
		private ToolStripMenuItem miCut;
		private ToolStripMenuItem miCopy;
		private ToolStripMenuItem miPaste;
		private ToolStripMenuItem miDelete;
		private ToolStripMenuItem miDisconnect;
		private ToolStripMenuItem miProperties;
		private ToolStripMenuItem miDiagram;
		private ToolStripMenuItem miNewRutine;
		private ToolStripMenuItem miLoadDiagram;
		private ToolStripMenuItem miDeleteRutine;
		private ToolStripMenuItem miGridSize;
		private ToolStripMenuItem miZoom;
		private ToolStripMenuItem miSmall;
		private ToolStripMenuItem miNormal;
		private ToolStripMenuItem miBig;
		private ToolStripMenuItem miVariables;
		private ToolStripMenuItem miAddVariable;
		private ToolStripMenuItem miRemoveVariables;
		private ToolStripMenuItem miRobot;
		private ToolStripMenuItem miCheck;
		private ToolStripMenuItem miViewAsm;
		private ToolStripMenuItem miDownload;
		private ToolStripMenuItem miBattery;

		#endregion

		#region Constructors

		public MainForm()
		{
			InitializeComponent();
			// The title is set once here from WorkBox's initial project name; later names arrive
			// through ProjectNameChanged.
			this.Text = "Diagramas de flujo - " + workBox.ProjectName;
		}

		#endregion

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.toolsBox = new MoWayGui.Boxes.ToolsBox();
			this.workBox = new MoWayGui.Boxes.WorkBox();
			this.lVariables = new System.Windows.Forms.Label();
			this.lbVariables = new System.Windows.Forms.ListBox();
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.miFile = new System.Windows.Forms.ToolStripMenuItem();
			this.miNew = new System.Windows.Forms.ToolStripMenuItem();
			this.miOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.miSave = new System.Windows.Forms.ToolStripMenuItem();
			this.miSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.miEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.miCut = new System.Windows.Forms.ToolStripMenuItem();
			this.miCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.miPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.miDisconnect = new System.Windows.Forms.ToolStripMenuItem();
			this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.miDiagram = new System.Windows.Forms.ToolStripMenuItem();
			this.miNewRutine = new System.Windows.Forms.ToolStripMenuItem();
			this.miLoadDiagram = new System.Windows.Forms.ToolStripMenuItem();
			this.miDeleteRutine = new System.Windows.Forms.ToolStripMenuItem();
			this.miGridSize = new System.Windows.Forms.ToolStripMenuItem();
			this.miZoom = new System.Windows.Forms.ToolStripMenuItem();
			this.miSmall = new System.Windows.Forms.ToolStripMenuItem();
			this.miNormal = new System.Windows.Forms.ToolStripMenuItem();
			this.miBig = new System.Windows.Forms.ToolStripMenuItem();
			this.miVariables = new System.Windows.Forms.ToolStripMenuItem();
			this.miAddVariable = new System.Windows.Forms.ToolStripMenuItem();
			this.miRemoveVariables = new System.Windows.Forms.ToolStripMenuItem();
			this.miRobot = new System.Windows.Forms.ToolStripMenuItem();
			this.miCheck = new System.Windows.Forms.ToolStripMenuItem();
			this.miViewAsm = new System.Windows.Forms.ToolStripMenuItem();
			this.miDownload = new System.Windows.Forms.ToolStripMenuItem();
			this.miBattery = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miFile,
			this.miEdit,
			this.miDiagram,
			this.miVariables,
			this.miRobot});
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Size = new System.Drawing.Size(850, 24);
			this.menuStrip.TabIndex = 1;
			// 
			// miFile
			// 
			this.miFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miNew,
			this.miOpen,
			this.miSave,
			this.miSaveAs});
			this.miFile.Name = "miFile";
			this.miFile.Text = "Archivo";
			// 
			// miNew
			// 
			this.miNew.Name = "miNew";
			this.miNew.Text = "Nuevo proyecto";
			this.miNew.Click += new System.EventHandler(this.miNew_Click);
			// 
			// miOpen
			// 
			this.miOpen.Name = "miOpen";
			this.miOpen.Text = "Abrir proyecto...";
			this.miOpen.Click += new System.EventHandler(this.miOpen_Click);
			// 
			// miSave
			// 
			this.miSave.Name = "miSave";
			this.miSave.Text = "Guardar proyecto";
			this.miSave.Click += new System.EventHandler(this.miSave_Click);
			// 
			// miSaveAs
			// 
			this.miSaveAs.Name = "miSaveAs";
			this.miSaveAs.Text = "Guardar proyecto como...";
			this.miSaveAs.Click += new System.EventHandler(this.miSaveAs_Click);
			// 
			// miEdit
			// 
			this.miEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miCut,
			this.miCopy,
			this.miPaste,
			this.miDelete,
			this.miDisconnect,
			this.miProperties});
			this.miEdit.Name = "miEdit";
			this.miEdit.Text = "Edición";
			this.miEdit.DropDownOpening += new System.EventHandler(this.miEdit_DropDownOpening);
			// 
			// miCut
			// 
			this.miCut.Name = "miCut";
			this.miCut.Text = "Cortar";
			this.miCut.Click += new System.EventHandler(this.miCut_Click);
			// 
			// miCopy
			// 
			this.miCopy.Name = "miCopy";
			this.miCopy.Text = "Copiar";
			this.miCopy.Click += new System.EventHandler(this.miCopy_Click);
			// 
			// miPaste
			// 
			this.miPaste.Name = "miPaste";
			this.miPaste.Text = "Pegar";
			this.miPaste.Click += new System.EventHandler(this.miPaste_Click);
			// 
			// miDelete
			// 
			this.miDelete.Name = "miDelete";
			this.miDelete.Text = "Eliminar";
			this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
			// 
			// miDisconnect
			// 
			this.miDisconnect.Name = "miDisconnect";
			this.miDisconnect.Text = "Desconectar";
			this.miDisconnect.Click += new System.EventHandler(this.miDisconnect_Click);
			// 
			// miProperties
			// 
			this.miProperties.Name = "miProperties";
			this.miProperties.Text = "Propiedades";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// miDiagram
			// 
			this.miDiagram.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miNewRutine,
			this.miLoadDiagram,
			this.miDeleteRutine,
			this.miGridSize,
			this.miZoom});
			this.miDiagram.Name = "miDiagram";
			this.miDiagram.Text = "Diagrama";
			// 
			// miNewRutine
			// 
			this.miNewRutine.Name = "miNewRutine";
			this.miNewRutine.Text = "Nueva subrutina";
			this.miNewRutine.Click += new System.EventHandler(this.miNewRutine_Click);
			// 
			// miLoadDiagram
			// 
			this.miLoadDiagram.Name = "miLoadDiagram";
			this.miLoadDiagram.Text = "Cargar diagrama...";
			this.miLoadDiagram.Click += new System.EventHandler(this.miLoadDiagram_Click);
			// 
			// miDeleteRutine
			// 
			this.miDeleteRutine.Name = "miDeleteRutine";
			this.miDeleteRutine.Text = "Eliminar subrutina";
			this.miDeleteRutine.Enabled = false;
			this.miDeleteRutine.Click += new System.EventHandler(this.miDeleteRutine_Click);
			// 
			// miGridSize
			// 
			this.miGridSize.Name = "miGridSize";
			this.miGridSize.Text = "Tamaño de la rejilla...";
			this.miGridSize.Click += new System.EventHandler(this.miGridSize_Click);
			// 
			// miZoom
			// 
			this.miZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miSmall,
			this.miNormal,
			this.miBig});
			this.miZoom.Name = "miZoom";
			this.miZoom.Text = "Zoom";
			// 
			// miSmall
			// 
			this.miSmall.Name = "miSmall";
			this.miSmall.Text = "Pequeño";
			this.miSmall.Click += new System.EventHandler(this.miSmall_Click);
			// 
			// miNormal
			// 
			this.miNormal.Name = "miNormal";
			this.miNormal.Text = "Normal";
			this.miNormal.Click += new System.EventHandler(this.miNormal_Click);
			// 
			// miBig
			// 
			this.miBig.Name = "miBig";
			this.miBig.Text = "Grande";
			this.miBig.Click += new System.EventHandler(this.miBig_Click);
			// 
			// miVariables
			// 
			this.miVariables.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miAddVariable,
			this.miRemoveVariables});
			this.miVariables.Name = "miVariables";
			this.miVariables.Text = "Variables";
			// 
			// miAddVariable
			// 
			this.miAddVariable.Name = "miAddVariable";
			this.miAddVariable.Text = "Añadir variable...";
			this.miAddVariable.Click += new System.EventHandler(this.miAddVariable_Click);
			// 
			// miRemoveVariables
			// 
			this.miRemoveVariables.Name = "miRemoveVariables";
			this.miRemoveVariables.Text = "Eliminar variables";
			this.miRemoveVariables.Click += new System.EventHandler(this.miRemoveVariables_Click);
			// 
			// miRobot
			// 
			this.miRobot.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miCheck,
			this.miViewAsm,
			this.miDownload,
			this.miBattery});
			this.miRobot.Name = "miRobot";
			this.miRobot.Text = "Robot";
			// 
			// miCheck
			// 
			this.miCheck.Name = "miCheck";
			this.miCheck.Text = "Comprobar diagrama";
			this.miCheck.Click += new System.EventHandler(this.miCheck_Click);
			// 
			// miViewAsm
			// 
			this.miViewAsm.Name = "miViewAsm";
			this.miViewAsm.Text = "Ver ensamblador";
			this.miViewAsm.Click += new System.EventHandler(this.miViewAsm_Click);
			// 
			// miDownload
			// 
			this.miDownload.Name = "miDownload";
			this.miDownload.Text = "Grabar robot";
			this.miDownload.Click += new System.EventHandler(this.miDownload_Click);
			// 
			// miBattery
			// 
			this.miBattery.Name = "miBattery";
			this.miBattery.Text = "Nivel de batería";
			this.miBattery.Click += new System.EventHandler(this.miBattery_Click);
			// 
			// toolsBox
			// 
			this.toolsBox.Location = new System.Drawing.Point(5, 29);
			this.toolsBox.Name = "toolsBox";
			this.toolsBox.TabIndex = 0;
			this.toolsBox.ToolSelectedChanged += new MoWayGui.Boxes.ToolsBox.ToolSelectedChangeEvent(this.toolsBox_ToolSelectedChanged);
			// 
			// workBox
			// 
			this.workBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.workBox.Location = new System.Drawing.Point(165, 29);
			this.workBox.Name = "workBox";
			this.workBox.TabIndex = 2;
			this.workBox.ToolChanged += new Diagrams.DiagramView.ToolChangedEvent(this.workBox_ToolChanged);
			this.workBox.ProjectNameChanged += new MoWayGui.Boxes.WorkBox.ProjectNameChangedEvent(this.workBox_ProjectNameChanged);
			this.workBox.VariableAdded += new Diagrams.DiagramView.VariableAddedEvent(this.workBox_VariableAdded);
			this.workBox.VariableRemoved += new Diagrams.DiagramView.VariableRemovedEvent(this.workBox_VariableRemoved);
			this.workBox.RutineSelectedChanged += new MoWayGui.Boxes.WorkBox.RutineSelectedChangedEvent(this.workBox_RutineSelectedChanged);
			// 
			// lVariables
			// 
			this.lVariables.AutoSize = true;
			this.lVariables.Location = new System.Drawing.Point(5, 300);
			this.lVariables.Name = "lVariables";
			this.lVariables.Text = "Variables";
			// 
			// lbVariables
			// 
			this.lbVariables.Location = new System.Drawing.Point(5, 320);
			this.lbVariables.Name = "lbVariables";
			this.lbVariables.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbVariables.Size = new System.Drawing.Size(150, 225);
			this.lbVariables.TabIndex = 3;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(850, 555);
			this.Controls.Add(this.lbVariables);
			this.Controls.Add(this.lVariables);
			this.Controls.Add(this.workBox);
			this.Controls.Add(this.toolsBox);
			this.Controls.Add(this.menuStrip);
			this.MainMenuStrip = this.menuStrip;
			this.Name = "MainForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.menuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Métodos

		/// <summary>
		/// The window stays open when the changes are to be saved and the save is cancelled.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// An unmodified project closes without any prompt.
			if (workBox.ProjectModified)
			{
				MessageForm messageForm = new MessageForm("No se han guardado los cambios del proyecto.\r\n¿Desea guardarlos ahora?", "Salir", MessageFormIcon.Warning);
				// Any answer but Yes lets the form close and the changes are dropped.
				if (DialogResult.Yes == messageForm.ShowDialog())
					e.Cancel = !workBox.SaveProject();
			}
		}

		private void toolsBox_ToolSelectedChanged(object sender, Tool tool)
		{
			workBox.ChangeTool(tool);
		}

		private void workBox_ToolChanged(object sender, Tool tool)
		{
			toolsBox.SelectTool(tool);
		}

		private void workBox_ProjectNameChanged(object sender, string name)
		{
			this.Text = "Diagramas de flujo - " + name;
		}

		private void workBox_VariableAdded(object sender, string variable)
		{
			// In this form lbVariables is filled only by VariableAdded and emptied only by
			// VariableRemoved.
			lbVariables.Items.Add(variable);
		}

		private void workBox_VariableRemoved(object sender, string variable)
		{
			// Removing a name that is not in the list does nothing.
			lbVariables.Items.Remove(variable);
		}

		/// <summary>
		/// Only a subroutine's tab can be deleted; index 0 is the main routine.
		/// </summary>
		private void workBox_RutineSelectedChanged(object sender, int index)
		{
			miDeleteRutine.Enabled = index > 0;
		}

		private void miEdit_DropDownOpening(object sender, System.EventArgs e)
		{
			// The states are read on every opening, so the items follow the current WorkBox state
			// without WorkBox notifying this form.
			miCut.Enabled = workBox.CutEnabled;
			miCopy.Enabled = workBox.CopyEnabled;
			miPaste.Enabled = workBox.PasteEnabled;
			miDelete.Enabled = workBox.DeleteEnabled;
			miDisconnect.Enabled = workBox.DisconectEnabled;
			miProperties.Enabled = workBox.PropertiesViewEnabled;
		}

		private void miNew_Click(object sender, System.EventArgs e)
		{
			workBox.NewProject();
		}

		private void miOpen_Click(object sender, System.EventArgs e)
		{
			workBox.OpenProject();
		}

		private void miSave_Click(object sender, System.EventArgs e)
		{
			// Here the bool from SaveProject has no effect; only the closing handler uses it.
			workBox.SaveProject();
		}

		private void miSaveAs_Click(object sender, System.EventArgs e)
		{
			workBox.SaveAsProject();
		}

		private void miCut_Click(object sender, System.EventArgs e)
		{
			workBox.Cut();
		}

		private void miCopy_Click(object sender, System.EventArgs e)
		{
			workBox.Copy();
		}

		private void miPaste_Click(object sender, System.EventArgs e)
		{
			workBox.Paste();
		}

		private void miDelete_Click(object sender, System.EventArgs e)
		{
			workBox.Delete();
		}

		private void miDisconnect_Click(object sender, System.EventArgs e)
		{
			workBox.Disconnect();
		}

		private void miProperties_Click(object sender, System.EventArgs e)
		{
			workBox.ViewProperties();
		}

		private void miNewRutine_Click(object sender, System.EventArgs e)
		{
			workBox.CreateDiagram();
		}

		private void miLoadDiagram_Click(object sender, System.EventArgs e)
		{
			workBox.LoadDiagram();
		}

		private void miDeleteRutine_Click(object sender, System.EventArgs e)
		{
			workBox.DeleteDiagram();
		}

		private void miGridSize_Click(object sender, System.EventArgs e)
		{
			workBox.ChangeGridSize();
		}

		private void miSmall_Click(object sender, System.EventArgs e)
		{
			workBox.ChangeSizeMode(SizeMode.Small);
		}

		private void miNormal_Click(object sender, System.EventArgs e)
		{
			workBox.ChangeSizeMode(SizeMode.Normal);
		}

		private void miBig_Click(object sender, System.EventArgs e)
		{
			workBox.ChangeSizeMode(SizeMode.Big);
		}

		private void miAddVariable_Click(object sender, System.EventArgs e)
		{
			workBox.AddVariable();
		}

		private void miRemoveVariables_Click(object sender, System.EventArgs e)
		{
			// SelectedItems is a live view of the list box that changes when items are removed, so
			// a copy is passed to WorkBox; with no selection the copy is empty.
			workBox.RemoveVariables(new ArrayList(lbVariables.SelectedItems));
		}

		private void miCheck_Click(object sender, System.EventArgs e)
		{
			workBox.CheckActualDiagram();
		}

		private void miViewAsm_Click(object sender, System.EventArgs e)
		{
			workBox.ViewAsm();
		}

		private void miDownload_Click(object sender, System.EventArgs e)
		{
			workBox.DownloadProgram();
		}

		private void miBattery_Click(object sender, System.EventArgs e)
		{
			// Batt_monitor returns the level, or 101/102 when the programmer or the robot is missing
			int battery = new base_moway.base_moway_class().Batt_monitor();
			MessageForm messageForm;
			switch (battery)
			{
				case 101:
					messageForm = new MessageForm("Grabador desconectado", MessageFormIcon.Error);
					break;
				case 102:
					messageForm = new MessageForm("MoWay desconectado o apagado", MessageFormIcon.Error);
					break;
				// Every other return value is shown as a percentage, so 73 becomes "Nivel de
				// batería: 73%".
				default:
					messageForm = new MessageForm("Nivel de batería: " + battery + "%", MessageFormIcon.Information);
					break;
			}
			messageForm.ShowDialog();
		}

		#endregion
	}
}
