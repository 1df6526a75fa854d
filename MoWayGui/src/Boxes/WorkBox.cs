/*
 * Hosts the editor for one project: a row of tab buttons, one per routine with tab 0 for the main
 * routine, above a single DiagramView that shows whichever routine is selected. Clicks on a tab go
 * to the ProjectManager, and its RutineSelectedChanged event then highlights the tab and switches
 * the view, so the selection is only ever changed through the manager. Events from the view are
 * raised again with this control as sender, and variable changes are also recorded in the manager.
 * New, open and save run through here, as do checking, code generation, assembling and loading the
 * program onto the robot. The position of each tab in the list must stay equal to its routine's
 * index in the manager.
 */
namespace MoWayGui.Boxes
{
	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Diagnostics;
	using System.Drawing;
	using System.Data;
    using System.IO;
    using System.Windows.Forms;
    using System.Threading;

    using MoWayGui.Project;
    using MoWayGui.Boxes;
    using MoWayGui.AuxiliarForms;
    using Properties.AuxiliarForms;
    using Diagrams;
    using CodeGenerator;

	/// <summary>
	/// Tab 0 is created in the constructor and is never removed by a project reset or open, only
	/// renamed. Every other tab is added after it and can be removed and renumbered.
	/// </summary>
	public class WorkBox : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.Label lWorkBox;
        private System.Windows.Forms.PictureBox pbWorkBox;
        private System.Windows.Forms.OpenFileDialog openProjectDialog;
        private System.Windows.Forms.SaveFileDialog saveProjectDialog;
        private System.Windows.Forms.OpenFileDialog openDiagramDialog;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds the open project. Its SelectedIndex decides which tab is highlighted and which
        /// diagram the view shows.
        /// </summary>
        private ProjectManager projectManager = new ProjectManager();
        /// <summary>
        /// TabButton objects in routine order. After any removal, each button's OrderPosition is
        /// set back to its list index, because clicks report OrderPosition to the manager.
        /// </summary>
        private ArrayList tabButtonList = new ArrayList();
        /// <summary>
        /// A single view is reused for every routine. ChangeDiagram swaps the routine it displays.
        /// </summary>
        private DiagramView diagramView;

        /// <summary>
        /// Raised after a reset, an open or a Save As, carrying the manager's current project name.
        /// </summary>
        public delegate void ProjectNameChangedEvent(object sender, string name);
        public event ProjectNameChangedEvent ProjectNameChanged;

        /// <summary>
        /// Raised after the tabs and the view have already been switched to the newly selected
        /// routine.
        /// </summary>
        public delegate void RutineSelectedChangedEvent(object sender, int index);
        public event RutineSelectedChangedEvent RutineSelectedChanged;

        /// <summary>
        /// Raised from the view's StatusChanged with the same ToolStatus value.
        /// </summary>
        public delegate void ActionChangedEvent(object sender, ToolStatus action);
        public event ActionChangedEvent ActionChanged;

        /// <summary>
        /// These repeat the view's own events. Listeners receive this WorkBox as sender, not the
        /// view.
        /// </summary>
        public event DiagramView.SizeModeChangedEvent SizeModeChanged;
        public event DiagramView.ToolChangedEvent ToolChanged;
        public event DiagramView.VariableAddedEvent VariableAdded;
        public event DiagramView.VariableRemovedEvent VariableRemoved;
        public event DiagramView.ElementsSelectedChangedEvent ElementsSelectedChanged;
        public event DiagramView.ClipboardChangedEvent ClipboardChanged;

        /// <summary>
        /// Shared by the single-diagram check, the whole-project check and code generation.
        /// </summary>
        private CodeGenerator.Generator generator = new CodeGenerator.Generator();

        /// <summary>
        /// Each form is created once and reused. Show and Activate bring the existing window back,
        /// and its contents are replaced before each display.
        /// </summary>
        private ShowErrorsForm showErrorsForm = new ShowErrorsForm();
        private ShowAsmForm showAsmForm = new ShowAsmForm();

