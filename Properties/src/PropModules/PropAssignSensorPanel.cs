/*
 * Lets the user bind a variable, chosen from a caller-supplied list, to a sensor reading. On Load
 * it fills the variable list and selects the property's current values. UpdateProperties requires
 * a variable and writes both choices back to the same property object that Properties returns.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Resources;
using System.Reflection;

namespace Properties.PropModules {
	public partial class PropAssignSensorPanel : PropertiesPanel {
		private ResourceManager messages;
		private PropAssignSensor property;
		/// <summary>
		/// Read only in the Load handler. Every element must be a string, or the foreach cast
		/// throws InvalidCastException.
		/// </summary>
		private ArrayList variables;

		public override iProperty Properties { get { return property; } }

		public PropAssignSensorPanel( ArrayList variables ) {
			InitializeComponent();
			messages = new ResourceManager( "Properties.Messages", Assembly.GetAssembly( typeof( PropAssignSensorPanel ) ) );
			property = new PropAssignSensor();
			this.variables = variables;
		}

		public PropAssignSensorPanel( PropAssignSensor property, ArrayList variables ) {
			InitializeComponent();
			messages = new ResourceManager( "Properties.Messages", Assembly.GetAssembly( typeof( PropAssignSensorPanel ) ) );
			this.property = property;
			this.variables = variables;
		}

		public override void UpdateProperties() {
			// SelectedIndex is -1 when nothing is chosen, for example when property.Variable was
			// not in the list.
			if( cbVariable.SelectedIndex == -1 ) throw new PropertiesException( "This variable must be assigned" );
			property.Update( cbVariable.SelectedItem.ToString(), (Sensors)cbSensor.SelectedIndex );
		}

		private void PropAssignSensorPanel_Load( object sender, EventArgs e ) {
			foreach( String variable in variables )
				cbVariable.Items.Add( variable );
			// A value missing from the items leaves no selection, so UpdateProperties rejects the
			// panel until the user picks one.
			cbVariable.SelectedItem = property.Variable;
			// Relies on the sensor item order matching the Sensors enum.
			cbSensor.SelectedIndex = (int)property.Sensor;
		}
	}
}
