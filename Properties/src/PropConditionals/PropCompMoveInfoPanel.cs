/*
 * Edits a PropCompMoveInfo condition through the designer's combo boxes and numeric fields. A
 * constructor stores the property and the variable-name list. The Load handler appends those names
 * after the fixed constant entry and copies the property's values into the controls. The change
 * handlers enable a numeric field only while its operand is the constant. UpdateProperties then
 * writes the controls back into the same property object, which callers reach through Properties.
 */
using System;
using System.Windows.Forms;
using SdlDotNet;
using System.Reflection;
using System.Resources;
using System.Collections;

namespace Properties.PropConditionals
{
    public partial class PropCompMoveInfoPanel : PropertiesPanel
    {
        private ResourceManager messages;
        /// <summary>
        /// The object being edited. UpdateProperties changes it in place, so with the second
        /// constructor the caller's own instance is modified.
        /// </summary>
        private PropCompMoveInfo property;
        /// <summary>
        /// Names of the available variables. The Load handler reads each element as a string, so an
        /// element of any other type makes that cast fail.
        /// </summary>
        private ArrayList variables;

        public PropCompMoveInfoPanel(ArrayList variables)
        {
            InitializeComponent();
            messages = new ResourceManager("Properties.Messages", typeof(PropCompMoveInfoPanel).Assembly);
            property = new PropCompMoveInfo();
            this.variables = variables;
        }

        public PropCompMoveInfoPanel(PropCompMoveInfo property, ArrayList variables)
        {
            InitializeComponent();
            messages = new ResourceManager("Properties.Messages", typeof(PropCompMoveInfoPanel).Assembly);
            this.property = property;
            this.variables = variables;
        }

        public override iProperty Properties
        {
            get
            {
                return property;
            }
        }

        private void PropCompMoveInfoPanel_Load(object sender, EventArgs e)
        {
            foreach (string variable in variables)
            {
                cbOperVariableL.Items.Add(variable);
                cbOperVariableH.Items.Add(variable);
            }

            // The casts assume the combo entries follow the order of the MoveInfo and Comparative
            // values. Selecting the movement entry first fires its change handler, which sets
            // nudOperValueL.Maximum before nudOperValueL.Value is assigned below; a value above
            // the current maximum would throw.
            cbMoveInformation.SelectedIndex = (int)property.MoveInfo;            
            cbComparative.SelectedIndex = (int)property.Comparative;

            // Index 0 is the constant entry added by the designer, stored in the property as
            // "constant". Any other stored value is looked up among the variable names just added.
            if (property.OperVariableL.Equals("constant"))
                cbOperVariableL.SelectedIndex = 0;
            else
                cbOperVariableL.SelectedItem = property.OperVariableL;
            nudOperValueL.Value = property.OperValueL;

            if (property.OperVariableH.Equals("constant"))
                cbOperVariableH.SelectedIndex = 0;
            else
                cbOperVariableH.SelectedItem = property.OperVariableH;
            nudOperValueH.Value = property.OperValueH;

            // TotalDistance is the last movement entry and the only one that uses the auxiliary operand;
            // the high-operand controls stay locked for the rest.
            if (cbMoveInformation.SelectedIndex == (int)MoveInfo.TotalDistance)
            {
                cbOperVariableH.Enabled = true;
                if (cbOperVariableH.SelectedIndex == 0)
                    nudOperValueH.Enabled = true;
                else
                    nudOperValueH.Enabled = false;
            }
            else
                cbOperVariableH.Enabled = false;
        }

        private void cbMoveInformation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The two speeds cap the low operand at 100 rather than 255.
            if (cbMoveInformation.SelectedIndex == (int)MoveInfo.LeftSpeed || cbMoveInformation.SelectedIndex == (int)MoveInfo.RightSpeed)
                nudOperValueL.Maximum = 100;
            else
                nudOperValueL.Maximum = 255;

            if (cbMoveInformation.SelectedIndex == (int)MoveInfo.TotalDistance)
            {
                cbOperVariableH.Enabled = true;
                if (cbOperVariableH.SelectedIndex == 0)
                    nudOperValueH.Enabled = true;
                else
                    nudOperValueH.Enabled = false;
            }
            else
            {
                nudOperValueH.Enabled = false;
                cbOperVariableH.Enabled = false;
            }
        }

        private void cbOperVariableL_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the constant entry uses the typed number, so choosing a variable disables the
            // numeric field.
            if (cbOperVariableL.SelectedIndex == 0)
                nudOperValueL.Enabled = true;
            else
                nudOperValueL.Enabled = false;
        }

        private void cbOperVariableH_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The auxiliary number is editable only when its operand is the constant and the
            // movement entry is TotalDistance.
            if (cbOperVariableH.SelectedIndex == 0)
                if (cbMoveInformation.SelectedIndex == (int)MoveInfo.TotalDistance)
                    nudOperValueH.Enabled = true;
                else
                    nudOperValueH.Enabled = false;
            else
                nudOperValueH.Enabled = false;
        }

        /// <summary>
        /// Index 0 in an operand combo is stored as "constant"; any other index stores the selected
        /// variable name. For example, TotalDistance with low operand constant 10 and auxiliary
        /// variable "x" saves operL "constant", value 10 and operH "x".
        /// </summary>
        public override void UpdateProperties()
        {
            string operL="constant";
            string operH="constant";

            // Throws PropertiesException when no low operand is selected, before the property is
            // changed.
            if (cbOperVariableL.SelectedIndex == -1)
                throw new PropertiesException("400 La configuración no es correcta");
            if (cbOperVariableL.SelectedIndex != 0)
                operL = cbOperVariableL.SelectedItem.ToString();

            // The auxiliary operand is checked only for TotalDistance; for every other entry operH
            // stays "constant".
            if (cbMoveInformation.SelectedIndex == (int)MoveInfo.TotalDistance)
            {
                if (cbOperVariableH.SelectedIndex == -1)
                    throw new PropertiesException("400 La configuración no es correcta");
                if (cbOperVariableH.SelectedIndex != 0)
                    operH = cbOperVariableH.SelectedItem.ToString();
            }
            // The high numeric value is saved even when TotalDistance is not selected.
            property.Update((MoveInfo)cbMoveInformation.SelectedIndex, (Comparative)cbComparative.SelectedIndex, operL, Convert.ToInt32(nudOperValueL.Value), operH, Convert.ToInt32(nudOperValueH.Value));
        }
    }
}
