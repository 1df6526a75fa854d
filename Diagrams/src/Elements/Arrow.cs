using System;
using System.Collections;
using System.Drawing;

using SdlDotNet;

namespace Diagrams.Elements
{
	/// <summary>
	/// A connector cell: a chain of arrows links two real elements and shares their selection.
	/// </summary>
	internal class Arrow : Element
	{
		#region Properties
		public override ElementType Type
		{
			get
			{
				return ElementType.Arrow;
			}
		}
		
		public override string ElementData
		{
			get { return "Arrow:" + gridLocation.X + "," + gridLocation.Y; }
		}
		
		public override bool PropertiesDefined
		{
			get
			{
				throw new Exception("This property cann't be called");
			}
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Arrow constructor
		/// </summary>
		/// <param name="position">Elements grid position in a diagram</param>
		public Arrow(Point position) : base(position)
		{
		}
		
		/// <summary>
		/// Arrow constructor
		/// </summary>
		/// <param name="position">Elements grid position in a diagram</param>
		/// <param name="enabled">Enabled status of the element</param>
		public Arrow(Point position, bool enabled) : base(position, enabled)
		{
		}

		/// <summary>
		/// Gets status representation from in memory elements (This+nest)
		/// </summary>
		/// <param name="elementsSelected"></param>
		/// <returns>True is selected object found in chain, false if no selected object found</returns>
		public bool IsNextSelected(ArrayList elementsSelected)
		{
			// next must be non-null here. Each arrow marks itself selected when the first
			// non-arrow element downstream is selected.
			if (next.Selected)
			{
				status = ElementStatus.Selected;
				EventSelectedChanged(this);
				EventImageChanged(this);
				return true;
			}
			
			if (next.Type == ElementType.Arrow)
			{
				if (((Arrow)next).IsNextSelected(elementsSelected))
				{
					status = ElementStatus.Selected;
					EventSelectedChanged(this);
					EventImageChanged(this);
					// The arrow after this one is recorded; the caller is expected to add this
					// arrow itself.
					elementsSelected.Add(next);
					return true;
				}
				else
					return false;
			}
			
			return false;
		}
		
		/// <summary>
		/// Gets status representation from in memory elements (This+nest)
		/// </summary>
		/// <param name="elementsSelected"></param>
		/// <returns></returns>
		public bool IsNextUnselected(ArrayList elementsSelected)
		{
			// Stays selected while any prev is still selected, so a shared arrow keeps its
			// highlight.
			foreach (Element e in prev)
				if (e.Selected)
					return false;
			
			status = ElementStatus.Normal;
			EventSelectedChanged(this);
			EventImageChanged(this);
			
			// Clears downstream arrows only while they are still selected, which stops the walk at
			// already-cleared links.
			if (next.Type == ElementType.Arrow)
				if (next.Selected)
					if (((Arrow)next).IsNextUnselected(elementsSelected))
						elementsSelected.Remove(next);
			
			return true;
		}
		
		/// <summary>
		/// Gets status representation from in memory elements (prev [This])
		/// </summary>
		/// <param name="elementsSelected"></param>
		/// <returns>True is selected object found in chain, false if no selected object found</returns>
		public bool IsPrevSelected(ArrayList elementsSelected)
		{
			bool anyPrevSelected = false;
			
			// Every prev branch is walked with no early exit, so all selected upstream arrows get
			// added to elementsSelected.
			foreach (Element e in prev)
			{
				if (e.Type != ElementType.Arrow)
				{
					if (e.Selected)
						anyPrevSelected = true;
				}
				else
				{
					if (((Arrow)e).IsPrevSelected(elementsSelected))
					{
						elementsSelected.Add(e);
						anyPrevSelected = true;
					}
				}
			}
			
			if (anyPrevSelected)
			{
				status = ElementStatus.Selected;
				EventSelectedChanged(this);
				EventImageChanged(this);
				return true;
			}
			else
				return false;
		}
		
		/// <summary>
		/// Gets status representation from in memory elements (prev [This])
		/// </summary>
		/// <param name="elementsSelected"></param>
		/// <returns></returns>
		public bool IsPrevUnselected(ArrayList elementsSelected)
		{
			foreach (Element e in prev)
				if (e.Type == ElementType.Arrow)
					if (e.Selected)
						if (((Arrow)e).IsPrevUnselected(elementsSelected))
							elementsSelected.Remove(e);
			
			status = ElementStatus.Normal;
			EventSelectedChanged(this);
			EventImageChanged(this);
			
			return true;
		}
		
		/// <summary>
		/// Gets Arrows image accoording to Arrows status and size mode
		/// </summary>
		/// <param name="sizeMode"></param>
		/// <returns>Arrows image accoording to Arrows status and size mode</returns>
		public override Surface GetImage(SizeMode sizeMode)
		{
			// Diagram.GetSize gives the cell size for the zoom level; all drawing offsets assume
			// that size.
			System.Drawing.Size boundrySize = Diagram.GetSize(sizeMode);
			Surface s = new Surface(boundrySize.Width, boundrySize.Height);
			
			// Violet fills the background; the box traces a one-pixel border.
			s.Fill(Color.Violet);
			s.DrawBox(new Rectangle(0, 0, boundrySize.Width-1, boundrySize.Height-1), Color.FromArgb(235, 241, 255));
			
			foreach (Element e in prev)
			{
				// A selected arrow highlights only the inputs coming from selected elements.
				if (status == ElementStatus.Selected) 
					if (e.Selected) 
						DrawInArrow(s, ElementStatus.Selected, sizeMode, WhereIsPrev(this, e));
					else
						DrawInArrow(s, ElementStatus.Normal, sizeMode, WhereIsPrev(this, e));
				else	
					DrawInArrow(s, status, sizeMode, WhereIsPrev(this, e));
			}

			if (next != null)
			{
				DrawOutArrow(s, status, sizeMode, WhereIsNext(this, next));
			}
			else
			{
				// With no next, an arrowhead is drawn facing away from the first prev, or facing
				// down from the top when there is no prev.
				Side side = Side.Top;
				if (prev.Count >0) 
					side = WhereIsPrev(this, (Element)prev[0]);
				
				Color c = arrowColors[2];
				
				if (status == ElementStatus.Disabled) c = arrowColors[3];
				
				switch (side)
				{
					case Side.Left:
						// The offset grows with the zoom level; for example, with Normal (value 1)
						// on an 80-wide cell, x = 40+3+2 = 45.
						DrawLeftArrow(s, c, sizeMode, s.Size.Width/2+3+(int)sizeMode*2);
						break;
						
					case Side.Right:
						DrawRightArrow(s, c, sizeMode, s.Size.Width/2-3-(int)sizeMode*2);
						break;
						
					case Side.Top:
						DrawTopArrow(s, c, sizeMode, s.Size.Height/2+3+(int)sizeMode*2);
						break;
						
					case Side.Bottom:
						DrawBottomArrow(s, c, sizeMode, s.Size.Height/2-3-(int)sizeMode*2);
						break;
						
				}
			}

			return s;
		}
		
		/// <summary>
		/// Gets clone of the Arrows
		/// </summary>
		/// <returns>Clone of the Arrows</returns>
		public override Element GetClone()
		{
			Arrow arrowClone = new Arrow(gridLocation);
			arrowClone.status = status;
			
			// Copies the list but keeps the same element references, and subscribes to no events,
			// so the clone receives no neighbour notifications.
			arrowClone.prev = new ArrayList();
			arrowClone.prev.AddRange(prev);
			
			arrowClone.next = next;
			
			return arrowClone;
		}
		#endregion
		
		/// <summary>
		/// Extends one pixel step past centre compared with DrawOutArrow, so the in and out
		/// segments overlap at the joint.
		/// </summary>
		private void DrawInArrow(Surface s, ElementStatus status, SizeMode sizeMode, Side side)
		{
			Color c = arrowColors[0];
			
			switch (status)
			{
				case ElementStatus.Selected:
					c = arrowColors[1];
					break;
					
				case ElementStatus.Enabled:
					c = arrowColors[2];
					break;
					
				case ElementStatus.Disabled:
					c = arrowColors[3];
					break;
			}
			
			switch (sizeMode)
			{
				case SizeMode.Small:
					switch (side)
					{
						case Side.Left:
							s.DrawFilledBox(new Box(0, 14, 20, 15), c);
							break;
							
						case Side.Right:
							s.DrawFilledBox(new Box(19, 14, 39, 15), c);
							break;
							
						case Side.Top:
							s.DrawFilledBox(new Box(19, 0, 20, 15), c);
							break;
							
						case Side.Bottom:
							s.DrawFilledBox(new Box(19, 14, 20, 29), c);
							break;
					}
					
					break;
					
				case SizeMode.Normal:
					switch (side)
					{
						case Side.Left:
							s.DrawFilledBox(new Box(0, 28, 41, 31), c);
							break;
							
						case Side.Right:
							s.DrawFilledBox(new Box(38, 28, 79, 31), c);
							break;
							
						case Side.Top:
							s.DrawFilledBox(new Box(38, 0, 41, 31), c);
							break;
							
						case Side.Bottom:
							s.DrawFilledBox(new Box(38, 28, 41, 59), c);
							break;
					}
					break;
					
				case SizeMode.Big:
					switch (side)
					{
						case Side.Left:
							s.DrawFilledBox(new Box(0, 42, 62, 47), c);
							break;
							
						case Side.Right:
							s.DrawFilledBox(new Box(57, 42, 119, 47), c);
							break;
							
						case Side.Top:
							s.DrawFilledBox(new Box(57, 0, 62, 47), c);
							break;
							
						case Side.Bottom:
							s.DrawFilledBox(new Box(57, 42, 62, 89), c);
							break;
	
					}
					break;
			}		
		}
	}
}
