/*
 * Shows a modal message box with an optional icon and either Yes/No or OK buttons. Each
 * constructor runs InitializeComponent first, then ShowText, which adds the message as labels,
 * sizes the form and places the buttons; only after that does it reveal buttons and pick an icon.
 * Icon indices 0 to 3 match the image keys set in the designer: error, warning, information,
 * question. The Yes and No handlers set DialogResult before closing, which the caller reads once
 * ShowDialog returns.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;

namespace Properties.AuxiliarForms
{
	public partial class MessageForm : Form
	{
		/// <summary>
		/// Set only by the constructor that takes text and an icon, where it supplies the localized
		/// title.
		/// </summary>
		private ResourceManager messages;

		/// <summary>
		/// Uses text offset 20 rather than 55, since no icon is shown in this form.
		/// </summary>
		public MessageForm( string text, string title )
		{
			InitializeComponent();
			ShowText( text, 20 );
			// The title always gets five leading spaces in every constructor.
			Text = "     " + title;
			bOK.Visible = true;
		}

		public MessageForm( string text, string title, MessageFormButtons buttons, MessageFormIcon icon ) {
			InitializeComponent();

			Text = "     " + title;
			ShowText( text, 55 );

			switch( buttons ) {
				case MessageFormButtons.YesNo:
					bYes.Visible = true;
					bNo.Visible = true;
					break;
				case MessageFormButtons.OK:
					bOK.Visible = true;
					break;
			}

			switch( icon ) {
				case MessageFormIcon.Error:
					pbIcon.Image = icons.Images[0];
					pbIcon.Visible = true;
					break;
				case MessageFormIcon.Warning:
					pbIcon.Image = icons.Images[1];
					pbIcon.Visible = true;
					break;
				case MessageFormIcon.Information:
					pbIcon.Image = icons.Images[2];
					pbIcon.Visible = true;
					break;
				case MessageFormIcon.Question:
					pbIcon.Image = icons.Images[3];
					pbIcon.Visible = true;
					break;
			}
		}

		/// <summary>
		/// Takes the title from the "error", "warning", "information" or "question" resource.
		/// Warning and Question get Yes/No buttons, while Error and Information get OK.
		/// </summary>
		public MessageForm( string text, MessageFormIcon icon )
		{
			InitializeComponent();
			messages = new ResourceManager( "Properties.Messages", Assembly.GetAssembly( typeof( MessageForm ) ) );

			ShowText( text, 55 );

			switch( icon ) {
				case MessageFormIcon.Error:
					pbIcon.Image = icons.Images[0];
					pbIcon.Visible = true;
					Text = "     " + messages.GetString( "error" );
					bOK.Visible = true;
					break;
				case MessageFormIcon.Warning:
					pbIcon.Image = icons.Images[1];
					pbIcon.Visible = true;
					Text = "     " + messages.GetString( "warning" );
					bYes.Visible = true;
					bNo.Visible = true;
					break;
				case MessageFormIcon.Information:
					pbIcon.Image = icons.Images[2];
					pbIcon.Visible = true;
					Text = "     " + messages.GetString( "information" );
					bOK.Visible = true;
					break;
				case MessageFormIcon.Question:
					pbIcon.Image = icons.Images[3];
					pbIcon.Visible = true;
					Text = "     " + messages.GetString( "question" );
					bYes.Visible = true;
					bNo.Visible = true;
					break;
			}
		}

		/// <summary>
		/// Same button choice per icon as the resource-titled constructor, but uses the caller's
		/// title.
		/// </summary>
		public MessageForm( string text, string title, MessageFormIcon icon )
		{
			InitializeComponent();

			Text = "     " + title;
			ShowText( text, 55 );

			switch( icon ) {
				case MessageFormIcon.Error:
					pbIcon.Image = icons.Images[0];
					pbIcon.Visible = true;
					bOK.Visible = true;
					break;
				case MessageFormIcon.Warning:
					pbIcon.Image = icons.Images[1];
					pbIcon.Visible = true;
					bYes.Visible = true;
					bNo.Visible = true;
					break;
				case MessageFormIcon.Information:
					pbIcon.Image = icons.Images[2];
					pbIcon.Visible = true;
					bOK.Visible = true;
					break;
				case MessageFormIcon.Question:
					pbIcon.Image = icons.Images[3];
					pbIcon.Visible = true;
					bYes.Visible = true;
					bNo.Visible = true;
					break;
			}
		}

		/// <summary>
		/// location is the x offset of the text. Text is split into lines on '\r' after '\n' is
		/// removed, so "a\r\nb" gives two labels, "a" and "b".
		/// </summary>
		private void ShowText( string text, int location )
		{
			text = text.Replace( "\n", "" );
			string[] all_lines = text.Split( '\r' );
			// max_width holds the widest label width, never below 200.
			int max_width = 200;


			if( all_lines.Length == 1 ) {
				Label text_line = new Label();
				text_line.Text = all_lines[0];
				text_line.AutoSize = true;
				text_line.Location = new System.Drawing.Point( location, 22 );
				this.Controls.Add( text_line );
				if( max_width < text_line.Size.Width )
					max_width = text_line.Size.Width;
			} else {
				for( int i = 0; i < all_lines.Length; i++ ) {
					Label text_line = new Label();
					text_line.Text = all_lines[i];
					text_line.AutoSize = true;
					text_line.Location = new System.Drawing.Point( location, 12 + 16 * i );
					this.Controls.Add( text_line );
					if( max_width < text_line.Size.Width )
						max_width = text_line.Size.Width;
				}
			}

			// The designer height is kept for up to two lines. For n=3 the client height becomes
			// 102, the buttons move to y=66 and the icon to y=20.
			if( all_lines.Length > 2 ) {
				this.ClientSize = new Size( ClientSize.Width, 54 + ( 16 * all_lines.Length ) );
				bYes.Location = new System.Drawing.Point( bYes.Location.X, 18 + ( 16 * all_lines.Length ) );
				bNo.Location = new System.Drawing.Point( bNo.Location.X, 18 + ( 16 * all_lines.Length ) );
				bOK.Location = new System.Drawing.Point( bOK.Location.X, 18 + ( 16 * all_lines.Length ) );
				pbIcon.Location = new System.Drawing.Point( 12, ( 8 * all_lines.Length ) - 4 );
			}

			// The width must be set before centring, because the button positions read
			// ClientSize.Width. For location 55 and max_width 200 the width is 270, giving Yes at
			// x=45, No at 145 and OK at 95.
			this.ClientSize = new Size( location + 15 + max_width, ClientSize.Height );
			bYes.Location = new System.Drawing.Point( ClientSize.Width / 2 - 90, bYes.Location.Y );
			bNo.Location = new System.Drawing.Point( ClientSize.Width / 2 + 10, bNo.Location.Y );
			bOK.Location = new System.Drawing.Point( ClientSize.Width / 2 - 40, bOK.Location.Y );
		}

		private void bYes_Click( object sender, EventArgs e )
		{
			DialogResult = DialogResult.Yes;
			Close();
		}

		private void bNo_Click( object sender, EventArgs e )
		{
			DialogResult = DialogResult.No;
			Close();
		}

		/// <summary>
		/// Leaves DialogResult unset. After ShowDialog, a form closed this way reports
		/// DialogResult.Cancel.
		/// </summary>
		private void bOK_Click( object sender, EventArgs e )
		{
			Close();
		}
	}
}
