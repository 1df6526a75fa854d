/*
 * Module element of the diagram: an optional module property set that it can save, draw and turn
 * into code. ElementData writes the grid position and that property set as one text line, and the
 * string constructor rebuilds the set from its saved form. GetImage draws the tile in layers: a
 * filled and outlined background, then arrows to each predecessor and to the next element, then
 * the status bitmap, then the property image and text at the larger sizes. GetClone copies links
 * shallowly, so the copy still points at the original neighbours until something such as the
 * clipboard rewires them.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

using SdlDotNet;
using SdlDotNet.Sprites;

using Properties;
using Properties.PropModules;

namespace Diagrams.Elements
{
	public class Module : Element 
	{
		//Propiedades
		public override ElementType Type{ get{ return ElementType.Module; } }
		/// <summary>
		/// The setter raises the image-changed event first and then the modified event, even when
		/// the new value is null.
		/// </summary>
		public Properties.iPropModule Properties
		{
			get
			{
				return properties;
			}
			set
			{
				properties = value;

				EventImageChanged( this );
				EventElementModified( this );
			}
		}
		/// <summary>
		/// With grid location (3,5) and no properties this yields "Module:3,5:null"; otherwise the
		/// part after the second ':' is whatever the property set writes.
		/// </summary>
		public override string ElementData
		{
			get
			{
				if( properties != null )
				{
					return "Module:" + gridLocation.X + "," + gridLocation.Y + ":" + properties.GetPropertiesLine( );
				}
				else
					return "Module:" + gridLocation.X + "," + gridLocation.Y + ":null";				
			}
		}
		public override bool PropertiesDefined
		{
			get
			{
				if( properties != null )
					return true;
				return false;
			}
		}

		//Atributos
		private Properties.iPropModule properties = null;
		

		//Metodos Publicos 
		public Module( Point position ) : base( position )
		{
		}
		public Module( Point position, bool enabled ) : base( position, enabled )
		{
		}
		/// <summary>
		/// propertyData has the form "kind;data", split at the first ';'; anything other than
		/// "null" needs both parts or tok[1] throws.
		/// </summary>
		public Module( Point position, string propertyData ) : base( position )
		{
			if( propertyData != "null" )
			{
				string[] tok = propertyData.Split( new char[] { ';' } );
				// Split breaks at every ';', so only the first two pieces reach
				// Property.GetProperty and any further pieces are dropped.
				properties = ( iPropModule )Property.GetProperty( tok[ 0 ], tok[ 1 ] );
			}
		}
		public override Surface GetImage( SizeMode sizeMode )
		{
			ResourceManager resman = new ResourceManager( "Diagrams.ElementImages", typeof( Conditional ).Assembly );
			Size s = Diagram.GetSize( sizeMode );
			Surface retorno = new Surface( s.Width, s.Height );
			retorno.Fill( Color.Violet );
			retorno.DrawBox( new Rectangle( 0, 0, s.Width - 1, s.Height - 1 ), Color.FromArgb( 235, 241, 255 ) );

			// While this module is selected, an arrow is highlighted only if the element at its
			// other end is also selected, and drawn as Normal otherwise. When the module is not
			// selected, the arrow takes the module's own status.
			foreach( Element prev in this.prev )
			{
				if( status == ElementStatus.Selected )
					if( prev.Selected )
						DrawInArrow( retorno, ElementStatus.Selected, sizeMode, WhereIsPrev( this, prev ) );
					else
						DrawInArrow( retorno, ElementStatus.Normal, sizeMode, WhereIsPrev( this, prev ) );
				else
					DrawInArrow( retorno, status, sizeMode, WhereIsPrev( this, prev ) );
			}
			if( next != null )
				if( status == ElementStatus.Selected )
					if( next.Selected )
						DrawOutArrow( retorno, ElementStatus.Selected, sizeMode, WhereIsNext( this, next ) );
					else
						DrawOutArrow( retorno, ElementStatus.Normal, sizeMode, WhereIsNext( this, next ) );
				else
					DrawOutArrow( retorno, status, sizeMode, WhereIsNext( this, next ) );

			Surface elementImage = null;
			switch( status )
			{
				case ElementStatus.Normal:
					// The resource key joins the size and status names, so Big with Enabled loads
					// "ModBigEnabled".
					elementImage = new Surface( new Bitmap( ( Image )resman.GetObject( "Mod" + sizeMode.ToString( ) + "Normal" ) ) );
					break;

				case ElementStatus.Selected:
					elementImage = new Surface( new Bitmap( ( Image )resman.GetObject( "Mod" + sizeMode.ToString( ) + "Selected" ) ) );
					break;

				case ElementStatus.Enabled:
					elementImage = new Surface( new Bitmap( ( Image )resman.GetObject( "Mod" + sizeMode.ToString( ) + "Enabled" ) ) );
					break;

				case ElementStatus.Disabled:
					elementImage = new Surface( new Bitmap( ( Image )resman.GetObject( "Mod" + sizeMode.ToString( ) + "Disabled" ) ) );
					break;
			}

			Surface propertiesImage = null;
			// The property image is left out at Small size. For any status but Normal it is drawn
			// at alpha 150 of 255, so it appears faded.
			if( sizeMode != SizeMode.Small )
				if( properties != null )
				{
					propertiesImage = properties.GetImage( );

					if( status != ElementStatus.Normal )
					{
						propertiesImage.AlphaBlending = true;
						propertiesImage.Alpha = 150;
					}
				}

			switch( sizeMode )
			{
				case SizeMode.Small:
					retorno.Blit( elementImage, new Point( 7, 5 ) );
					break;

				case SizeMode.Normal:
					retorno.Blit( elementImage, new Point( 11, 8 ) );
					if( propertiesImage != null )
						retorno.Blit( propertiesImage, new Point( 26, 16 ) );
					break;

				case SizeMode.Big:
					retorno.Blit( elementImage, new Point( 16, 12 ) );
					if( propertiesImage != null )
					{
						retorno.Blit( propertiesImage, new Point( 46, 15 ) );

						// The font is loaded again from tahoma.ttf in the program's startup
						// folder, at size 10, on every Big redraw.
						SdlDotNet.Font font = new SdlDotNet.Font( System.Windows.Forms.Application.StartupPath + "\\tahoma.ttf", 10 );
						
						for( int i = 0; i < properties.DataShown( ).Length; i ++ )
						{
							TextSprite text = new TextSprite( properties.DataShown( )[ i ], font, Color.Black );
							retorno.Blit( text, new Point( 60 - text.Width / 2, 47 + i * 14 ) );
						}
					}
					break;
			}
			
			return retorno;
		}
		public ArrayList GetCode( )
		{
			if( properties != null )
				return properties.GetCode( );
			// A module with no properties cannot produce code, so this throws instead of returning
			// an empty list.
			throw new DiagramException( "Properties is not defined" );
		}
		public override Element GetClone()
		{
			// The clone gets a new prev list holding the same neighbour references, shares next,
			// and gets its own copy of the properties.
			Module retorno = new Module( gridLocation );
			retorno.status = status;
			retorno.prev = new ArrayList();
			retorno.prev.AddRange( prev );
			retorno.next = next;

			//Properties
			if( properties != null )
				retorno.properties = properties.GetClone();

			return retorno;
		}
		public override bool VariablesUsed( ArrayList variables )
		{
			if( properties != null )
				return properties.VariablesUsed( variables );
			return false;
		}
		public bool SubrutineUsed( string subrutine )
		{
			// Only a property set whose Type is Subrutine is checked, so every other kind of
			// module reports false.
			if( properties != null )
				if( properties.Type == PropertyType.Subrutine )
					return ( ( PropSubrutine )properties ).SubrutineUsed( subrutine );
			return false;
		}

		//Metodos Privados
		private void DrawInArrow( Surface s, ElementStatus status, SizeMode sizeMode, Diagrams.Elements.Side side )
		{
			// Status picks the colour: Normal uses index 0, Selected 1, Enabled 2 and Disabled 3.
			Color c = arrowColors[ 0 ];
			switch( status )
			{
				case ElementStatus.Selected:
					c = arrowColors[ 1 ];
					break;

				case ElementStatus.Enabled:
					c = arrowColors[ 2 ];
					break;

				case ElementStatus.Disabled:
					c = arrowColors[ 3 ];
					break;
			}

			// For each size and side, a short stub is filled against that edge of the tile and an
			// arrowhead is drawn at a fixed offset. The offsets grow with the tile size.
			switch( sizeMode )
			{
				case SizeMode.Small:
					switch( side )
					{
						case Diagrams.Elements.Side.Left:
							s.DrawFilledBox( new Box( 0, 14, 3, 15 ), c );
							DrawLeftArrow( s, c, sizeMode, 6 );
							break;

						case Diagrams.Elements.Side.Right:
							s.DrawFilledBox( new Box( 36, 14, 39, 15 ), c );
							DrawRightArrow( s, c, sizeMode, 33 );
							break;

						case Diagrams.Elements.Side.Top:
							s.DrawFilledBox( new Box( 19, 0, 20, 2 ), c );
							DrawTopArrow( s, c, sizeMode, 4 );
							break;

						case Diagrams.Elements.Side.Bottom:
							s.DrawFilledBox( new Box( 19, 27, 20, 29 ), c );
							DrawBottomArrow( s, c, sizeMode, 25 );
							break;
					}
					break;

				case SizeMode.Normal:
					switch( side )
					{
						case Diagrams.Elements.Side.Left:
							s.DrawFilledBox( new Box( 0, 28, 5, 31 ), c );
							DrawLeftArrow( s, c, sizeMode, 10 );
							break;

						case Diagrams.Elements.Side.Right:
							s.DrawFilledBox( new Box( 74, 28, 79, 31 ), c );
							DrawRightArrow( s, c, sizeMode, 69 );
							break;

						case Diagrams.Elements.Side.Top:
							s.DrawFilledBox( new Box( 38, 0, 41, 3 ), c );
							DrawTopArrow( s, c, sizeMode, 7 );
							break;

						case Diagrams.Elements.Side.Bottom:
							s.DrawFilledBox( new Box( 38, 56, 41, 59 ), c );
							DrawBottomArrow( s, c, sizeMode, 52 );
							break;
					}
					break;

				case SizeMode.Big:
					switch( side )
					{
						case Diagrams.Elements.Side.Left:
							s.DrawFilledBox( new Box( 0, 42, 8, 47 ), c );
							DrawLeftArrow( s, c, sizeMode, 15 );
							break;

						case Diagrams.Elements.Side.Right:
							s.DrawFilledBox( new Box( 111, 42, 119, 47 ), c );
							DrawRightArrow( s, c, sizeMode, 104 );
							break;

						case Diagrams.Elements.Side.Top:
							s.DrawFilledBox( new Box( 57, 0, 62, 5 ), c );
							DrawTopArrow( s, c, sizeMode, 11 );
							break;

						case Diagrams.Elements.Side.Bottom:
							s.DrawFilledBox( new Box( 57, 84, 62, 89 ), c );
							DrawBottomArrow( s, c, sizeMode, 78 );
							break;
					}
					break;
			}
		}
	}
}
