/*
 * A Windows Forms control that draws a diagram on an SDL surface inside a scrollable panel and
 * turns mouse clicks and context-menu choices into edits. LoadDiagram builds one ElementSurface
 * cell per grid position, puts the diagram's elements into their cells, and gives that same grid
 * to the select, insert and union managers. When a manager raises SurfaceChanged, UpdateSurface
 * redraws the grid sprites, then the active manager's preview sprites. The tool and the status are
 * kept in step: Cursor gives Select, Arrow gives Union, and the structure tools and paste give
 * Insert; each change is reported through the public events. Delete and disconnect unlink
 * elements, clear their grid cells, remove them from the diagram and re-sync the select manager.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SdlDotNet.Sprites;
using SdlDotNet.Windows;
using Diagrams.Collections;
using Diagrams.Elements;
using Diagrams.GraphicElements;
using Diagrams.Managements;
using Properties;

namespace Diagrams
{
    /// <summary>
    /// Control que muestra el diagrama y se encarga de que el usuario lo pueda editar.
    /// </summary>
    public class DiagramView : System.Windows.Forms.UserControl
    {
        //Variables comunes.
        //Atributos.
        private const int MAX_VARIABLES = 16;

        //Controles.
        private System.Windows.Forms.HScrollBar sbHorizontal;
        private System.Windows.Forms.VScrollBar sbVertical;
        private System.Windows.Forms.Panel pSurface;
        /// <summary>
        /// The drawing target, sized to diagram.SurfaceSize. When it is larger than pSurface, the
        /// scroll handlers move it to negative offsets inside the panel.
        /// </summary>
        private SdlDotNet.Windows.SurfaceControl surface;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem miCopy;
        private System.Windows.Forms.ToolStripMenuItem miCut;
        private System.Windows.Forms.ToolStripMenuItem miPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miProperties;
        private System.Windows.Forms.ToolStripMenuItem miDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem miDisconnect;
        /// <summary>
        /// Container that owns the context menu, so Dispose releases it.
        /// </summary>
        private IContainer components = null;

        //Variables Propias.
        # region Variables Propias.
        //Atributos.
        private Diagram diagram;
        /// <summary>
        /// Holds every ElementSurface cell of graphicsGrid, and UpdateSurface blits it in one call.
        /// LoadDiagram and ChangeGridSize add and remove cells here in step with the grid, so a
        /// cell missing from this collection is never drawn.
        /// </summary>
        private SpriteCollection sprites = new SpriteCollection();
        /// <summary>
        /// Starts at Cursor to match the initial Select status. The two are changed together
        /// everywhere, except during a paste, which keeps Cursor while the status is Insert.
        /// </summary>
        private Tool tool = Tool.Cursor;
        /// <summary>
        /// Cells are indexed [column, row]. Each cell is an ElementSurface whose Element is null
        /// when the position is empty. The same object is shared with all three managers.
        /// </summary>
        private Array2D graphicsGrid;
        /// <summary>
        /// Variable names given to the properties dialog. AddVariable refuses to go past
        /// MAX_VARIABLES.
        /// </summary>
        private ArrayList variables = new ArrayList();
        /// <summary>
        /// Subroutine names, passed to the properties dialog together with the variables.
        /// </summary>
        private ArrayList subrutines = new ArrayList();

        //Virtuales.
        private ToolStatus status = ToolStatus.Select;
        private SelectManager selectManager = new SelectManager();
        private InsertManager insertManager = new InsertManager();
        private UnionManager unionManager = new UnionManager();
        /// <summary>
        /// Fully qualified because System.Windows.Forms also declares a Clipboard type and both
        /// namespaces are imported.
        /// </summary>
        private Diagrams.Managements.Clipboard clipboard = new Diagrams.Managements.Clipboard();
        # endregion
        //Eventos.
        public delegate void StatusChangedEvent(object sender, ToolStatus status);
        /// <summary>
        /// Each public event keeps its handlers in a private delegate field like this one. The code
        /// that raises an event checks the field for null first, because the field stays null while
        /// no handler is attached.
        /// </summary>
        private StatusChangedEvent statusChangedEvent;
        public delegate void SizeModeChangedEvent(object sender, SizeMode sizeMode);
        private SizeModeChangedEvent sizeModeChangedEvent;
        public delegate void ToolChangedEvent(object sender, Tool tool);
        private ToolChangedEvent toolChangedEvent;
        public delegate void ElementsSelectedChangedEvent(object sender, ArrayList elementsSelected);
        private ElementsSelectedChangedEvent elementsSelectedChangedEvent;
        public delegate void ClipboardChangedEvent(object sender);
        private ClipboardChangedEvent clipboardChangedEvent;
        public delegate void VariableAddedEvent(object sender, String variable);
        private VariableAddedEvent variableAddedEvent;
        public delegate void VariableRemovedEvent(object sender, String variable);
        private VariableRemovedEvent variableRemovedEvent;
        /// <summary>
        /// This delegate has no backing field of its own. As the constructor shows, the managers'
        /// SurfaceChanged events use this type.
        /// </summary>
        public delegate void SurfaceChangedEvent(object sender);

        //Funciones de Inicio y Fin.
        public DiagramView(Size size, Diagram diagram)
        {
            // Must run first, because LoadDiagram uses the surface control and the scroll bars
            // that it creates.
            InitializeComponent();
            this.Size = size;

            // These handlers are attached before LoadDiagram, so any SurfaceChanged raised while
            // the managers take the new grid already reaches UpdateSurface.
            selectManager.SurfaceChanged += new SurfaceChangedEvent(managers_SurfaceChanged);
            selectManager.ElementsSelectedChanged += new ElementsSelectedChangedEvent(selectManager_ElementsSelectedChanged);
            insertManager.SurfaceChanged += new SurfaceChangedEvent(managers_SurfaceChanged);
            unionManager.SurfaceChanged += new SurfaceChangedEvent(managers_SurfaceChanged);
            LoadDiagram(diagram);
            clipboard.ClipboardChanged += new Diagrams.Managements.Clipboard.ClipboardChangedEvent(clipboard_ClipboardChanged);
        }
        /// <summary>
        /// Standard disposal: the designer container, and with it the context menu, is released
        /// only on an explicit Dispose and not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Codigo generado por el Diseñador de Controles.
        /// <summary>
        /// Inicializa los controles del componete.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.sbHorizontal = new System.Windows.Forms.HScrollBar();
            this.sbVertical = new System.Windows.Forms.VScrollBar();
            this.pSurface = new System.Windows.Forms.Panel();
            this.surface = new SdlDotNet.Windows.SurfaceControl();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.miCut = new System.Windows.Forms.ToolStripMenuItem();
            this.miPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miDisconnect = new System.Windows.Forms.ToolStripMenuItem();
            this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.pSurface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.surface)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // sbHorizontal
            // 
            this.sbHorizontal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.sbHorizontal.Enabled = false;
            this.sbHorizontal.LargeChange = 1;
            this.sbHorizontal.Location = new System.Drawing.Point(0, 283);
            this.sbHorizontal.Maximum = 10;
            this.sbHorizontal.Name = "sbHorizontal";
            this.sbHorizontal.Size = new System.Drawing.Size(383, 17);
            this.sbHorizontal.TabIndex = 0;
            this.sbHorizontal.ValueChanged += new System.EventHandler(this.sbHorizontal_ValueChanged);
            // 
            // sbVertical
            // 
            this.sbVertical.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.sbVertical.Enabled = false;
            this.sbVertical.LargeChange = 1;
            this.sbVertical.Location = new System.Drawing.Point(383, 0);
            this.sbVertical.Maximum = 10;
            this.sbVertical.Name = "sbVertical";
            this.sbVertical.Size = new System.Drawing.Size(17, 283);
            this.sbVertical.TabIndex = 1;
            this.sbVertical.ValueChanged += new System.EventHandler(this.sbVertical_ValueChanged);
            // 
            // pSurface
            // 
            this.pSurface.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pSurface.BackColor = System.Drawing.Color.White;
            this.pSurface.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pSurface.Controls.Add(this.surface);
            this.pSurface.Location = new System.Drawing.Point(0, 0);
            this.pSurface.Name = "pSurface";
            this.pSurface.Size = new System.Drawing.Size(383, 283);
            this.pSurface.TabIndex = 2;
            // 
            // surface
            // 
            this.surface.ContextMenuStrip = this.contextMenu;
            this.surface.Location = new System.Drawing.Point(-1, -1);
            this.surface.Name = "surface";
            this.surface.Size = new System.Drawing.Size(383, 283);
            this.surface.TabIndex = 0;
            this.surface.TabStop = false;
            this.surface.MouseLeave += new System.EventHandler(this.surface_MouseLeave);
            this.surface.MouseMove += new System.Windows.Forms.MouseEventHandler(this.surface_MouseMove);
            this.surface.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.surface_MouseDoubleClick);
            this.surface.MouseClick += new System.Windows.Forms.MouseEventHandler(this.surface_MouseClick);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCut,
            this.miCopy,
            this.miPaste,
            this.toolStripSeparator2,
            this.miDisconnect,
            this.miDelete,
            this.toolStripSeparator1,
            this.miProperties});
            this.contextMenu.Name = "contextMenuStrip1";
            this.contextMenu.Size = new System.Drawing.Size(153, 170);
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            // 
            // miCopy
            // 
            this.miCopy.Name = "miCopy";
            this.miCopy.Size = new System.Drawing.Size(152, 22);
            this.miCopy.Text = "Copiar";
            this.miCopy.Click += new System.EventHandler(this.miCopy_Click);
            // 
            // miCut
            // 
            this.miCut.Name = "miCut";
            this.miCut.Size = new System.Drawing.Size(152, 22);
            this.miCut.Text = "Cortar";
            this.miCut.Click += new System.EventHandler(this.miCut_Click);
            // 
            // miPaste
            // 
            this.miPaste.Name = "miPaste";
            this.miPaste.Size = new System.Drawing.Size(152, 22);
            this.miPaste.Text = "Pegar";
            this.miPaste.Click += new System.EventHandler(this.miPaste_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
            // 
            // miDisconnect
            // 
            this.miDisconnect.Name = "miDisconnect";
            this.miDisconnect.Size = new System.Drawing.Size(152, 22);
            this.miDisconnect.Text = "Desconectar";
            this.miDisconnect.Click += new System.EventHandler(this.miDisconnect_Click);
            // 
            // miDelete
            // 
            this.miDelete.Name = "miDelete";
            this.miDelete.Size = new System.Drawing.Size(152, 22);
            this.miDelete.Text = "Borrar";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // miProperties
            // 
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new System.Drawing.Size(152, 22);
            this.miProperties.Text = "Propiedades";
            this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
            // 
            // DiagramView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.Controls.Add(this.pSurface);
            this.Controls.Add(this.sbVertical);
            this.Controls.Add(this.sbHorizontal);
            this.Name = "DiagramView";
            this.Size = new System.Drawing.Size(400, 300);
            this.SizeChanged += new System.EventHandler(this.DiagramView_SizeChanged);
            this.pSurface.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.surface)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        //Propiedades.
        public SizeMode SizeMode { get { return diagram.SizeMode; } }
        /// <summary>
        /// Returns the list itself rather than a copy, so changes made through it skip the cap and
        /// raise no VariableAdded or VariableRemoved event.
        /// </summary>
        public ArrayList Variables { get { return variables; } }
        /// <summary>
        /// True while fewer than MAX_VARIABLES names are held. For example, 15 names gives true and
        /// 16 gives false, the count at which AddVariable throws.
        /// </summary>
        public bool AddVariableEnabled
        {
            get
            {
                if (variables.Count < MAX_VARIABLES)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// False when nothing is selected or when the Start element is in the selection, so Start
        /// can never be copied. CutEnabled and DeleteEnabled apply the same test, and
        /// contextMenu_Opening uses this one result for all three menu items.
        /// </summary>
        public bool CopyEnabled
        {
            get
            {
                if (selectManager.NumberOfElementsSelected == 0)
                    return false;
                else if (diagram.Start.Selected == true)
                    return false;
                else
                    return true;
            }
        }
        /// <summary>
        /// Same test as CopyEnabled: cutting removes elements, and the Start element must not be
        /// removed.
        /// </summary>
        public bool CutEnabled
        {
            get
            {
                if (selectManager.NumberOfElementsSelected == 0)
                    return false;
                else if (diagram.Start.Selected == true)
                    return false;
                else
                    return true;
            }
        }
        /// <summary>
        /// Paste is offered whenever the clipboard holds something, whatever is currently selected.
        /// </summary>
        public bool PasteEnabled { get { return !clipboard.IsEmpty(); } }
        /// <summary>
        /// Same test as CopyEnabled, because DeleteElementsSelected never removes Start.
        /// </summary>
        public bool DeleteEnabled
        {
            get
            {
                if (selectManager.NumberOfElementsSelected == 0)
                    return false;
                else if (diagram.Start.Selected == true)
                    return false;
                else
                    return true;
            }
        }
        /// <summary>
        /// True when the selection contains an arrow, or contains an element other than Start that
        /// has a selected predecessor. For example, if module A links to module B and both are
        /// selected, B's Prev contains A, which is selected, so the result is true. The first match
        /// returns at once, and an empty selection gives false.
        /// </summary>
        public bool DisconectEnabled
        {
            get
            {
                foreach (Element e in selectManager.ElementsSelected)
                {
                    if (e.Type == ElementType.Arrow)
                        return true;
                    else if (e.Type != ElementType.Start)
                    {
                        foreach (Element s in e.Prev)
                        {
                            if (s.Selected == true)
                                return true;
                        }
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Only a single selected Module or Conditional qualifies. This matches
        /// ViewElementSelectedProperties, which opens a dialog only for those two types and reads
        /// the first selected element.
        /// </summary>
        public bool PropertiesViewEnabled
        {
            get
            {
                if (selectManager.NumberOfElementsSelected == 1)
                    if (((Element)selectManager.ElementsSelected[0]).Type != ElementType.End && ((Element)selectManager.ElementsSelected[0]).Type != ElementType.Start)
                        return true;
                return false;
            }
        }

        //Eventos.
        public event StatusChangedEvent StatusChanged
        {
            // Synchronized makes each accessor lock this instance, so concurrent subscribe and
            // unsubscribe calls cannot lose each other's handler when they combine delegates.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { statusChangedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { statusChangedEvent -= value; }
        }
        public event SizeModeChangedEvent SizeModeChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { sizeModeChangedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { sizeModeChangedEvent -= value; }
        }
        public event ToolChangedEvent ToolChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { toolChangedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { toolChangedEvent -= value; }
        }
        public event ElementsSelectedChangedEvent ElementsSelectedChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { elementsSelectedChangedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { elementsSelectedChangedEvent -= value; }
        }
        public event ClipboardChangedEvent ClipboardChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { clipboardChangedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { clipboardChangedEvent -= value; }
        }
        public event VariableAddedEvent VariableAdded
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { variableAddedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { variableAddedEvent -= value; }
        }
        public event VariableRemovedEvent VariableRemoved
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { variableRemovedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { variableRemovedEvent -= value; }
        }

        //Manejadores de Eventos.
        private void DiagramView_SizeChanged(object sender, EventArgs e)
        {
            // A new control size changes pSurface, so whether the surface fits, and the bar
            // ranges, must be recomputed.
            ReconfigureScrollBars();
        }
        private void sbHorizontal_ValueChanged(object sender, EventArgs e)
        {
            // Maps the bar value linearly onto the panel overflow, which is negative when the
            // surface is larger than the panel. For example, with pSurface 383, surface 600 and
            // Maximum 5, a value of 5 gives -217 and a value of 2 gives -434/5, which truncates to
            // -86. LargeChange 1 lets the user reach Maximum. Maximum is never 0, since the
            // designer sets 10 and ReconfigureScrollBars sets at least 1.
            surface.Location = new Point((pSurface.Width - surface.Width) * sbHorizontal.Value / sbHorizontal.Maximum, surface.Location.Y);
            // The diagram receives the bar position in steps. LoadDiagram reads ScrollPoints back
            // into the bars when a diagram is loaded.
            diagram.UpdateScrollHorizontal(sbHorizontal.Value);
        }
        private void sbVertical_ValueChanged(object sender, EventArgs e)
        {
            // Same mapping as the horizontal bar, applied to heights.
            surface.Location = new Point(surface.Location.X, (pSurface.Height - surface.Height) * sbVertical.Value / sbVertical.Maximum);
            diagram.UpdateScrollVertical(sbVertical.Value);
        }
        /// <summary>
        /// Shared by all three managers: any of them asking for a redraw rebuilds the whole
        /// picture.
        /// </summary>
        private void managers_SurfaceChanged(object sender)
        {
            UpdateSurface();
        }
        /// <summary>
        /// Re-raised with this control as the sender, so listeners never see the manager.
        /// </summary>
        private void selectManager_ElementsSelectedChanged(object sender, ArrayList elementsSelected)
        {
            if (elementsSelectedChangedEvent != null)
                this.elementsSelectedChangedEvent(this, elementsSelected);
        }
        /// <summary>
        /// Re-raised so the host can refresh its own paste command, as PasteEnabled depends on the
        /// clipboard.
        /// </summary>
        private void clipboard_ClipboardChanged(object sender)
        {
            if (clipboardChangedEvent != null)
                this.clipboardChangedEvent(this);
        }
        /// <summary>
        /// Mouse coordinates are relative to the surface control, which moves when scrolled, so no
        /// scroll offset is added. In the margin the location is (-1, -1) and is passed on as it
        /// is.
        /// </summary>
        private void surface_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only Insert and Union show a preview that follows the pointer. Select ignores
            // movement.
            Point gridLocation = GetGridLocation(e.X, e.Y);

            switch (status)
            {
                case ToolStatus.Insert:
                    insertManager.ChangePosition(gridLocation);
                    break;
                case ToolStatus.Union:
                    unionManager.ChangeGridLocation(gridLocation);
                    break;
            }
        }
        /// <summary>
        /// Hides the preview so that no ghost structure or arrow stays on screen after the pointer
        /// leaves.
        /// </summary>
        private void surface_MouseLeave(object sender, System.EventArgs e)
        {
            switch (status)
            {
                case ToolStatus.Insert:
                    insertManager.Visible = false;
                    break;
                case ToolStatus.Union:
                    unionManager.Visible = false;
                    break;
            }
        }
        /// <summary>
        /// Only the left button edits; a right click opens the context menu through
        /// ContextMenuStrip.
        /// </summary>
        private void surface_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point gridLocation = GetGridLocation(e.X, e.Y);

                switch (status)
                {
                    case ToolStatus.Select:
                        // The select manager decides what a click on this cell does to the current
                        // selection.
                        selectManager.ChangeSelection(gridLocation);
                        break;
                    case ToolStatus.Insert:
                        // InsertElements returns true only when the structure was placed. The
                        // diagram then drops whatever the manager reports as replaced and adds the
                        // new elements, and the view returns to Select, so each tool choice or
                        // paste places one structure.
                        if (insertManager.InsertElements(gridLocation))
                        {
                            diagram.RemoveElements(insertManager.ElementsRemoved);
                            diagram.AddElements(insertManager.ElementsAdded);
                            // tool and status are set directly rather than through ChangeTool, so
                            // the cursor shape is set back here too.
                            tool = Tool.Cursor;
                            status = ToolStatus.Select;
                            surface.Cursor = Cursors.Arrow;
                            if (statusChangedEvent != null)
                                this.statusChangedEvent(this, status);
                            if (toolChangedEvent != null)
                                this.toolChangedEvent(this, this.tool);
                        }
                        break;
                    case ToolStatus.Union:
                        // Unlike Insert, Union stays active after each arrow, so several arrows
                        // can be drawn until a double click ends the mode.
                        if (unionManager.InsertArrow(gridLocation))
                        {
                            diagram.RemoveElements(unionManager.ElementsRemoved);
                            diagram.AddElements(unionManager.ElementsAdded);
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// WinForms raises MouseClick for the first click of a double click, so in Select mode the
        /// element has already gone through ChangeSelection before this handler runs.
        /// </summary>
        private void surface_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (status == ToolStatus.Select)
            {
                Point gridLocation = GetGridLocation(e.X, e.Y);
                // A double click on the 10-pixel margin gives (-1, -1), outside the grid, and finds
                // no element.
                Element element = gridLocation.X == -1 ? null : ((ElementSurface)graphicsGrid[gridLocation.X, gridLocation.Y]).Element;
                // Properties open only when this element is the one and only element selected.
                if (element != null)
                    if (selectManager.ElementsSelected.Count == 1 && element.Selected == true)
                        ViewElementSelectedProperties();
            }
            else if (status == ToolStatus.Union)
            {
                // Leaving Union needs no cursor change, because ChangeTool gives the Arrow tool
                // the same arrow cursor that Select uses.
                unionManager.RestoreUnionManager();
                tool = Tool.Cursor;
                status = ToolStatus.Select;
                if (statusChangedEvent != null)
                    this.statusChangedEvent(this, status);
                if (toolChangedEvent != null)
                    this.toolChangedEvent(this, this.tool);

                // A double click that ends Union on an element also opens that element's
                // properties, selecting it first if needed.
                Point gridLocation = GetGridLocation(e.X, e.Y);
                Element element = gridLocation.X == -1 ? null : ((ElementSurface)graphicsGrid[gridLocation.X, gridLocation.Y]).Element;
                // An arrow cannot be selected, so it has no properties to open.
                if (element != null && element.Type != ElementType.Arrow)
                {
                    if (element.Selected == false)
                        selectManager.ChangeSelection(gridLocation);
                    ViewElementSelectedProperties();
                }
            }
        }
        /// <summary>
        /// The menu is cancelled outside Select mode, so it never appears while a structure or an
        /// arrow is being placed.
        /// </summary>
        private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (status == ToolStatus.Select)
            {
                // CopyEnabled also decides Cut and Delete, because the three properties apply the
                // same test.
                if (CopyEnabled)
                {
                    miCopy.Enabled = true;
                    miCut.Enabled = true;
                    miDelete.Enabled = true;
                }
                else
                {
                    miCopy.Enabled = false;
                    miCut.Enabled = false;
                    miDelete.Enabled = false;
                }

                if (PasteEnabled)
                    miPaste.Enabled = true;
                else
                    miPaste.Enabled = false;

                if (DisconectEnabled)
                    miDisconnect.Enabled = true;
                else
                    miDisconnect.Enabled = false;

                if (PropertiesViewEnabled)
                    miProperties.Enabled = true;
                else
                    miProperties.Enabled = false;
            }
            else
                e.Cancel = true;
        }
        /// <summary>
        /// The menu handlers call the same public methods the host can call, so both paths behave
        /// the same way.
        /// </summary>
        private void miCopy_Click(object sender, System.EventArgs e)
        {
            CopyElementsSelected();
        }
        private void miCut_Click(object sender, System.EventArgs e)
        {
            // The order matters: DeleteElementsSelected ends by deselecting everything, so copying
            // afterwards would load an empty selection.
            CopyElementsSelected();
            DeleteElementsSelected();
        }
        private void miPaste_Click(object sender, System.EventArgs e)
        {
            PasteClipboardElements();
        }
        private void miDisconnect_Click(object sender, System.EventArgs e)
        {
            DisconnectElements();
        }
        private void miDelete_Click(object sender, System.EventArgs e)
        {
            DeleteElementsSelected();
        }
        private void miProperties_Click(object sender, System.EventArgs e)
        {
            ViewElementSelectedProperties();
        }

        //Funciones Publicas.
        public void AddRutine(String name) { subrutines.Add(name); }
        /// <summary>
        /// Removes the first matching name; an absent name is ignored.
        /// </summary>
        public void RemoveRutine(String name) { subrutines.Remove(name); }
        public void RemoveAllRutines() { subrutines.Clear(); }
        /// <summary>
        /// Rebuilds the grid and sprites for the new diagram. The tool, the status, the variables
        /// and the subroutine names are left as they are.
        /// </summary>
        public void ChangeDiagram(Diagram diagram) { LoadDiagram(diagram); }
        /// <summary>
        /// Resizes the grid one column or row at a time. Width is handled first, so new columns are
        /// full height before rows are trimmed or added across the new width. For example, going
        /// from 5x4 to 7x3 adds columns 5 and 6 with 4 cells each, then removes row 3 across all 7
        /// columns. The cells removed are collected, and their sprites are dropped only after both
        /// passes.
        /// </summary>
        public void ChangeGridSize(Size size)
        {
            ArrayList graphicsElementsRemoved = new ArrayList();

            if (size.Width < graphicsGrid.Colums)
            {
                // Runs once per surplus column. RemoveLastColum hands back that column's cells so
                // their sprites can be removed.
                for (int i = graphicsGrid.Colums; i > size.Width; i--)
                    graphicsElementsRemoved.AddRange(graphicsGrid.RemoveLastColum());
            }
            else if (size.Width > graphicsGrid.Colums)
            {
                // i starts at the old column count, so after AddColum it is the index of the new
                // column and each of its rows gets a fresh cell and sprite.
                for (int i = graphicsGrid.Colums; i < size.Width; i++)
                {
                    graphicsGrid.AddColum();
                    for (int j = 0; j < graphicsGrid.Rows; j++)
                    {
                        ElementSurface element = new ElementSurface(new Point(i, j), diagram.SizeMode);
                        graphicsGrid[i, j] = element;
                        sprites.Add(element);
                    }
                }
            }

            if (size.Height < graphicsGrid.Rows)
            {
                for (int i = graphicsGrid.Rows; i > size.Height; i--)
                    graphicsElementsRemoved.AddRange(graphicsGrid.RemoveLastRow());
            }
            else if (size.Height > graphicsGrid.Rows)
            {
                // This pass sees graphicsGrid.Colums already at the new width, so new rows span
                // every column, new ones included.
                for (int i = graphicsGrid.Rows; i < size.Height; i++)
                {
                    graphicsGrid.AddRow();
                    for (int j = 0; j < graphicsGrid.Colums; j++)
                    {
                        ElementSurface element = new ElementSurface(new Point(j, i), diagram.SizeMode);
                        graphicsGrid[j, i] = element;
                        sprites.Add(element);
                    }
                }
            }

            foreach (ElementSurface element in graphicsElementsRemoved)
                sprites.Remove(element);
            // The diagram is resized first so that SurfaceSize reflects the new grid. Then come
            // the surface size, the bar ranges that depend on it, and the redraw.
            diagram.ChangeGridSize(size);
            surface.Size = diagram.SurfaceSize;
            ReconfigureScrollBars();
            UpdateSurface();
        }
        /// <summary>
        /// Does nothing if the mode is unchanged. Otherwise every cell, both preview managers and
        /// the surface size take the new cell size before the scroll bars, which compare pixel
        /// sizes, are recomputed.
        /// </summary>
        public void ChangeSizeMode(SizeMode sizeMode)
        {
            if (diagram.SizeMode != sizeMode)
            {
                diagram.ChangeSizeMode(sizeMode);
                for (int i = 0; i < graphicsGrid.Colums; i++)
                    for (int j = 0; j < graphicsGrid.Rows; j++)
                        ((ElementSurface)graphicsGrid[i, j]).ChangeSizeMode(sizeMode);
                surface.Size = diagram.SurfaceSize;
                insertManager.ChangeSizeMode(sizeMode);
                unionManager.ChangeSizeMode(sizeMode);
                if (sizeModeChangedEvent != null)
                    this.sizeModeChangedEvent(this, diagram.SizeMode);
                ReconfigureScrollBars();
                UpdateSurface();
            }
        }
        /// <summary>
        /// ToolChanged is raised before the status changes. Every tool except Cursor deselects all
        /// first, so no selection carries into insert or union mode. A Tool value not listed in the
        /// switch is stored and reported, but the status stays the same.
        /// </summary>
        public void ChangeTool(Tool tool)
        {
            // A paste keeps the Cursor tool in insert mode, so choosing Cursor then still ends it.
            if (this.tool != tool || tool == Tool.Cursor && status != ToolStatus.Select)
            {
                this.tool = tool;
                if (toolChangedEvent != null)
                    this.toolChangedEvent(this, this.tool);
                switch (this.tool)
                {
                    case Tool.Cursor:
                        status = ToolStatus.Select;
                        if (statusChangedEvent != null)
                            this.statusChangedEvent(this, status);
                        surface.Cursor = Cursors.Arrow;
                        break;
                    case Tool.Module:
                        selectManager.DeselectAll();
                        // Each structure tool loads its own template from Structures into the
                        // insert manager, which then previews it under the pointer.
                        insertManager.ChangeElements(Structures.GetModule());
                        status = ToolStatus.Insert;
                        if (statusChangedEvent != null)
                            this.statusChangedEvent(this, status);
                        surface.Cursor = Cursors.Hand;
                        break;
                    case Tool.Conditional:
                        selectManager.DeselectAll();
                        insertManager.ChangeElements(Structures.GetConditional());
                        status = ToolStatus.Insert;
                        if (statusChangedEvent != null)
                            this.statusChangedEvent(this, status);
                        surface.Cursor = Cursors.Hand;
                        break;
                    case Tool.Loop:
                        selectManager.DeselectAll();
                        insertManager.ChangeElements(Structures.GetLoop());
                        status = ToolStatus.Insert;
                        if (statusChangedEvent != null)
                            this.statusChangedEvent(this, status);
                        surface.Cursor = Cursors.Hand;
                        break;
                    case Tool.LoopFor:
                        selectManager.DeselectAll();
                        insertManager.ChangeElements(Structures.GetLoopFor());
                        status = ToolStatus.Insert;
                        if (statusChangedEvent != null)
                            this.statusChangedEvent(this, status);
                        surface.Cursor = Cursors.Hand;
                        break;
                    case Tool.Arrow:
                        selectManager.DeselectAll();
                        // Resets the union manager so that a new arrow starts from scratch.
                        unionManager.RestoreUnionManager();
                        status = ToolStatus.Union;
                        if (statusChangedEvent != null)
                            this.statusChangedEvent(this, status);
                        surface.Cursor = Cursors.Arrow;
                        break;
                    case Tool.End:
                        selectManager.DeselectAll();
                        insertManager.ChangeElements(Structures.GetEnd());
                        status = ToolStatus.Insert;
                        if (statusChangedEvent != null)
                            this.statusChangedEvent(this, status);
                        surface.Cursor = Cursors.Hand;
                        break;
                }
            }
        }
        /// <summary>
        /// Appends to the current list without clearing it, raising VariableAdded once per name in
        /// list order. The MAX_VARIABLES check of AddVariable is not applied here.
        /// </summary>
        public void LoadVariables(ArrayList variables)
        {
            foreach (String variable in variables)
            {
                this.variables.Add(variable);
                if (variableAddedEvent != null)
                    this.variableAddedEvent(this, variable);
            }
        }
        /// <summary>
        /// Throws once 16 names are held. Duplicate names are accepted.
        /// </summary>
        public void AddVariable(String variable)
        {
            if (variables.Count >= MAX_VARIABLES)
                throw new DiagramException("400 Can't add more variables");
            variables.Add(variable);
            if (variableAddedEvent != null)
                this.variableAddedEvent(this, variable);
        }
        /// <summary>
        /// Removing inside the foreach is followed at once by return, so the enumerator never
        /// advances over the changed list. The == comparison on strings compares values, and a name
        /// that is not found ends in the exception.
        /// </summary>
        public void RemoveVariable(String variable)
        {
            foreach (String s in variables)
            {
                if (s == variable)
                {
                    variables.Remove(variable);
                    if (variableRemovedEvent != null)
                        this.variableRemovedEvent(this, variable);
                    return;
                }
            }
            throw new DiagramException("401 The variable no exists");
        }
        /// <summary>
        /// Walks from the end so indexes stay valid while items are removed. Remove takes the first
        /// equal name, so with duplicates it may take an earlier copy, but each pass still removes
        /// one item. For example, ["a","b"] raises events for "b" and then "a".
        /// </summary>
        public void RemoveVariables()
        {
            for (int i = variables.Count - 1; i >= 0; i--)
            {
                String variable = (String)variables[i];
                variables.Remove(variable);
                if (variableRemovedEvent != null)
                    this.variableRemovedEvent(this, variable);
            }
        }
        /// <summary>
        /// Does not check the selection itself; callers rely on CopyEnabled to keep Start and empty
        /// selections out.
        /// </summary>
        public void CopyElementsSelected()
        {
            clipboard.LoadClipboard(selectManager.ElementsSelected);
        }
        public void CutElementsSelected()
        {
            CopyElementsSelected();
            DeleteElementsSelected();
        }
        /// <summary>
        /// Enters Insert with the clipboard contents as the preview. The next successful left click
        /// places them and returns the view to Select.
        /// </summary>
        public void PasteClipboardElements()
        {
            if (tool != Tool.Cursor)
            {
                tool = Tool.Cursor;
                if (toolChangedEvent != null)
                    this.toolChangedEvent(this, tool);
            }
            selectManager.DeselectAll();
            insertManager.ChangeElements(clipboard.GetClipboard());
            status = ToolStatus.Insert;
            if (statusChangedEvent != null)
                this.statusChangedEvent(this, status);
            surface.Cursor = Cursors.Hand;
        }
        /// <summary>
        /// Removes each selected Module, Conditional or End element; Start and any other type are
        /// skipped. Each removed element's grid cell is cleared, and both its outgoing and incoming
        /// links are cut, along with the arrows left with nothing to connect. DeselectAll runs only
        /// after the loop, because the loop enumerates ElementsSelected.
        /// </summary>
        public void DeleteElementsSelected()
        {
            ArrayList elementsRemoved = new ArrayList();

            foreach (Element element in selectManager.ElementsSelected)
            {
                switch (element.Type)
                {
                    case ElementType.Module:
                        elementsRemoved.Add(element);
                        ((ElementSurface)graphicsGrid[element.GridLocation.X, element.GridLocation.Y]).Element = null;
                        // The next element first forgets this one as a predecessor, so
                        // DeleteNextArrow sees an arrow with no remaining input and removes the
                        // chain up to the next real element.
                        if (element.Next != null)
                        {
                            element.Next.RemovePrev(element);
                            DeleteNextArrow(element.Next, elementsRemoved);
                            element.Next = null;
                        }
                        // Each predecessor drops its link to this element, and arrows leading here
                        // are removed backwards. Prev is cleared only after the loop, because the
                        // loop enumerates it.
                        foreach (Element e in element.Prev)
                        {
                            e.RemoveNext(element);
                            DeletePrevArrow(e, elementsRemoved);
                        }
                        element.RemoveAllPrev();
                        break;
                    case ElementType.Conditional:
                        elementsRemoved.Add(element);
                        ((ElementSurface)graphicsGrid[element.GridLocation.X, element.GridLocation.Y]).Element = null;
                        // A conditional has two outgoing branches, and each one is unlinked and
                        // cleaned up like a module's Next.
                        if (((Conditional)element).NextTrue != null)
                        {
                            ((Conditional)element).NextTrue.RemovePrev(element);
                            DeleteNextArrow(((Conditional)element).NextTrue, elementsRemoved);
                            ((Conditional)element).NextTrue = null;
                        }
                        if (((Conditional)element).NextFalse != null)
                        {
                            ((Conditional)element).NextFalse.RemovePrev(element);
                            DeleteNextArrow(((Conditional)element).NextFalse, elementsRemoved);
                            ((Conditional)element).NextFalse = null;
                        }
                        foreach (Element e in element.Prev)
                        {
                            e.RemoveNext(element);
                            DeletePrevArrow(e, elementsRemoved);
                        }
                        element.RemoveAllPrev();
                        break;
                    case ElementType.End:
                        elementsRemoved.Add(element);
                        ((ElementSurface)graphicsGrid[element.GridLocation.X, element.GridLocation.Y]).Element = null;
                        foreach (Element e in element.Prev)
                        {
                            e.RemoveNext(element);
                            DeletePrevArrow(e, elementsRemoved);
                        }
                        element.RemoveAllPrev();
                        break;
                }
            }

            // The select manager gets the same grid along with the diagram's updated element list,
            // so it no longer tracks removed elements.
            selectManager.DeselectAll();
            diagram.RemoveElements(elementsRemoved);
            selectManager.ChangeGraphicGrid(graphicsGrid, diagram.Elements);
            UpdateSurface();
        }
        /// <summary>
        /// Cuts only the links whose direct target is also selected, so links to elements outside
        /// the selection survive. Start is handled here, unlike in delete, so its outgoing link can
        /// be removed. End has no outgoing link and is skipped.
        /// </summary>
        public void DisconnectElements()
        {
            ArrayList elementsRemoved = new ArrayList();

            foreach (Element element in selectManager.ElementsSelected)
            {
                switch (element.Type)
                {
                    case ElementType.Start:
                    case ElementType.Module:

                        // Orphaned arrows on the cut link are removed, while both elements stay in
                        // the diagram.
                        if (element.Next != null && element.Next.Selected)
                        {
                            element.Next.RemovePrev(element);
                            DisconnectNextArrow(element.Next, elementsRemoved);
                            element.Next = null;
                        }
                        break;
                    case ElementType.Conditional:

                        if (((Conditional)element).NextTrue != null && ((Conditional)element).NextTrue.Selected)
                        {
                            ((Conditional)element).NextTrue.RemovePrev(element);
                            DisconnectNextArrow(((Conditional)element).NextTrue, elementsRemoved);
                            ((Conditional)element).NextTrue = null;
                        }
                        if (((Conditional)element).NextFalse != null && ((Conditional)element).NextFalse.Selected)
                        {
                            ((Conditional)element).NextFalse.RemovePrev(element);
                            DisconnectNextArrow(((Conditional)element).NextFalse, elementsRemoved);
                            ((Conditional)element).NextFalse = null;
                        }
                        break;
                }
            }

            selectManager.DeselectAll();
            diagram.RemoveElements(elementsRemoved);
            selectManager.ChangeGraphicGrid(graphicsGrid, diagram.Elements);
            UpdateSurface();
        }
        /// <summary>
        /// Reads the first selected element, so the selection must not be empty. Only Module and
        /// Conditional open a dialog; other types do nothing.
        /// </summary>
        public void ViewElementSelectedProperties()
        {
            Element element = (Element)selectManager.ElementsSelected[0];
            Properties.PropertiesForm properties;
            switch (element.Type)
            {
                case ElementType.Module:
                    properties = new Properties.PropertiesForm(((Diagrams.Elements.Module)element).Properties, variables, subrutines);
                    // The dialog is modal with this control as owner. Only OK writes the edited
                    // properties back and redraws; any other result leaves the element unchanged.
                    if (System.Windows.Forms.DialogResult.OK == properties.ShowDialog(this))
                    {
                        ((Diagrams.Elements.Module)element).Properties = (iPropModule)properties.Properties;
                        UpdateSurface();
                    }
                    break;
                case ElementType.Conditional:
                    properties = new Properties.PropertiesForm(((Conditional)element).Properties, variables, subrutines);
                    if (System.Windows.Forms.DialogResult.OK == properties.ShowDialog(this))
                    {
                        ((Conditional)element).Properties = (iPropConditional)properties.Properties;
                        UpdateSurface();
                    }
                    break;
            }
        }

        //Funciones Propias.
        private void LoadDiagram(Diagram diagram)
        {
            // Replaces the diagram before anything else, because the grid size, the size mode and
            // the elements below all come from it.
            this.diagram = diagram;
            // Old cells are cleared so that only the new grid's sprites are drawn.
            sprites.Clear();
            this.graphicsGrid = new Array2D(this.diagram.GridSize.Width, this.diagram.GridSize.Height);

            for (int i = 0; i < this.diagram.GridSize.Width; i++)
            {
                for (int j = 0; j < this.diagram.GridSize.Height; j++)
                {
                    ElementSurface element = new ElementSurface(new Point(i, j), this.diagram.SizeMode);
                    graphicsGrid[i, j] = element;
                    sprites.Add(element);
                }
            }

            // Each element goes into the cell at its GridLocation, so every location must lie
            // inside the grid size.
            foreach (Element element in this.diagram.Elements)
                ((ElementSurface)graphicsGrid[element.GridLocation.X, element.GridLocation.Y]).Element = element;

            surface.Size = this.diagram.SurfaceSize;
            if (this.sizeModeChangedEvent != null)
                this.sizeModeChangedEvent(this, this.diagram.SizeMode);

            // All three managers receive the same grid object, so a cell changed by one manager is
            // seen by the others and by this view.
            selectManager.ChangeGraphicGrid(graphicsGrid, this.diagram.Elements);
            insertManager.ChangeGraphicGrid(graphicsGrid);
            unionManager.ChangeGraphicGrid(graphicsGrid);
            insertManager.ChangeSizeMode(this.diagram.SizeMode);
            unionManager.ChangeSizeMode(this.diagram.SizeMode);

            // The bar ranges are recomputed before the stored positions are applied, and positions
            // are limited to the new Maximum. For example, a stored X of 7 with Maximum 5 gives 5.
            // Setting Value raises ValueChanged, which moves the surface.
            this.ReconfigureScrollBars();
            this.sbHorizontal.Value = (this.diagram.ScrollPoints.X > this.sbHorizontal.Maximum) ? this.sbHorizontal.Maximum : this.diagram.ScrollPoints.X;
            this.sbVertical.Value = (this.diagram.ScrollPoints.Y > this.sbVertical.Maximum) ? this.sbVertical.Maximum : this.diagram.ScrollPoints.Y;
            this.UpdateSurface();
        }
        /// <summary>
        /// Maximum is 1 plus the overflow in whole cells. For example, a 600-pixel surface in a
        /// 383-pixel panel with cells 50 wide gives 1 + 217/50 = 5, and a 20-pixel overflow gives
        /// 1, so there is always at least one step.
        /// </summary>
        private void ReconfigureScrollBars()
        {
            // When the surface fits, the bar is disabled and set back to 0, which brings the
            // surface offset back to 0 too.
            if (this.surface.Width <= this.pSurface.Width)
            {
                this.sbHorizontal.Value = 0;
                this.sbHorizontal.Enabled = false;
            }
            else
            {
                this.sbHorizontal.Maximum = 1 + (this.surface.Width - this.pSurface.Width) / Diagram.GetSize(this.SizeMode).Width;
                this.sbHorizontal.Enabled = true;
            }

            if (this.surface.Height <= this.pSurface.Height)
            {
                this.sbVertical.Value = 0;
                this.sbVertical.Enabled = false;
            }
            else
            {
                this.sbVertical.Maximum = 1 + (this.surface.Height - this.pSurface.Height) / Diagram.GetSize(this.SizeMode).Height;
                this.sbVertical.Enabled = true;
            }
        }
        /// <summary>
        /// Builds a new white buffer at the surface size on each call and draws the grid sprites,
        /// then the active manager's preview on top, so previews are never overwritten. Select mode
        /// draws no preview.
        /// </summary>
        private void UpdateSurface()
        {
            SdlDotNet.Surface bufer = new SdlDotNet.Surface(surface.Width, surface.Height);
            bufer.Fill(Color.White);
            bufer.Blit(sprites);
            if (status == ToolStatus.Insert)
                bufer.Blit(insertManager.Sprites);
            if (status == ToolStatus.Union)
                bufer.Blit(unionManager.Sprites);
            this.surface.Blit(bufer);
        }
        /// <summary>
        /// A 10-pixel border surrounds the grid. For example, with cells 50 by 50, a click at (135,
        /// 72) gives (125/50, 62/50) = (2, 1). Points on or inside the border give (-1, -1). The
        /// bounds come from diagram.SurfaceSize rather than the control size.
        /// </summary>
        private Point GetGridLocation(int xMouse, int yMouse)
        {
            if (xMouse <= 10 || xMouse >= diagram.SurfaceSize.Width - 10 || yMouse <= 10 || yMouse >= diagram.SurfaceSize.Height - 10)
                return new Point(-1, -1);
            else
                return new Point((xMouse - 10) / Diagram.GetSize(diagram.SizeMode).Width, (yMouse - 10) / Diagram.GetSize(diagram.SizeMode).Height);
        }
        /// <summary>
        /// Walks forward through arrows that have lost their last predecessor, removing each one
        /// and unlinking it from its successor. It stops at the first element that is not an arrow,
        /// or at an arrow still fed by another element. For example, in Module→A1→A2→B, A1 and A2
        /// are removed and B loses A2 as a predecessor. Every arrow on the chain must have a Next.
        /// </summary>
        private void DeleteNextArrow(Element elementNext, ArrayList elementsRemoved)
        {
            while (elementNext.Type == ElementType.Arrow)
            {
                if (elementNext.NumberOfPrev == 0)
                {
                    elementsRemoved.Add(elementNext);
                    ((ElementSurface)graphicsGrid[elementNext.GridLocation.X, elementNext.GridLocation.Y]).Element = null;
                    elementNext.Next.RemovePrev(elementNext);
                    elementNext = elementNext.Next;
                }
                else return;
            }
        }
        /// <summary>
        /// Recursively removes this arrow and every arrow feeding into it, following each of
        /// several predecessors. A real element, which is not an arrow, stops the recursion, after
        /// its link to the removed arrow has been dropped by the caller's RemoveNext.
        /// </summary>
        private void DeletePrevArrow(Element elementPrev, ArrayList elementsRemoved)
        {
            if (elementPrev.Type == ElementType.Arrow)
            {
                elementsRemoved.Add(elementPrev);
                ((ElementSurface)graphicsGrid[elementPrev.GridLocation.X, elementPrev.GridLocation.Y]).Element = null;
                foreach (Element e in elementPrev.Prev)
                {
                    e.RemoveNext(elementPrev);
                    DeletePrevArrow(e, elementsRemoved);
                }
                elementPrev.RemoveAllPrev();
            }
        }
        /// <summary>
        /// The same forward walk as DeleteNextArrow, used when two elements are disconnected rather
        /// than deleted.
        /// </summary>
        private void DisconnectNextArrow(Element elementNext, ArrayList elementsRemoved)
        {
            while (elementNext.Type == ElementType.Arrow)
            {
                if (elementNext.NumberOfPrev == 0)
                {
                    elementsRemoved.Add(elementNext);
                    ((ElementSurface)graphicsGrid[elementNext.GridLocation.X, elementNext.GridLocation.Y]).Element = null;
                    elementNext.Next.RemovePrev(elementNext);
                    elementNext = elementNext.Next;
                }
                else return;
            }
        }
    }
}