		public WorkBox()
		{
			InitializeComponent();

            // The initial background takes the box's size, which the font scaling may have changed
            // from the designer's 680x520. WorkBox_SizeChanged rebuilds it on resize.
            pbWorkBox.Image = BackGround.GetBackgroundImage(Width, Height, Color.FromArgb(80, 120, 240), Color.FromArgb(235, 241, 255));

            // This is subscribed before any tab exists. Every later selection change must find a
            // tab at the new index.
            projectManager.RutineSelectedChanged += new RutineSelectedChangedEvent(projectManager_RutineSelectedChanged);

            // The first tab takes the manager's starting index and name and is created selected.
            // It becomes tab 0.
            TabButton tabButton = new TabButton(projectManager.SelectedIndex, projectManager.SelectedRutine.Name, true);
            tabButtonList.Add(tabButton);
            this.Controls.Add(tabButton);
            RegisterEvents(tabButton);
            tabButton.BringToFront();

            // The view leaves a 15-pixel margin at the left, right and bottom and 55 pixels at the
            // top for the tabs. For a 680x520 box it is 650x450 at (15,55), and its anchors keep
            // those margins on resize.
            diagramView = new DiagramView(new Size(Width - 30, Height - 70), projectManager.SelectedRutine);
            diagramView.Location = new Point(15, 55);
            diagramView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The view's events are wired to the private handlers below. Most of them only
            // re-raise the event; the two variable handlers also update the project manager.
            diagramView.SizeModeChanged += new DiagramView.SizeModeChangedEvent(diagramView_SizeModeChanged);
            diagramView.ToolChanged += new DiagramView.ToolChangedEvent(diagramView_ToolChanged);
            diagramView.ElementsSelectedChanged += new DiagramView.ElementsSelectedChangedEvent(diagramView_ElementsSelectedChanged);
            diagramView.ClipboardChanged += new DiagramView.ClipboardChangedEvent(diagramView_ClipboardChanged);
            diagramView.VariableAdded += new DiagramView.VariableAddedEvent(diagramView_VariableAdded);
            diagramView.VariableRemoved += new DiagramView.VariableRemovedEvent(diagramView_VariableRemoved);
            diagramView.StatusChanged += new DiagramView.StatusChangedEvent(diagramView_StatusChanged);
            this.Controls.Add(diagramView);
            // Bringing the view to the front puts it above the background picture box.
            diagramView.BringToFront();

            // All three dialogs start in a "Projects" folder beside the executable.
            saveProjectDialog.InitialDirectory = Application.StartupPath + "\\Projects";
            openProjectDialog.InitialDirectory = Application.StartupPath + "\\Projects";
            openDiagramDialog.InitialDirectory = Application.StartupPath + "\\Projects";
		}

