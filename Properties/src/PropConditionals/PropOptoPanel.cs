/*
 * Edits a PropOpto's left and right line-sensor statuses through two drop-downs. Each selected
 * index is the OptoStatus value cast to int. Load copies the stored statuses into the drop-downs,
 * and UpdateProperties checks the choices and writes them back.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;

namespace Properties.PropConditionals {
	public partial class PropOptoPanel : PropertiesPanel {
		private ResourceManager messages;

		private PropOpto property;

		public override iProperty Properties { get { return property; } }

		public PropOptoPanel() {
			InitializeComponent();
			messages = new ResourceManager( "Properties.Messages", Assembly.GetAssembly( typeof( PropOptoPanel ) ) );
			property = new PropOpto();
		}

		public PropOptoPanel( PropOpto property ) {
			InitializeComponent();
			messages = new ResourceManager( "Properties.Messages", Assembly.GetAssembly( typeof( PropOptoPanel ) ) );
			this.property = property;
		}

		private void PropOptoPanel_Load( object sender, EventArgs e ) {
			// Casting the enum to an index relies on the combo item order matching the OptoStatus
			// order.
			cbLeftOpto.SelectedIndex = (int)this.property.LeftStatus;
			cbRightOpto.SelectedIndex = (int)this.property.RightStatus;
		}

		/// <summary>
		/// Throws PropertiesException when both sides are Undefined, leaving the property
		/// unchanged.
		/// </summary>
		public override void UpdateProperties() {
			//validamos que la opcion seleccionada sea correcta
			if( cbLeftOpto.SelectedIndex == (int)OptoStatus.Undefined && cbRightOpto.SelectedIndex == (int)OptoStatus.Undefined )
				throw new PropertiesException( "Can't be both Indefined" );

			this.property.Update( (OptoStatus)cbLeftOpto.SelectedIndex, (OptoStatus)cbRightOpto.SelectedIndex );
		}
	}
}
