/*
 * Shows a fixed panel of seven clickable tool buttons, keeps track of which one is current and
 * tells listeners when it changes. Each button is a picture box whose images come from the icon
 * list in pairs: the even index is shown while the tool is not current, and the following odd
 * index while it is. A click and a call to SelectTool follow the same steps: DeselectTool restores
 * the old tool's even image, toolSelected is updated, the new tool's odd image is shown, and
 * ToolSelectedChanged is raised. The constructor has to call InitializeComponent first, because it
 * reads the icons and the control size that call sets.
 */
#region Using directives

using Diagrams;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace MoWayGui.Boxes
{
	/// <summary>
	/// Represents a box with some tools used in the program (custome control)
	/// </summary>
	public class ToolsBox : UserControl
	{
        #region Atributos

		#region Componentes privados

		private Label lModule;
		private Label lConditional;
		private Label lLoop;
		private Label lEnd;
		private Label lFor;
		private Label lArrow;
		private Label lCursor;
		/// <summary>
		/// Each of these button picture boxes gets its Click handler in InitializeComponent, and
		/// each handler sets toolSelected to one Tool value.
		/// </summary>
		private PictureBox pbEnd;
		private PictureBox pbArrow;
		private PictureBox pbFor;
		private PictureBox pbLoop;
		private PictureBox pbConditional;
		private PictureBox pbModule;
		private PictureBox pbCursor;

        #endregion
		private Label lToolsBox;
		private PictureBox pbToolsBox;
		/// <summary>
		/// This starts as Cursor, which is why the constructor gives pbCursor its odd image 1 and
		/// every other button its even image; if the default changes, the two must be changed
		/// together.
		/// </summary>
		private Tool toolSelected = Tool.Cursor;
		/// <summary>
		/// Holds fourteen images in tool order Cursor, Module, Conditional, Loop, LoopFor, Arrow,
		/// End; tool k uses index 2k when not current and 2k+1 when current. For example, Loop (k =
		/// 3) uses 6 and 7.
		/// </summary>
		private ImageList toolIcons;
		/// <summary>
		/// Owns toolIcons, because the ImageList is created with this container, so disposing the
		/// container also releases the icons.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

        #region Delegados

        /// <summary>
        /// Delegates used to notify when the tool selected changes
        /// </summary>
        public delegate void ToolSelectedChangeEvent(object sender, Tool tool);

        #endregion

        #region Eventos

        /// <summary>
        /// Event to notify when the tool selected changes
        /// </summary>
        public event ToolSelectedChangeEvent ToolSelectedChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor's class
        /// </summary>
        public ToolsBox()
		{
			// This must come first: it creates the picture boxes and the icon list and sets Size
			// to 150 by 260, and the background image below is drawn from that size.
			InitializeComponent();

			// Crea el fondo de la interfaz
			pbToolsBox.Image = BackGround.GetBackgroundImage(Width, Height, Color.FromArgb(80, 120, 240), Color.FromArgb(235, 241, 255));

			// Crea el conjunto de botones
			pbCursor.Image = toolIcons.Images[1];
			// Every tool apart from the current Cursor starts on its even image.
			pbModule.Image = toolIcons.Images[2];
			pbConditional.Image = toolIcons.Images[4];
			pbLoop.Image = toolIcons.Images[6];
			pbFor.Image = toolIcons.Images[8];
			pbArrow.Image = toolIcons.Images[10];
			pbEnd.Image = toolIcons.Images[12];
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is null only when InitializeComponent never ran; base.Dispose releases
			// the child controls.
			if (disposing && (components != null))
				components.Dispose();
			
			base.Dispose(disposing);
		}

		#endregion

        #region InitializeComponent

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolsBox));
            this.lModule = new System.Windows.Forms.Label();
            this.lConditional = new System.Windows.Forms.Label();
            this.lLoop = new System.Windows.Forms.Label();
            this.lEnd = new System.Windows.Forms.Label();
            this.lFor = new System.Windows.Forms.Label();
            this.lArrow = new System.Windows.Forms.Label();
            this.lCursor = new System.Windows.Forms.Label();
            this.pbEnd = new System.Windows.Forms.PictureBox();
            this.pbArrow = new System.Windows.Forms.PictureBox();
            this.pbFor = new System.Windows.Forms.PictureBox();
            this.pbLoop = new System.Windows.Forms.PictureBox();
            this.pbConditional = new System.Windows.Forms.PictureBox();
            this.pbModule = new System.Windows.Forms.PictureBox();
            this.pbCursor = new System.Windows.Forms.PictureBox();
            this.lToolsBox = new System.Windows.Forms.Label();
            this.pbToolsBox = new System.Windows.Forms.PictureBox();
            this.toolIcons = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pbEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbConditional)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbModule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCursor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbToolsBox)).BeginInit();
            this.SuspendLayout();
            // 
            // lModule
            // 
            this.lModule.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lModule.Location = new System.Drawing.Point(82, 70);
            this.lModule.Name = "lModule";
            this.lModule.Size = new System.Drawing.Size(56, 14);
            this.lModule.TabIndex = 63;
            this.lModule.Text = "Módulo";
            this.lModule.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lConditional
            // 
            this.lConditional.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lConditional.Location = new System.Drawing.Point(12, 125);
            this.lConditional.Name = "lConditional";
            this.lConditional.Size = new System.Drawing.Size(56, 14);
            this.lConditional.TabIndex = 62;
            this.lConditional.Text = "Condición";
            this.lConditional.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lLoop
            // 
            this.lLoop.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lLoop.Location = new System.Drawing.Point(82, 125);
            this.lLoop.Name = "lLoop";
            this.lLoop.Size = new System.Drawing.Size(56, 14);
            this.lLoop.TabIndex = 61;
            this.lLoop.Text = "Bucle";
            this.lLoop.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lEnd
            // 
            this.lEnd.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lEnd.Location = new System.Drawing.Point(12, 235);
            this.lEnd.Name = "lEnd";
            this.lEnd.Size = new System.Drawing.Size(56, 14);
            this.lEnd.TabIndex = 60;
            this.lEnd.Text = "Fin";
            this.lEnd.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lFor
            // 
            this.lFor.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lFor.Location = new System.Drawing.Point(12, 180);
            this.lFor.Name = "lFor";
            this.lFor.Size = new System.Drawing.Size(56, 14);
            this.lFor.TabIndex = 59;
            this.lFor.Text = "Bucle 0..n";
            this.lFor.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lArrow
            // 
            this.lArrow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lArrow.Location = new System.Drawing.Point(82, 180);
            this.lArrow.Name = "lArrow";
            this.lArrow.Size = new System.Drawing.Size(56, 14);
            this.lArrow.TabIndex = 58;
            this.lArrow.Text = "Flecha";
            this.lArrow.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lCursor
            // 
            this.lCursor.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lCursor.Location = new System.Drawing.Point(12, 70);
            this.lCursor.Name = "lCursor";
            this.lCursor.Size = new System.Drawing.Size(56, 14);
            this.lCursor.TabIndex = 57;
            this.lCursor.Text = "Cursor";
            this.lCursor.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pbEnd
            // 
            this.pbEnd.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pbEnd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbEnd.Location = new System.Drawing.Point(15, 200);
            this.pbEnd.Name = "pbEnd";
            this.pbEnd.Size = new System.Drawing.Size(50, 35);
            this.pbEnd.TabIndex = 56;
            this.pbEnd.TabStop = false;
            this.pbEnd.Click += new System.EventHandler(this.pbEnd_Click);
            // 
            // pbArrow
            // 
            this.pbArrow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pbArrow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbArrow.Location = new System.Drawing.Point(85, 145);
            this.pbArrow.Name = "pbArrow";
            this.pbArrow.Size = new System.Drawing.Size(50, 35);
            this.pbArrow.TabIndex = 55;
            this.pbArrow.TabStop = false;
            this.pbArrow.Click += new System.EventHandler(this.pbArrow_Click);
            // 
            // pbFor
            // 
            this.pbFor.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pbFor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbFor.Location = new System.Drawing.Point(15, 145);
            this.pbFor.Name = "pbFor";
            this.pbFor.Size = new System.Drawing.Size(50, 35);
            this.pbFor.TabIndex = 54;
            this.pbFor.TabStop = false;
            this.pbFor.Click += new System.EventHandler(this.pbFor_Click);
            // 
            // pbLoop
            // 
            this.pbLoop.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pbLoop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbLoop.Location = new System.Drawing.Point(85, 90);
            this.pbLoop.Name = "pbLoop";
            this.pbLoop.Size = new System.Drawing.Size(50, 35);
            this.pbLoop.TabIndex = 53;
            this.pbLoop.TabStop = false;
            this.pbLoop.Click += new System.EventHandler(this.pbLoop_Click);
            // 
            // pbConditional
            // 
            this.pbConditional.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pbConditional.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbConditional.Location = new System.Drawing.Point(15, 90);
            this.pbConditional.Name = "pbConditional";
            this.pbConditional.Size = new System.Drawing.Size(50, 35);
            this.pbConditional.TabIndex = 52;
            this.pbConditional.TabStop = false;
            this.pbConditional.Click += new System.EventHandler(this.pbConditional_Click);
            // 
            // pbModule
            // 
            this.pbModule.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pbModule.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbModule.Location = new System.Drawing.Point(85, 35);
            this.pbModule.Name = "pbModule";
            this.pbModule.Size = new System.Drawing.Size(50, 35);
            this.pbModule.TabIndex = 51;
            this.pbModule.TabStop = false;
            this.pbModule.Click += new System.EventHandler(this.pbModule_Click);
            // 
            // pbCursor
            // 
            this.pbCursor.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pbCursor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbCursor.Location = new System.Drawing.Point(15, 35);
            this.pbCursor.Name = "pbCursor";
            this.pbCursor.Size = new System.Drawing.Size(50, 35);
            this.pbCursor.TabIndex = 50;
            this.pbCursor.TabStop = false;
            this.pbCursor.Click += new System.EventHandler(this.pbCursor_Click);
            // 
            // lToolsBox
            // 
            this.lToolsBox.AutoSize = true;
            this.lToolsBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(150)))));
            this.lToolsBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lToolsBox.ForeColor = System.Drawing.Color.White;
            this.lToolsBox.Location = new System.Drawing.Point(20, 4);
            this.lToolsBox.Name = "lToolsBox";
            this.lToolsBox.Size = new System.Drawing.Size(81, 13);
            this.lToolsBox.TabIndex = 49;
            this.lToolsBox.Text = "Herramientas";
            // 
            // pbToolsBox
            // 
            this.pbToolsBox.BackColor = System.Drawing.SystemColors.Control;
            this.pbToolsBox.Location = new System.Drawing.Point(0, 0);
            this.pbToolsBox.Name = "pbToolsBox";
            this.pbToolsBox.Size = new System.Drawing.Size(150, 260);
            this.pbToolsBox.TabIndex = 64;
            this.pbToolsBox.TabStop = false;
            // 
            // toolIcons
            // 
            this.toolIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolIcons.ImageStream")));
            this.toolIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.toolIcons.Images.SetKeyName(0, "cursor1.gif");
            this.toolIcons.Images.SetKeyName(1, "cursor2.gif");
            this.toolIcons.Images.SetKeyName(2, "module1.gif");
            this.toolIcons.Images.SetKeyName(3, "module2.gif");
            this.toolIcons.Images.SetKeyName(4, "conditional1.gif");
            this.toolIcons.Images.SetKeyName(5, "conditional2.gif");
            this.toolIcons.Images.SetKeyName(6, "loop1.gif");
            this.toolIcons.Images.SetKeyName(7, "loop2.gif");
            this.toolIcons.Images.SetKeyName(8, "for1.gif");
            this.toolIcons.Images.SetKeyName(9, "for2.gif");
            this.toolIcons.Images.SetKeyName(10, "arrow1.gif");
            this.toolIcons.Images.SetKeyName(11, "arrow2.gif");
            this.toolIcons.Images.SetKeyName(12, "end1.gif");
            this.toolIcons.Images.SetKeyName(13, "end2.gif");
            // 
            // ToolsBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lModule);
            this.Controls.Add(this.lConditional);
            this.Controls.Add(this.lLoop);
            this.Controls.Add(this.lEnd);
            this.Controls.Add(this.lFor);
            this.Controls.Add(this.lArrow);
            this.Controls.Add(this.lCursor);
            this.Controls.Add(this.pbEnd);
            this.Controls.Add(this.pbArrow);
            this.Controls.Add(this.pbFor);
            this.Controls.Add(this.pbLoop);
            this.Controls.Add(this.pbConditional);
            this.Controls.Add(this.pbModule);
            this.Controls.Add(this.pbCursor);
            this.Controls.Add(this.lToolsBox);
            this.Controls.Add(this.pbToolsBox);
            this.Name = "ToolsBox";
            this.Size = new System.Drawing.Size(150, 260);
            ((System.ComponentModel.ISupportInitialize)(this.pbEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbConditional)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbModule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCursor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbToolsBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Métodos

        /// <summary>
        /// Selecciona una nueva herramienta
        /// </summary>
        /// <param name="tool">Herramienta selecionada</param>
        public void SelectTool(Tool tool)
		{
			// Choosing the tool that is already current does nothing and raises no event, whereas
			// the click handlers below always run.
			if(toolSelected != tool)
			{
				// The old button has to be restored before toolSelected is overwritten, because
				// DeselectTool picks the button from the tool passed to it.
				DeselectTool(toolSelected);
				toolSelected = tool;

				// Each case shows the new tool's odd image; a Tool value not listed here still
				// changes toolSelected and raises the event, but leaves every button on its even
				// image.
				switch(toolSelected)
				{
                    case Tool.Cursor:
					{
						pbCursor.Image = toolIcons.Images[1];
						break;
					}

					case Tool.Module:
					{
						pbModule.Image = toolIcons.Images[3];
						break;
					}

					case Tool.Conditional:
					{
						pbConditional.Image = toolIcons.Images[5];
						break;
					}

					case Tool.Loop:
					{
						pbLoop.Image = toolIcons.Images[7];
						break;
					}

					case Tool.LoopFor:
					{
						pbFor.Image = toolIcons.Images[9];
						break;
					}

					case Tool.Arrow:
					{
						pbArrow.Image = toolIcons.Images[11];
						break;
					}

					case Tool.End:
					{
						pbEnd.Image = toolIcons.Images[13];
						break;
					}
				}				

				// Listeners receive the new tool, not the old one; when there are no subscribers,
				// nothing is raised.
				if(ToolSelectedChanged != null)
					ToolSelectedChanged(this, toolSelected);
			}
		}

		/// <summary>
		/// Desselecciona una herramienta
		/// </summary>
		/// <param name="toolUnselect">Herramienta a deselecionar</param>
		private void DeselectTool(Tool toolUnselect)
		{
			// Puts back the even image for the given tool; a value not listed here changes
			// nothing.
			switch(toolUnselect)
			{
                case Tool.Cursor:
				{
					pbCursor.Image = toolIcons.Images[0];
					break;
				}

				case Tool.Module:
				{
					pbModule.Image = toolIcons.Images[2];
					break;
				}

				case Tool.Conditional:
				{
					pbConditional.Image = toolIcons.Images[4];
					break;
				}

				case Tool.Loop:
				{
					pbLoop.Image = toolIcons.Images[6];
					break;
				}

				case Tool.LoopFor:
				{
					pbFor.Image = toolIcons.Images[8];
					break;
				}

				case Tool.Arrow:
				{
					pbArrow.Image = toolIcons.Images[10];
					break;
				}

				case Tool.End:
				{
					pbEnd.Image = toolIcons.Images[12];
					break;
				}
			}			
		}

		/// <summary>
		/// Evento asociado a un clik en el botón que selecciona el cursor
		/// </summary>
		/// <param name="sender">Objeto que llama</param>
		/// <param name="e">Parametros de entrada</param>
		private void pbCursor_Click(object sender, System.EventArgs e)
		{
			// There is no check against the current tool, so clicking the Cursor button while
			// Cursor is current redraws it and raises ToolSelectedChanged again; the other click
			// handlers behave the same way.
			DeselectTool(toolSelected);
			pbCursor.Image = toolIcons.Images[1];
            toolSelected = Tool.Cursor;
			if(ToolSelectedChanged != null)
                ToolSelectedChanged(this, Tool.Cursor);
		}

		/// <summary>
		/// Evento asociado a un clik en el botón que selecciona la herramienta módulo
		/// </summary>
		/// <param name="sender">Objeto que llama</param>
		/// <param name="e">Parametros de entrada</param>
		private void pbModule_Click(object sender, System.EventArgs e)
		{
			// Follows the same steps as SelectTool(Tool.Module) except in the repeat case: the old
			// tool gets its even image, Module gets image 3, then the event is raised.
			DeselectTool(toolSelected);
			pbModule.Image = toolIcons.Images[3];
			toolSelected = Tool.Module;
			if(ToolSelectedChanged != null)
				ToolSelectedChanged(this, Tool.Module);						
		}

		/// <summary>
		/// Evento asociado a un clik en el botón que selecciona la herramienta condicional
		/// </summary>
		/// <param name="sender">Objeto que llama</param>
		/// <param name="e">Parametros de entrada</param>
		private void pbConditional_Click(object sender, System.EventArgs e)
		{
			DeselectTool(toolSelected);
			pbConditional.Image = toolIcons.Images[5];
			toolSelected = Tool.Conditional;
			if(ToolSelectedChanged != null)
				ToolSelectedChanged(this, Tool.Conditional);
		}

		/// <summary>
		/// Evento asociado a un clik en el botón que selecciona la herramienta bucle
		/// </summary>
		/// <param name="sender">Objeto que llama</param>
		/// <param name="e">Parametros de entrada</param>
		private void pbLoop_Click(object sender, System.EventArgs e)
		{
			DeselectTool(toolSelected);
			pbLoop.Image = toolIcons.Images[7];
			toolSelected = Tool.Loop;
			if(ToolSelectedChanged != null)
				ToolSelectedChanged(this, Tool.Loop);
		}

		/// <summary>
		/// Evento asociado a un clik en el botón que selecciona la herramienta bucle 0..n
		/// </summary>
		/// <param name="sender">Objeto que llama</param>
		/// <param name="e">Parametros de entrada</param>
		private void pbFor_Click(object sender, System.EventArgs e)
		{
			DeselectTool(toolSelected);
			pbFor.Image = toolIcons.Images[9];
			toolSelected = Tool.LoopFor;
			if(ToolSelectedChanged != null)
				ToolSelectedChanged(this, Tool.LoopFor);
		}
		
		/// <summary>
		/// Evento asociado a un clik en el botón que selecciona la flecha
		/// </summary>
		/// <param name="sender">Objeto que llama</param>
		/// <param name="e">Parametros de entrada</param>
		private void pbArrow_Click(object sender, System.EventArgs e)
		{
			DeselectTool(toolSelected);
			pbArrow.Image = toolIcons.Images[11];
			toolSelected = Tool.Arrow;
			if(ToolSelectedChanged != null)
				ToolSelectedChanged(this, Tool.Arrow);
		}

		/// <summary>
		/// Evento asociado a un clik en el botón que selecciona el final de un bucle
		/// </summary>
		/// <param name="sender">Objeto que llama</param>
		/// <param name="e">Parametros de entrada</param>
		private void pbEnd_Click(object sender, System.EventArgs e)
		{
			// Index 13 is the last image in toolIcons, the one End shows while it is current.
			DeselectTool(toolSelected);
			pbEnd.Image = toolIcons.Images[13];
			toolSelected = Tool.End;
			if(ToolSelectedChanged != null)
				ToolSelectedChanged(this, Tool.End);
		}

		#endregion
	}
}
