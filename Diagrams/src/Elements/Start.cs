/*
 * Start element: the entry point of the diagram, which has no predecessors. Because of that, every
 * member that reads or edits predecessors, and the Enabled flag, throws when used. It is saved as
 * "Start:x,y:" followed by its property line or "null". It draws only its outgoing arrow and its
 * own bitmap, and it hands code generation to its property set.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Resources;

using SdlDotNet;

using Properties;

namespace Diagrams.Elements
{
	public class Start : Element
	{
		//Propiedades
		public override ElementType Type { get{ return ElementType.Start; } }
		/// <summary>
		/// Code that walks elements generically must skip Start before it touches Prev,
		/// NumberOfPrev or Enabled, since each of these throws.
		/// </summary>
		public override ArrayList Prev{ get{ throw new Exception( "this property cann´t be called" ); } }
		public override int NumberOfPrev{ get{ throw new Exception( "this propery cann't be called" ); } }
		public override bool Enabled
		{ 
			get
			{ 
				throw new Exception( "this propery cann't be called" );
			}
			set
			{ 
				throw new Exception( "this propery cann't be called" );
			} 
		}
		public Properties.iPropStart Properties
		{
			get
			{
				return properties;
			}
			set
			{
				// Unlike Module, this setter raises only the modified event and not the
				// image-changed event.
				properties = value;
				
				EventElementModified( this );
			}
		}
		public override string ElementData
		{
			get
			{
				if( properties != null )
					return "Start:" + gridLocation.X + "," + gridLocation.Y + ":" + properties.GetPropertiesLine( );
				else
					return "Start:" + gridLocation.X + "," + gridLocation.Y + ":null";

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
		Properties.iPropStart properties = null;



		//Metodos Publicos
		public Start( Point position ) : base( position )
		{
		}

		public Start( Point position, string propertyData ) : base( position )
		{
			if( propertyData != "Null" )
			{
				;
			}
		}

		public override bool MoreThan1Prev()
		{
			throw new Exception( "This methods cann't be called" );
		}
		public override void AddPrev( Element element )
		{
			throw new Exception( "This property cann'tbe called" );
		}
		public override void RemovePrev( Element element )
		{
			throw new Exception( "This property cann'tbe called" );
		}
		public override void RemoveAllPrev()
		{
			throw new Exception( "This property cann'tbe called" );
		}
		public override void UpdatePrevReference( Element removeElement, Element addElement )
		{
			throw new Exception( "this propery cann't be called" );
		}
		public override Surface GetImage( SizeMode sizeMode )
		{
			ResourceManager resman = new ResourceManager( "Diagrams.ElementImages", typeof( Conditional ).Assembly );

			Size s = Diagram.GetSize( sizeMode );
			Surface retorno = new Surface( s.Width, s.Height );
			retorno.Fill( Color.Violet );
			retorno.DrawBox( new Rectangle( 0, 0, s.Width - 1, s.Height - 1 ), Color.FromArgb( 235, 241, 255 ) );

			// The outgoing arrow follows the same rule as in Module: it is highlighted only when
			// both this element and its next element are selected.
			if( next != null )
				if( status == ElementStatus.Selected )
					if( next.Selected )
						DrawOutArrow( retorno, ElementStatus.Selected, sizeMode, WhereIsNext( this, next ) );
					else
						DrawOutArrow( retorno, ElementStatus.Normal, sizeMode, WhereIsNext( this, next ) );
				else
					DrawOutArrow( retorno, status, sizeMode, WhereIsNext( this, next ) );
				
			// There are only Normal and Selected bitmaps, so the Enabled and Disabled statuses
			// also show the Normal image.
			Surface elementImage = new Surface( new Bitmap( ( Image )resman.GetObject( "Start" + sizeMode.ToString( ) + "Normal" ) ) );
			if( status == ElementStatus.Selected )
				elementImage = new Surface( new Bitmap( ( Image )resman.GetObject( "Start" + sizeMode.ToString( ) + "Selected" ) ) );

			switch( sizeMode )
			{
				case SizeMode.Small:
					retorno.Blit( elementImage, new Point( 13, 8 ) );
					break;

				case SizeMode.Normal:
					retorno.Blit( elementImage, new Point( 27, 17 ) );
					break;

				case SizeMode.Big:
					retorno.Blit( elementImage, new Point( 40, 25 ) );
					break;
			}

			return retorno;
		}
		public ArrayList GetCode( )
		{
			if( properties != null )
				return properties.GetCode( );
			// Without properties this throws rather than returning empty code.
			throw new DiagramException( "Properties is not defined" );
		}
		public override bool VariablesUsed( ArrayList variables )
		{
			if( properties != null )
				return properties.VariablesUsed( variables );
			return false;
		}
	}
}
