/*
 * Edits a step that copies movement information into one or two variables. Load fills both
 * variable lists from the shared names list, restores the stored names, then sets the movement
 * type, which enables the auxiliary list only for TotalDistance. UpdateProperties checks the
 * selections and writes them back into the object that Properties returns.
 */
using System;
using System.Windows.Forms;
using SdlDotNet;
using System.Reflection;
using System.Resources;
using System.Collections;

namespace Properties.PropModules
{
    public partial class PropAssignMoveInfoPanel : PropertiesPanel
    {
        private ResourceManager messages;
        private PropAssignMoveInfo property;
        private ArrayList variables;

        public PropAssignMoveInfoPanel(ArrayList variables)
        {
            InitializeComponent();
            messages = new ResourceManager("Properties.Messages", typeof(PropAssignMoveInfoPanel).Assembly);
            property = new PropAssignMoveInfo();
            this.variables = variables;
        }

        public PropAssignMoveInfoPanel(PropAssignMoveInfo property, ArrayList variables)
        {
            InitializeComponent();
            messages = new ResourceManager("Properties.Messages", typeof(PropAssignMoveInfoPanel).Assembly);
            // UpdateProperties calls Update on this same instance, so the caller's object is
            // changed in place.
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

        private void PropAssignMoveInfoPanel_Load(object sender, EventArgs e)
        {
            foreach (string variable in variables)
            {
                cbVariableL.Items.Add(variable);
                cbVariableH.Items.Add(variable);
            }

            // A missing or empty stored name leaves that list with no selection, which
            // UpdateProperties later rejects.
            cbVariableL.SelectedItem=property.VariableL;
            cbVariableH.SelectedItem = property.VariableH;
            // The enum value is used directly as a list index, so the enum order must match the
            // designer's item order. Setting it after the lists are filled moves the selection off
            // -1, which fires the handler that enables or disables the auxiliary list.
            cbMoveInformation.SelectedIndex = (int)property.MoveInfo;
        }

        private void cbMoveInformation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only TotalDistance needs a second destination variable.
            if (cbMoveInformation.SelectedIndex == (int)MoveInfo.TotalDistance)
                cbVariableH.Enabled = true;
            else
                cbVariableH.Enabled = false;
        }

        public override void UpdateProperties()
        {
            // Stays empty unless TotalDistance is selected, so other movement types save an empty
            // auxiliary name.
            string variableH="";

            // -1 means nothing is selected; the target variable is required.
            if (cbVariableL.SelectedIndex == -1)
                throw new PropertiesException("This variable must be assigned");
            if (cbMoveInformation.SelectedIndex == (int)MoveInfo.TotalDistance)
            {
                if (cbVariableH.SelectedIndex == -1)
                    throw new PropertiesException("This variable must be assigned");
                // SelectedItem cannot be null here, because the check above rejects an empty
                // selection.
                variableH=cbVariableH.SelectedItem.ToString();            
            }
            // The index is cast back to MoveInfo by the same order rule used in Load.
            property.Update(cbVariableL.SelectedItem.ToString(), variableH, (MoveInfo) cbMoveInformation.SelectedIndex);
        }
    }
}
