/*
 * Keeps a private copy of a group of copied diagram elements. Each copy is moved relative to the
 * group's top-left grid corner, and links to elements outside the group are cut. Loading and
 * reading both go through CloneClipboard, so every read returns a fresh set that can be pasted
 * again without sharing objects.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using Diagrams.Elements;

namespace Diagrams.Managements
{
	internal class Clipboard
	{
		private ArrayList clipboardElements = new ArrayList( );

		public event ClipboardChangedEvent ClipboardChanged;
		public delegate void ClipboardChangedEvent( object sender );


		//Metodos Publicos

		public Clipboard( )
		{
		}

		public void LoadClipboard( ArrayList elements )
		{
			clipboardElements.Clear( );
			clipboardElements = CloneClipboard( elements );
			// Setting Enabled throws on a Start element, so the loaded list must not hold one.
			foreach( Element e in clipboardElements )
				e.Enabled = true;

			if( ClipboardChanged != null )
				ClipboardChanged( this ); 
		}
		
		public ArrayList GetClipboard( )
		{
			// An empty clipboard throws at elements[0] in CloneClipboard, so callers should check
			// IsEmpty first.
			return CloneClipboard( clipboardElements );
		}
			
		public void ClearClipboard( )
		{
			clipboardElements.Clear( );

			if( ClipboardChanged != null )
				ClipboardChanged( this ); 
		}

		public bool IsEmpty( )
		{
			if( clipboardElements.Count == 0 )
				return true;
			return false;
		}

		//Metodos Privados
		private ArrayList CloneClipboard( ArrayList elements )
		{
			// The corner takes the smallest X and the smallest Y separately, so elements at (4,7)
			// and (2,9) give (2,7).
			Point minPosition = ( ( Element )elements[ 0 ] ).GridLocation;
			Hashtable references = new Hashtable( );
			ArrayList retorno = new ArrayList( );

			Element e1, e2;

			foreach( object o in elements )
			{
				e1 = ( Element )o;
				e2 = e1.GetClone( );

				retorno.Add( e2 );
				// This maps each original to its clone so that links can be redirected.
				// Hashtable.Add throws if the same element appears twice.
				references.Add( e1, e2 );

				if( e1.GridLocation.X < minPosition.X )
					minPosition.X = e1.GridLocation.X;
				if( e1.GridLocation.Y < minPosition.Y )
					minPosition.Y = e1.GridLocation.Y;
			}

			foreach( object o in retorno )
			{
				e1 = ( Element )o;
				
				e1.DisplaceGridLocation( minPosition );

				switch( e1.Type )
				{
					case ElementType.Module:
					case ElementType.Arrow:
							
						//Se actualizan los Prev
						for( int i = e1.Prev.Count - 1; i >= 0 ; i-- )
						{
							e2 = ( Element )e1.Prev[ i ];

							if( references.ContainsKey( e2 ) )
								e1.UpdatePrevReference( e2, ( Element )references[ e2 ] );
							else
								e1.RemovePrev( e2 );
						}

						//Se actualiza el Next
						if( e1.Next != null )
							if( references.ContainsKey( e1.Next ) )
								e1.UpdateNextReference( e1.Next, ( Element )references[ e1.Next ] );
							else
								e1.Next = null;

						break;

					// A conditional has two exits, so NextTrue and NextFalse are each redirected
					// to a clone or cleared.
					case ElementType.Conditional:
							
						//Se actualizan los Prev
						for( int i = e1.Prev.Count - 1; i >= 0 ; i-- )
						{
							e2 = ( Element )e1.Prev[ i ];

							if( references.ContainsKey( e2 ) )
								e1.UpdatePrevReference( e2, ( Element )references[ e2 ] );
							else
								e1.RemovePrev( e2 );
						}

						//Se actualiza el NextTrue
						if( ( ( Conditional )e1 ).NextTrue != null )
							if( references.ContainsKey( ( ( Conditional )e1 ).NextTrue ) )
								e1.UpdateNextReference( ( ( Conditional )e1 ).NextTrue , ( Element )references[ ( ( Conditional )e1 ).NextTrue ] );
							else
								( ( Conditional )e1 ).NextTrue = null;
						//Se actualiza el NextFalse
						if( ( ( Conditional )e1 ).NextFalse != null )
							if( references.ContainsKey( ( ( Conditional )e1 ).NextFalse ) )
								e1.UpdateNextReference( ( ( Conditional )e1 ).NextFalse , ( Element )references[ ( ( Conditional )e1 ).NextFalse ] );
							else
								( ( Conditional )e1 ).NextFalse = null;

						break;

					// An End element has no next link, so only its predecessors are rewired. A
					// Start element matches no case and is not rewired at all.
					case ElementType.End:
							
						//Se actualizan los Prev
						for( int i = e1.Prev.Count - 1; i >= 0 ; i-- )
						{
							e2 = ( Element )e1.Prev[ i ];

							if( references.ContainsKey( e2 ) )
								e1.UpdatePrevReference( e2, ( Element )references[ e2 ] );
							else
								e1.RemovePrev( e2 );
						}

						break;
				}
			}

			return retorno;
		}
	}
}
