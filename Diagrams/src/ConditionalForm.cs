/*
 * Modal dialog that asks which exit of a conditional, true or false, the arrow joins. The
 * constructor preselects one radio button. Aceptar closes with DialogResult.Yes and Cancelar with
 * Cancel. Afterwards OptionSelect reports whether the true button is checked.
 */
using System.Windows.Forms;

namespace Diagrams
{
    /// <summary>
    /// Pregunta qué salida de la condicional se une con la flecha.
    /// </summary>
    public class ConditionalForm : System.Windows.Forms.Form
    {
        //Controles.
        private System.Windows.Forms.Label lQuestion;
        private System.Windows.Forms.RadioButton rbTrue;
        private System.Windows.Forms.RadioButton rbFalse;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bCancel;

        //Propiedades.
        /// <summary>
        /// True para la salida verdadera, false para la falsa.
        /// </summary>
        public bool OptionSelect { get { return rbTrue.Checked; } }

        //Funciones de Inicio.
        public ConditionalForm(bool defaultArrow)
        {
            InitializeComponent();
            // Both buttons are set, so exactly one starts checked whatever defaultArrow is.
            rbTrue.Checked = defaultArrow;
            rbFalse.Checked = !defaultArrow;
        }

        #region Codigo generado por el Diseñador de Windows Forms.
        private void InitializeComponent()
        {
            this.lQuestion = new System.Windows.Forms.Label();
            this.rbTrue = new System.Windows.Forms.RadioButton();
            this.rbFalse = new System.Windows.Forms.RadioButton();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lQuestion
            // 
            this.lQuestion.AutoSize = true;
            this.lQuestion.Location = new System.Drawing.Point(12, 12);
            this.lQuestion.Name = "lQuestion";
            this.lQuestion.Text = "¿Qué salida de la condicional desea unir?";
            // 
            // rbTrue
            // 
            this.rbTrue.AutoSize = true;
            this.rbTrue.Location = new System.Drawing.Point(30, 36);
            this.rbTrue.Name = "rbTrue";
            this.rbTrue.TabIndex = 0;
            this.rbTrue.Text = "Verdadero";
            // 
            // rbFalse
            // 
            this.rbFalse.AutoSize = true;
            this.rbFalse.Location = new System.Drawing.Point(130, 36);
            this.rbFalse.Name = "rbFalse";
            this.rbFalse.TabIndex = 1;
            this.rbFalse.Text = "Falso";
            // 
            // bOK
            // 
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.bOK.Location = new System.Drawing.Point(40, 66);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 2;
            this.bOK.Text = "Aceptar";
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(125, 66);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 3;
            this.bCancel.Text = "Cancelar";
            // 
            // ConditionalForm
            // 
            this.AcceptButton = this.bOK;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(256, 100);
            this.Controls.Add(this.lQuestion);
            this.Controls.Add(this.rbTrue);
            this.Controls.Add(this.rbFalse);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ConditionalForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Condicional";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