        /// <summary>
        /// Disposes the designer container when one exists, then lets the base class dispose the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The picture box fills the control and is anchored to every side. The
        /// label is added to Controls before the picture box, so it is drawn above it. The dialog
        /// filters restrict choices to project (.mwp) or diagram (.mwd) files. SizeChanged is
        /// hooked here to rebuild the background.
        /// </summary>
        private void InitializeComponent()
        {
            this.lWorkBox = new System.Windows.Forms.Label();
            this.pbWorkBox = new System.Windows.Forms.PictureBox();
            this.openProjectDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveProjectDialog = new System.Windows.Forms.SaveFileDialog();
            this.openDiagramDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.pbWorkBox)).BeginInit();
            this.SuspendLayout();
            // 
            // lWorkBox
            // 
            this.lWorkBox.AutoSize = true;
            this.lWorkBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(150)))));
            this.lWorkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lWorkBox.ForeColor = System.Drawing.Color.White;
            this.lWorkBox.Location = new System.Drawing.Point(20, 4);
            this.lWorkBox.Name = "lWorkBox";
            this.lWorkBox.Size = new System.Drawing.Size(94, 13);
            this.lWorkBox.TabIndex = 6;
            this.lWorkBox.Text = "Area de trabajo";
            // 
            // pbWorkBox
            // 
            this.pbWorkBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.pbWorkBox.BackColor = System.Drawing.SystemColors.Control;
            this.pbWorkBox.Location = new System.Drawing.Point(0, 0);
            this.pbWorkBox.Name = "pbWorkBox";
            this.pbWorkBox.Size = new System.Drawing.Size(680, 520);
            this.pbWorkBox.TabIndex = 7;
            this.pbWorkBox.TabStop = false;
            // 
            // openProjectDialog
            // 
            this.openProjectDialog.Filter = "Proyectos MoWay (.mwp)|*.mwp";
            // 
            // saveProjectDialog
            // 
            this.saveProjectDialog.Filter = "Proyectos MoWay (.mwp)|*.mwp";
            // 
            // openDiagramDialog
            // 
            this.openDiagramDialog.Filter = "Diagramas MoWay (.mwd)|*.mwd";
            // 
            // WorkBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lWorkBox);
            this.Controls.Add(this.pbWorkBox);
            this.Name = "WorkBox";
            this.Size = new System.Drawing.Size(680, 520);
            this.SizeChanged += new System.EventHandler(this.WorkBox_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pbWorkBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Read straight from the project manager on each access; nothing is cached here.
        /// </summary>
        public string ProjectName
        {
            get
            {
                return projectManager.ProjectName;
            }
        }

        public bool ProjectModified
        {
            get
            {
                return projectManager.ProjectModified;
            }
        }

        /// <summary>
        /// The edit-command flags below are read from the view at the time of the call, so they
        /// reflect its current selection and clipboard.
        /// </summary>
        public bool CopyEnabled
        {
            get
            {
                return diagramView.CopyEnabled;
            }
        }

        public bool CutEnabled
        {
            get
            {
                return diagramView.CutEnabled;
            }
        }

        public bool PasteEnabled
        {
            get
            {
                return diagramView.PasteEnabled;
            }
        }

        public bool DeleteEnabled
        {
            get
            {
                return diagramView.DeleteEnabled;
            }
        }

        public bool DisconectEnabled
        {
            get
            {
                return diagramView.DisconectEnabled;
            }
        }

        public bool PropertiesViewEnabled
        {
            get
            {
                return diagramView.PropertiesViewEnabled;
            }
        }

        /// <summary>
        /// The background image is built at the control's full size. Rebuilding is skipped when
        /// either dimension is 0, leaving the previous image in place.
        /// </summary>
        private void WorkBox_SizeChanged(object sender, System.EventArgs e)
        {
            if (this.Width != 0 && this.Height != 0)
                pbWorkBox.Image = BackGround.GetBackgroundImage(this.Width, this.Height, Color.FromArgb(80, 120, 240), Color.FromArgb(235, 241, 255));
        }

        private void diagramView_StatusChanged(object sender, ToolStatus status)
        {
            if (ActionChanged != null)
                ActionChanged(this, status);
        }

        /// <summary>
        /// The manager is updated before outside listeners are told, so a listener that queries the
        /// project already sees the change.
        /// </summary>
        private void diagramView_VariableRemoved(object sender, string variable)
        {
            projectManager.RemoveVariable(variable);
            if (VariableRemoved != null) VariableRemoved(this, variable);
        }

        private void diagramView_VariableAdded(object sender, string variable)
        {
            projectManager.AddVariable(variable);
            if (VariableAdded != null) VariableAdded(this, variable);
        }

        /// <summary>
        /// Each forwarder checks for subscribers first, because raising an event with none attached
        /// would throw.
        /// </summary>
        private void diagramView_ClipboardChanged(object sender)
        {
            if (ClipboardChanged != null)
                ClipboardChanged(this);
        }

        private void diagramView_ElementsSelectedChanged(object sender, ArrayList elementsSelected)
        {
            if (ElementsSelectedChanged != null)
                ElementsSelectedChanged(this, elementsSelected);
        }

        private void diagramView_ToolChanged(object sender, Tool tool)
        {
            if (ToolChanged != null)
                ToolChanged(this, tool);
        }

        private void diagramView_SizeModeChanged(object sender, SizeMode sizeMode)
        {
            if (SizeModeChanged != null)
                SizeModeChanged(this, sizeMode);
        }

        /// <summary>
        /// Every tab is cleared first, then only the tab at the manager's SelectedIndex is
        /// selected; the index argument is only passed on to listeners. The view switches to the
        /// selected routine before RutineSelectedChanged is raised, so listeners see the new
        /// diagram.
        /// </summary>
        private void projectManager_RutineSelectedChanged(object sender, int index)
        {
            foreach (TabButton tabButton in tabButtonList)
                tabButton.Deselect();

            ((TabButton)tabButtonList[projectManager.SelectedIndex]).Select();
            diagramView.ChangeDiagram(projectManager.SelectedRutine);

            if (RutineSelectedChanged != null)
                RutineSelectedChanged(this, index);
        }

        /// <summary>
        /// Selecting a tab does not highlight it directly. The highlight arrives through
        /// projectManager_RutineSelectedChanged once the manager has accepted the index.
        /// </summary>
        private void tabButton_SelectTab(object sender)
        {
            projectManager.SelectRutine(((TabButton)sender).OrderPosition);
        }

        /// <summary>
        /// The create action on a tab takes the same path as the menu command, including the limit
        /// check and the name dialog.
        /// </summary>
        private void tabButton_CreateTab(object sender)
        {
            CreateDiagram();
        }

        /// <summary>
        /// The tab supplies its own index, which DeleteRutine treats as a routine index where 0 is
        /// the main routine.
        /// </summary>
        private void tabButton_DeleteTab(object sender, int index)
        {
            DeleteRutine(index);
        }

        private void tabButton_ChangeTabName(object sender)
        {
            // A subroutine in use keeps its name, as the calls to it would keep the old one.
            if (projectManager.SubrutineUsed(((TabButton)sender).RutineName))
            {
                MessageForm messageForm = new MessageForm("No se puede cambiar el nombre de la subrutina.\r\nEstá siendo usada actualmente.", "Cambiar nombre", MessageFormIcon.Error);
                messageForm.ShowDialog();
                return;
            }
            AddRutineForm addRutineForm = new AddRutineForm(((TabButton)sender).RutineName, projectManager.RutineNames);
            if (DialogResult.OK == addRutineForm.ShowDialog())
            {
                // The project is renamed first, then the tab label and the diagram view's list of
                // subroutines. The dialog is given the existing names to check against.
                projectManager.ChangeRutineName(addRutineForm.RutineName);
                ((TabButton)sender).RutineName = addRutineForm.RutineName;
                // The view's subroutine list is cleared and refilled in the manager's order rather
                // than having one entry renamed.
                diagramView.RemoveAllRutines();
                foreach (string rutineName in projectManager.SubrutineNames)
                    diagramView.AddRutine(rutineName);
            }
        }

        public void NewProject()
        {
            MessageForm messageForm;

            // Declining the prompt discards the unsaved changes; a save that is cancelled or
            // refused keeps the project as it is.
            if (projectManager.ProjectModified)
            {
                messageForm = new MessageForm("No se han guardado los cambios del proyecto.\r\n¿Desea guardarlos ahora?", "Nuevo proyecto", MessageFormIcon.Warning);
                if (DialogResult.Yes == messageForm.ShowDialog() && !SaveProject())
                    return;
            }
            
            // The manager is reset first, and LoadNewProject then brings the tabs and the view in
            // line with it.
            projectManager.NewProject();
            LoadNewProject();
        }

        public void OpenProject()
        {
            MessageForm messageForm;

            // The file is chosen before any save prompt, so cancelling the file dialog leaves the
            // current project untouched.
            if (DialogResult.OK == openProjectDialog.ShowDialog())
            {
                if (projectManager.ProjectModified)
                {
                    messageForm = new MessageForm("No se han guardado los cambios del proyecto.\r\n¿Desea guardarlos ahora?", "Nuevo proyecto", MessageFormIcon.Warning);
                    if (DialogResult.Yes == messageForm.ShowDialog() && !SaveProject())
                        return;
                }

                // The chosen path is split at the last directory separator and the last dot into a folder
                // and a bare name. For example, "C:\\P\\robot.mwp" gives folder "C:\\P" and name
                // "robot". This assumes the file name has both characters.
                int lastSeparator = openProjectDialog.FileName.LastIndexOf(Path.DirectorySeparatorChar);
                int dot = openProjectDialog.FileName.LastIndexOf('.');
                try
                {
                    // LoadProject returns the project's variables, which are passed to the view
                    // further down.
                    ArrayList variables = projectManager.LoadProject(openProjectDialog.FileName.Substring(0, lastSeparator), openProjectDialog.FileName.Substring(lastSeparator + 1, dot - (lastSeparator + 1)));

                    // Tabs are removed from the end down to index 1, and each one's handlers are
                    // unhooked so a removed tab cannot call back into this control.
                    for (int i = tabButtonList.Count - 1; i >= 1; i--)
                    {
                        TabButton tabButton = (TabButton)tabButtonList[i];
                        this.Controls.Remove(tabButton);
                        tabButtonList.Remove(tabButton);
                        UnregisterEvents(tabButton);
                    }

                    ((TabButton)tabButtonList[0]).RutineName = projectManager.MainRutine.Name;

                    // New tabs take the current list count as their position, so subroutine k in
                    // the manager's list gets tab k+1.
                    foreach (Diagram diagram in projectManager.Subrutines)
                    {
                        TabButton tabButton = new TabButton(tabButtonList.Count, diagram.Name, false);
                        tabButtonList.Add(tabButton);
                        this.Controls.Add(tabButton);
                        RegisterEvents(tabButton);
                    }

                    // Bringing the tabs forward from the last to the first leaves lower indexes on
                    // top. With tabs 0, 1 and 2 the calls go 2, 1, 0, so tab 0 ends frontmost.
                    for (int i = tabButtonList.Count - 1; i >= 0; i--)
                        ((TabButton)tabButtonList[i]).BringToFront();

                    diagramView.RemoveVariables();
                    diagramView.LoadVariables(variables);
                    diagramView.RemoveAllRutines();
                    foreach (Diagram diagram in projectManager.Subrutines)
                    {
                        diagramView.AddRutine(diagram.Name);
                    }
                    // Cleared last, so a project that has just been opened counts as unmodified.
                    projectManager.ProjectModified = false;

                    if (ProjectNameChanged != null)
                        ProjectNameChanged(this, projectManager.ProjectName);
                }
                catch
                {
                    projectManager.NewProject();
                    LoadNewProject();

                    messageForm = new MessageForm("No se ha podido abrir correctamente el proyecto", "Abrir proyecto", MessageFormIcon.Error);
                    messageForm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// The return value tells NewProject and OpenProject whether to go on. A project that has
        /// never been saved goes through Save As, and cancelling that returns false.
        /// </summary>
        public bool SaveProject()
        {
            if (projectManager.ProjectSaved)
            {
                projectManager.SaveProject(diagramView.Variables);
                return true;
            }
            else
                return SaveAsProject();
        }

        /// <summary>
        /// The dialog proposes the current project name with the .mwp extension. It returns false
        /// when the dialog is cancelled or the path is refused.
        /// </summary>
        public bool SaveAsProject()
        {
            saveProjectDialog.FileName = projectManager.ProjectName + ".mwp";
            if (DialogResult.OK == saveProjectDialog.ShowDialog())
            {
                // Split the same way as in OpenProject: folder before the last separator, and the
                // bare name between it and the last dot.
                int lastSeparator = saveProjectDialog.FileName.LastIndexOf(Path.DirectorySeparatorChar);
                int dot = saveProjectDialog.FileName.LastIndexOf('.');

                // The save is refused when the last dot falls after index 62, so the path
                // without its extension must be at most 62 characters. For example, a 61-character
                // folder plus "\\a.mwp" puts the dot at 63 and is rejected.
                if (saveProjectDialog.FileName.LastIndexOf('.') > 62)
                {
                    MessageForm messageForm = new MessageForm("La ruta se excede de 62 caracteres", "Guardar proyecto", MessageFormIcon.Error);
                    messageForm.ShowDialog();
                    return false;
                }
                else
                {
                    // ProjectNameChanged is raised after saving because the name now comes from
                    // the chosen file.
                    projectManager.SaveProject(saveProjectDialog.FileName.Substring(0, lastSeparator), saveProjectDialog.FileName.Substring(lastSeparator + 1, dot - (lastSeparator + 1)), diagramView.Variables);
                    if (ProjectNameChanged != null)
                        ProjectNameChanged(this, projectManager.ProjectName);

                    return true;
                }
            }
            else
                return false;
        }

        public void CreateDiagram()
        {
            AddRutineForm addRutineForm;

            MessageForm messageForm;

            // AddRutineEnabled is decided by the manager. The refusal message quotes a maximum of
            // 6 subroutines.
            if (projectManager.AddRutineEnabled)
            {
                addRutineForm = new AddRutineForm(projectManager.RutineNames);
                if (DialogResult.OK == addRutineForm.ShowDialog())
                {
                    // Only ProjectManagerException is caught here, and it is reported as a
                    // duplicate name. Any other exception propagates to the caller.
                    try
                    {
                        Diagram rutine = projectManager.CreateRutine(addRutineForm.RutineName);
                        // On success, a tab and a view entry are added; the selection is not
                        // changed.
                        LoadRutine(rutine);
                    }
                    catch (MoWayGui.Project.ProjectManagerException)
                    {
                        messageForm = new MessageForm("El nombre de la rutina es icnorrecto.\r\nEl nombre está asignado a otra rutina.", "Crear subrutina", MessageFormIcon.Error);
                        messageForm.ShowDialog();
                    }
                }
            }
            else
            {
                messageForm = new MessageForm("No se pueden crear más subrutinas.\r\nEl número máximo de subrutinas por programa es de 6.", "Error", MessageFormIcon.Error);
                messageForm.ShowDialog();
            }
        }

        public void LoadDiagram()
        {
            MessageForm messageForm;

            if (projectManager.AddRutineEnabled)
            {
                if (DialogResult.OK == openDiagramDialog.ShowDialog())
                {
                    int lastSeparator = openDiagramDialog.FileName.LastIndexOf(Path.DirectorySeparatorChar);
                    int dot = openDiagramDialog.FileName.LastIndexOf('.');
                    try
                    {
                        // The new tab is built from the last entry of Subrutines, so this depends
                        // on LoadRutine appending the loaded routine at the end of that list.
                        Diagram diagram = projectManager.LoadRutine(openDiagramDialog.FileName.Substring(0, lastSeparator), openDiagramDialog.FileName.Substring(lastSeparator + 1, dot - (lastSeparator + 1)));
                        LoadRutine((Diagram)projectManager.Subrutines[projectManager.Subrutines.Count - 1]);
                    }
                    catch
                    {
                        messageForm = new MessageForm("No se ha podido cargar correctamente el diagrama", "Cargar diagrama", MessageFormIcon.Error);
                        messageForm.ShowDialog();
                    }
                }
            }
            else
            {
                messageForm = new MessageForm("No se pueden crear más subrutinas.\r\nEl número máximo de subrutinas por programa es de 6.", "Error", MessageFormIcon.Error);
                messageForm.ShowDialog();
            }
        }

        public void DeleteDiagram()
        {
            // The selected index is used as a routine index; DeleteRutine maps it to
            // Subrutines[index - 1] because index 0 is the main routine.
            DeleteRutine(projectManager.SelectedIndex);
        }

        public void CheckActualDiagram()
        {
            ArrayList errors;

            // Index 0 is checked as the main routine (flag false); every other index is checked as
            // a subroutine (flag true).
            if (projectManager.SelectedIndex == 0)
            {
                errors = generator.CheckDiagram(projectManager.MainRutine, false);
            }
            else
            {
                errors = generator.CheckDiagram(projectManager.SelectedRutine, true);
            }

            // The error form is filled and shown even when the list is empty.
            showErrorsForm.UpdateErrors("Prueba1", errors);
            showErrorsForm.Show();
            showErrorsForm.Activate();
        }

        public void ViewAsm()
        {
            // The listing is written in the project's folder, so the project is saved first.
            if (CheckAllDiagram() && (projectManager.ProjectSaved || SaveAsProject()))
            {
                // GenerateSourceCode also writes the source through the manager; the returned
                // lines are what the listing form displays.
                ArrayList codeLines = GenerateSourceCode();

                showAsmForm.LoadAsmCode(codeLines);
                showAsmForm.Show();
                showAsmForm.Activate();
            }
        }

        public void DownloadProgram()
        {
            if (CheckAllDiagram() && (projectManager.ProjectSaved || SaveAsProject()))
            {
                // The returned lines are not used here. Assembling reads the file at the manager's
                // AsmPath, which must be computed after the project has a location.
                GenerateSourceCode();

                if (CompileSourceCode(projectManager.AsmPath))
                {
                    // Loading runs on a new thread, so the UI thread returns at once while the
                    // transfer is in progress.
                    Thread loadProgramThread = new Thread(new ThreadStart(loadSoft));
                    loadProgramThread.Start();
                }
                else
                {
                    MessageForm messageForm = new MessageForm("Ensamblado incorrecto", MessageFormIcon.Error);
                    messageForm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Runs on the thread started by DownloadProgram. A wait form runs on a third thread until
        /// Soft_load returns, then is stopped. The returned code is matched against the listed
        /// cases, each with its own message; any other code produces no message.
        /// </summary>
        public void loadSoft()
        {
            WaitForm waitFormLoad = new WaitForm("Grabando robot MoWay");
            Thread waitFormLoadThread = new Thread(new ThreadStart(waitFormLoad.Start));
            waitFormLoadThread.Start();

            base_moway.base_moway_class baseLoad = new base_moway.base_moway_class();
            int ret_soft_load = baseLoad.Soft_load(projectManager.HexPath);
            waitFormLoad.Stop();
            MessageForm messageForm;
            switch (ret_soft_load)
            {
                case 0:
                    messageForm = new MessageForm("La grabación ha sido correcta", MessageFormIcon.Information);
                    messageForm.ShowDialog();
                    break;
                case 1:
                    messageForm = new MessageForm("El fichero HEX es incorrecto", MessageFormIcon.Error);
                    messageForm.ShowDialog();
                    break;
                case 2:
                    messageForm = new MessageForm("Grabación incorrecta", MessageFormIcon.Error);
                    messageForm.ShowDialog();
                    break;
                case 3:
                    messageForm = new MessageForm("Verificación incorrecta", MessageFormIcon.Error);
                    messageForm.ShowDialog();
                    break;
                case 101:
                    messageForm = new MessageForm("Grabador desconectado", MessageFormIcon.Error);
                    messageForm.ShowDialog();
                    break;
                case 102:
                    messageForm = new MessageForm("MoWay desconectado o apagado", MessageFormIcon.Error);
                    messageForm.ShowDialog();
                    break;
                case 103:
                    messageForm = new MessageForm("Otro programa controla la base", MessageFormIcon.Error);
                    messageForm.ShowDialog();
                    break;
            }
        }

        private bool CompileSourceCode(string asmPath)
        {
            // Every ".asm" in the path is replaced, so "C:\P\robot.asm" gives "C:\P\robot.hex". An
            // old hex file is deleted first so that only a file produced by this run counts as
            // success.
            string hexPath = asmPath.Replace(".asm", ".hex");
            if (File.Exists(hexPath))
                File.Delete(hexPath);
            Process process = new Process();
            process.StartInfo.FileName = Application.StartupPath + "\\mpasmwin.exe";
            // The path is quoted so that folders with spaces reach the assembler as one argument.
            process.StartInfo.Arguments = "\"" + asmPath + "\"";
            process.StartInfo.Verb = "runas";
            process.EnableRaisingEvents = true;
            process.StartInfo.UseShellExecute = false;
            process.Start();
            // Blocks the calling thread until the assembler exits. Its exit code is never read;
            // success is judged only by whether the hex file exists.
            process.WaitForExit();

            if (File.Exists(hexPath))
                return true;
            else
                return false;
        }

        private bool CheckAllDiagram()
        {
            // The main routine's result list is used as the accumulator, and each subroutine's
            // errors are appended to it in project order.
            ArrayList errors = generator.CheckDiagram(projectManager.MainRutine, false);
            foreach (Diagram rutine in projectManager.Subrutines)
            {
                errors.AddRange(generator.CheckDiagram(rutine, true));
            }

            // Three outcomes. No entries returns true. Only warnings asks the user: Yes refreshes
            // the error form without showing it and returns true; No shows the form and returns
            // false. Any Error-type entry shows a message and the form, and returns false. For
            // example, two warnings and no errors lead to the prompt.
            if (errors.Count != 0)
            {
                bool onlyWarnings = true;
                // The scan stops at the first Error entry, since one is enough to block.
                foreach (DiagramError diagramError in errors)
                {
                    if (diagramError.ErrorType == ErrorType.Error)
                    {
                        onlyWarnings = false;
                        break;
                    }
                }

                if (onlyWarnings)
                {
                    MessageForm messageForm = new MessageForm("Se han producidos avisos en la comprobación de los diagramas.\r\n¿Desea continuar (si) o ver los avisos(no)?", MessageFormIcon.Warning);
                    if (DialogResult.No == messageForm.ShowDialog())
                    {
                        showErrorsForm.UpdateErrors("Prueba1", errors);
                        showErrorsForm.Show();
                        showErrorsForm.Activate();
                        return false;
                    }
                    else
                    {
                        showErrorsForm.UpdateErrors("Prueba1", errors);
                        return true;
                    }
                }
                else
                {
                    MessageForm messageForm = new MessageForm("Se han producido errores en la comprobación de los diagramas.\r\nNo se puede continuar.", MessageFormIcon.Error);
                    messageForm.ShowDialog();

                    showErrorsForm.UpdateErrors("Prueba1", errors);
                    showErrorsForm.Show();
                    showErrorsForm.Activate();
                    return false;
                }
            }
            else
                return true;
        }

        public ArrayList GenerateSourceCode()
        {
            // The code comes from the view's variable list together with the manager's main
            // routine and subroutines, and it is saved through the manager before being returned.
            ArrayList codeLines =generator.GenerateCode(diagramView.Variables, projectManager.MainRutine, projectManager.Subrutines);
            projectManager.SaveSourceCode(codeLines);
            return codeLines;
        }

        public void ChangeGridSize()
        {
            // The dialog starts from the selected routine's current grid size and its minimum. The
            // new size is applied through the view.
            GridSizeForm gridSizeForm = new GridSizeForm(projectManager.SelectedRutine.GridSize, projectManager.SelectedRutine.MinGridSize);
            if (DialogResult.OK == gridSizeForm.ShowDialog())
                diagramView.ChangeGridSize(gridSizeForm.NewSize);
        }

        public void AddVariable()
        {
            AddVariableForm addVariableForm;

            MessageForm messageForm;

            // The view decides whether another variable may be added. The dialog receives the
            // existing variables.
            if (diagramView.AddVariableEnabled)
            {
                addVariableForm = new AddVariableForm(diagramView.Variables);
                if (DialogResult.OK == addVariableForm.ShowDialog())
                    diagramView.AddVariable(addVariableForm.Variable);
            }
            else
            {
                messageForm  = new MessageForm("No se pueden crear más variables.", "Error", MessageFormIcon.Error);
                messageForm.ShowDialog();
            }
        }

        public void RemoveVariables(ArrayList variables)
        {
            MessageForm messageForm;

            messageForm = new MessageForm("¿Está seguro de que desea eliminar la o las variables seleccionadas?", "Eliminar", MessageFormIcon.Warning);
            if (DialogResult.Yes == messageForm.ShowDialog())
            {
                // The manager checks the whole selection at once. If any one variable is in use,
                // none are removed.
                if (projectManager.VariablesUsed(variables))
                {
                    messageForm = new MessageForm("No se puede eliminar una o mas variables.\r\nEstán siendo usadas actualmente.", "Eliminar", MessageFormIcon.Error);
                    messageForm.ShowDialog();
                }
                else
                {
                    // The project manager is not touched here. It is updated only in
                    // diagramView_VariableRemoved.
                    foreach (string variable in variables)
                        diagramView.RemoveVariable(variable);
                }
            }
        }

        /// <summary>
        /// Editing commands are passed straight to the view and act on the diagram it currently
        /// shows.
        /// </summary>
        public void ChangeSizeMode(SizeMode sizeMode)
        {
            diagramView.ChangeSizeMode(sizeMode);
        }

        public void ChangeTool(Tool tool)
        {
            diagramView.ChangeTool(tool);
        }

        public void Copy()
        {
            diagramView.CopyElementsSelected();
        }

        public void Cut()
        {
            diagramView.CutElementsSelected();
        }

        public void Paste()
        {
            diagramView.PasteClipboardElements();
        }

        public void Delete()
        {
            diagramView.DeleteElementsSelected();
        }

        public void Disconnect()
        {
            diagramView.DisconnectElements();
        }

        public void ViewProperties()
        {
            diagramView.ViewElementSelectedProperties();
        }

        /// <summary>
        /// Mirrors the UI rebuild in OpenProject without loading anything: subroutine tabs are
        /// dropped, tab 0 is renamed to the main routine, and the view's variables and routine
        /// names are cleared. It must run after projectManager.NewProject so that the names it
        /// reads belong to the new project.
        /// </summary>
        private void LoadNewProject()
        {
            for (int i = tabButtonList.Count - 1; i >= 1; i--)
            {
                TabButton tabButton = (TabButton)tabButtonList[i];
                this.Controls.Remove(tabButton);
                tabButtonList.Remove(tabButton);
                UnregisterEvents(tabButton);
            }
            ((TabButton)tabButtonList[0]).RutineName = projectManager.MainRutine.Name;

            diagramView.RemoveVariables();

            diagramView.RemoveAllRutines();
            projectManager.ProjectModified = false;

            if (ProjectNameChanged != null)
                ProjectNameChanged(this, projectManager.ProjectName);
        }

        private void LoadRutine(Diagram rutine)
        {
            // The position equals the list count, so the new tab follows the last one, matching a
            // routine appended by the manager.
            TabButton tabButton = new TabButton(tabButtonList.Count, rutine.Name, false);
            tabButtonList.Add(tabButton);
            this.Controls.Add(tabButton);
            RegisterEvents(tabButton);

            for (int i = tabButtonList.Count - 1; i >= 0; i--)
                ((TabButton)tabButtonList[i]).BringToFront();

            // The view is given the name so its list of subroutines stays in step with the tabs.
            diagramView.AddRutine(rutine.Name);
        }

        private void DeleteRutine(int index)
        {
            MessageForm messageForm;

            messageForm = new MessageForm("¿Está seguro de que desea eliminar esta subrutina?", "Atención", MessageFormIcon.Warning);
            if (DialogResult.Yes == messageForm.ShowDialog())
            {
                // Tab index i corresponds to Subrutines[i - 1], because tab 0 is the main routine.
                string rutineName = ((Diagram)projectManager.Subrutines[index - 1]).Name;
                if (projectManager.SubrutineUsed(rutineName))
                {
                    messageForm = new MessageForm("No se puede eliminar La subrutina.\r\nEstá siendo usada actualmente.", "Eliminar", MessageFormIcon.Error);
                    messageForm.ShowDialog();
                }
                else
                {
                    // The tab is removed before the project entry, and both use the same index.
                    // The tab list and the project's routine order must stay in step, since the
                    // project's selection change highlights the tab at the new index.
                    TabButton tabButton = (TabButton)tabButtonList[index];
                    tabButtonList.Remove(tabButton);
                    this.Controls.Remove(tabButton);
                    UnregisterEvents(tabButton); 
                    // The remaining tabs are renumbered so OrderPosition matches the list again.
                    // Deleting tab 2 from tabs 0 to 3 turns the old tab 3 into position 2.
                    for (int i = 0; i < tabButtonList.Count; i++)
                        ((TabButton)tabButtonList[i]).OrderPosition = i;

                    projectManager.DeleteRutine(index);
                    diagramView.RemoveRutine(rutineName);
                }
            }
        }

        /// <summary>
        /// Subscribes this control to the tab's four actions. Every tab added to tabButtonList goes
        /// through here.
        /// </summary>
        private void RegisterEvents(TabButton tabButton)
        {
            tabButton.SelectTab += new TabButton.SelectTabEvent(tabButton_SelectTab);
            tabButton.CreateTab += new TabButton.CreateTabEvent(tabButton_CreateTab);
            tabButton.DeleteTab += new TabButton.DeleteTabEvent(tabButton_DeleteTab);
            tabButton.ChangeTabName += new TabButton.ChangeTabNameEvent(tabButton_ChangeTabName);
        }

        /// <summary>
        /// Removing with a new delegate works because delegates compare equal when they share the
        /// same target and method. The calls are paired one-to-one with RegisterEvents.
        /// </summary>
        private void UnregisterEvents(TabButton tabButton)
        {
            tabButton.SelectTab -= new TabButton.SelectTabEvent(tabButton_SelectTab);
            tabButton.CreateTab -= new TabButton.CreateTabEvent(tabButton_CreateTab);
            tabButton.DeleteTab -= new TabButton.DeleteTabEvent(tabButton_DeleteTab);
            tabButton.ChangeTabName -= new TabButton.ChangeTabNameEvent(tabButton_ChangeTabName);
        }
	}
}
