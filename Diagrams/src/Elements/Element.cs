using System;
using System.Drawing;
using System.Collections;
using SdlDotNet;
namespace Diagrams.Elements
{
	/// <summary>
	/// Abstract class to create base of any diagram element
	/// </summary>
	public abstract class Element
	{
		/// <summary>
		/// Delegate to method that handles a change of the element image
		/// </summary>
		/// <param name="sender">Element that is modified</param>
		public delegate void ImageChangedEvent(object sender);
		
		/// <summary>
		/// Delegate to method that handles a change of the element selection status
		/// </summary>
		/// <param name="sender">Element whose selection status changed</param>
		public delegate void SelectedChangedEvent(object sender);
		
		/// <summary>
		/// Delegate to method that handles a modification of the element
		/// </summary>
		/// <param name="sender">Element that is modified</param>
		public delegate void ElementModifiedEvent(object sender);
		
		#region Events
		
		/// <summary>
		/// Event that is fired when this elements image is changed
		/// </summary>
		private ImageChangedEvent imageChanged;
		/// <summary>
		/// Add and remove run under a lock on this element, so one handler list is not changed from
		/// two threads at once. The fields are raised without that lock.
		/// </summary>
		public virtual event ImageChangedEvent ImageChanged
		{
			add
			{
				lock (this)
				{
					imageChanged += value;
				}
			}
			remove
			{
				lock (this)
				{
					imageChanged -= value;
				}
			}
		}
		
		/// <summary>
		/// Event that is occurs when element sets selection status
		/// </summary>
		private SelectedChangedEvent selectedChanged;
		public virtual event SelectedChangedEvent SelectedChanged
		{
			add
			{
				lock (this)
				{
					selectedChanged += value;
				}
			}
			remove
			{
				lock (this)
				{
					selectedChanged -= value;
				}
			}
		}
		
		/// <summary>
		/// Event that is fired when element is modified
		/// </summary>
		private ElementModifiedEvent elementModified;
		public virtual event ElementModifiedEvent ElementModified
		{
			add
			{
				lock (this)
				{
					elementModified += value;
				}
			}
			remove
			{
				lock (this)
				{
					elementModified -= value;
				}
			}
		}
		
		#endregion
		
		#region Properties
		/// <summary>
		/// The base class throws; every concrete element must override this, since MoreThan1Prev
		/// and the Arrow chain walks read it.
		/// </summary>
		public virtual ElementType Type
		{
			get
			{
				throw new Exception("Tis property cann't be called");
			}
		}
		
		/// <summary>
		/// Elements grid location in diagram
		/// </summary>
		protected Point gridLocation;
		public Point GridLocation
		{
			get { return gridLocation; }
			set { gridLocation = value; }
		}
		
		/// <summary>
		/// Current status of the element
		/// </summary>
		protected ElementStatus status;
		
		public string GridLocationData
		{
			// Plain "X,Y" with no spaces, for example "3,7" for grid point (3, 7).
			get { return gridLocation.X + "," + gridLocation.Y; }
		}
		
		/// <summary>
		/// Gets number of prevoius elements
		/// </summary>
		public virtual int NumberOfPrev
		{
			// Counts direct predecessors only, so an arrow in between counts as one.
			get { return prev.Count; }
		}

		/// <summary>
		/// Colors of the arrows representig this elements status in diagram
		/// </summary>
		protected readonly Color[] arrowColors = {Color.DarkBlue, Color.Magenta, Color.Green, Color.Red};	// Colors of the arrows according to status
		

		/// <summary>
		/// Represent next element in diagram that can be reached throug this element
		/// </summary>
		protected Element next = null;
		public virtual Element Next
		{
			get { return next; }
			set
			{
				// Setting the same element again raises no events and does not subscribe twice.
				if (next != value)
				{
					// Unsubscribe from the old next before replacing it, or the old element would
					// keep forcing redraws of this one.
					if (next != null)
						next.selectedChanged -= new SelectedChangedEvent(element_SelectedChanged);
					
					next = value;
					
					if (next != null)
						next.selectedChanged += new SelectedChangedEvent(element_SelectedChanged);
					
					// ImageChanged is raised before ElementModified, so listeners see the new
					// image before the model change.
					if (imageChanged != null)
						imageChanged(this);
					
					if (elementModified != null)
						elementModified(this);
				}
			}
		}

		/// <summary>
		/// Collection representing a reference to each element that is previus to this element
		/// </summary>
		protected ArrayList prev = new ArrayList();
		public virtual ArrayList Prev
		{
			get { return prev; }
		}

		/// <summary>
		/// Gets and sets selected status of this element according to type and action
		/// </summary>
		public bool Selected
		{
			get
			{
				if (status == ElementStatus.Selected)
					return true;
				else
					return false;
			}
			set
			{
				// Only a real change raises events. Turning selection off from Enabled or Disabled
				// still resets status to Normal, which loses the enabled state.
				if (status != ElementStatus.Selected && value == true)
				{
					status = ElementStatus.Selected;
					// SelectedChanged is raised before ImageChanged, so neighbours get their
					// redraw request before this element's own.
					if (selectedChanged != null)
						selectedChanged(this);
					if (imageChanged != null)
						imageChanged(this);
				}
				else if (status != ElementStatus.Normal && value == false)
				{
					status = ElementStatus.Normal;
					if (selectedChanged != null)
						selectedChanged(this);
					if (imageChanged != null)
						imageChanged(this);
				}
			}
		}
		
		/// <summary>
		/// Property that returns enable status of this element
		/// </summary>
		public virtual bool Enabled
		{
			get
			{
				if (status == ElementStatus.Disabled)
					return false;
				else
					return true;
			}
			set
			{
				// Enabled and Selected share one status field, so enabling an element deselects
				// it, and disabling it does too.
				if (status != ElementStatus.Enabled && value == true)
				{
					status = ElementStatus.Enabled;
					if (imageChanged != null)
						imageChanged(this);
				}
				else if (status != ElementStatus.Disabled && value == false)
				{
					status = ElementStatus.Disabled;
					if (imageChanged != null)
						imageChanged(this);
				}
			}
		}
		#endregion
		
		#region Methods

		/// <summary>
		/// Gets data representation of the element
		/// </summary>
		public virtual string ElementData
		{
			get
			{
				throw new Exception("This property cann't be called");
			}
		}
		
		/// <summary>
		/// Checks if properties of element are defined
		/// </summary>
		/// <returns>True if properties are defined, false if there are undefined properties</returns>
		public virtual bool PropertiesDefined
		{
			get
			{
				throw new Exception("This property cann't be called");
			}
		}
		
		/// <summary>
		/// Element constructor
		/// </summary>
		/// <param name="gridLocation">Elements grid location in diagram</param>
		public Element(Point gridLocation)
		{
			this.gridLocation = gridLocation;
			status = ElementStatus.Normal;
		}
		
		/// <summary>
		/// Element constructor
		/// </summary>
		/// <param name="gridLocation">Elements grid location in diagram</param>
		/// <param name="enabled">Element status</param>
		public Element(Point gridLocation, bool enabled)
		{
			// Elements built with this constructor start as Enabled or Disabled, never Normal.
			this.gridLocation = gridLocation;
			if (enabled)
				status = ElementStatus.Enabled;
			else
				status = ElementStatus.Disabled;
		}

		// Used to deligate event SelectedChanged from any of the elements prev and next
		protected void element_SelectedChanged(object sender)
		{
			if (status == ElementStatus.Selected) 
				if (imageChanged != null)
					imageChanged(this);
		}
		
		/// <summary>
		/// Checks if there are more that one prev that is followed by this element
		/// </summary>
		/// <returns>True if there are more that one prev, false if there is less than one prev</returns>
		public virtual bool MoreThan1Prev()
		{
			// With no prev at all, prev[0] throws. Callers must ensure at least one predecessor.
			if (prev.Count > 1)
				return true;
			else
				if (((Element)prev[0]).Type == ElementType.Arrow)
					return ((Element)prev[0]).MoreThan1Prev();
				else
					return false;
		}
		
		/// <summary>
		/// Moves elements grid location in the specified direction
		/// </summary>
		/// <param name="displacement"></param>
		public void DisplaceGridLocation(Point displacement)
		{
			// Subtracts the displacement; for example (5,5) displaced by (1,2) becomes (4,3).
			gridLocation.X -= displacement.X;
			gridLocation.Y -= displacement.Y;
		}
		
		/// <summary>
		/// Removes the reference to the next element
		/// </summary>
		public virtual void RemoveNext(Element removeElement)
		{
			if (next == removeElement)
			{
				// No null check is needed, because a null next is only removed when removeElement
				// is also null, and then this dereference throws.
				next.selectedChanged -= new SelectedChangedEvent(element_SelectedChanged);
				
				next = null;

				if (imageChanged != null)
					imageChanged(this);
				
				if (elementModified != null)
					elementModified(this);
			}
		}
		
		/// <summary>
		/// Adds element to collection of prev elements
		/// </summary>
		/// <param name="element">element that should be added</param>
		public virtual void AddPrev(Element element)
		{
			// Duplicates are ignored, so each prev is subscribed at most once.
			if (!prev.Contains(element))
			{
				prev.Add(element);
				element.selectedChanged += new SelectedChangedEvent(element_SelectedChanged);
				
				if (imageChanged != null)
					imageChanged(this);
				
				if (elementModified != null)
					elementModified(this);
			}
		}
		
		/// <summary>
		/// Removes element from collection of prev elements
		/// </summary>
		/// <param name="element">element that shluld be removed</param>
		public virtual void RemovePrev(Element element)
		{
			if (prev.Contains(element))
			{
				prev.Remove(element);
				element.selectedChanged -= new SelectedChangedEvent(element_SelectedChanged);
				if (imageChanged != null)
					imageChanged(this);
				
				if (elementModified != null)
					elementModified(this);
			}
		}
		
		/// <summary>
		/// Removes all elements from collection of prev elements
		/// </summary>
		public virtual void RemoveAllPrev()
		{
			// Unsubscribe before Clear, while the references are still available. Events fire even
			// when prev was already empty.
			foreach (Element e in prev)
				e.selectedChanged -= new SelectedChangedEvent(element_SelectedChanged);
			
			prev.Clear();
			
			if (imageChanged != null)
				imageChanged(this);
				
			if (elementModified != null)
				elementModified(this);
		}
		
		/// <summary>
		/// Updates references
		/// </summary>
		/// <param name="removeElement"></param>
		/// <param name="addElement"></param>
		public virtual void UpdatePrevReference(Element removeElement, Element addElement)
		{
			// Swaps in place without checking whether addElement is already in prev, so it can end
			// up listed twice.
			if (prev.Contains(removeElement))
			{
				prev.Remove(removeElement);
				removeElement.selectedChanged -= new SelectedChangedEvent(element_SelectedChanged);
				prev.Add(addElement);
				addElement.selectedChanged += new SelectedChangedEvent(element_SelectedChanged);
				
				if (imageChanged != null)
					imageChanged(this);
				
				if (elementModified != null)
					elementModified(this);
			}
		}
		
		/// <summary>
		/// Updates references
		/// </summary>
		/// <param name="removeElement"></param>
		/// <param name="addElement"></param>
		public virtual void UpdateNextReference(Element removeElement, Element addElement)
		{
			if (next == removeElement)
			{
				// Unlike the Next setter, there is no null check here: a null next or a null
				// addElement throws.
				next.selectedChanged -= new SelectedChangedEvent(element_SelectedChanged);
				next = addElement;
				next.selectedChanged += new SelectedChangedEvent(element_SelectedChanged);
				
				if (imageChanged != null)
					imageChanged(this);
				
				if (elementModified != null)
					elementModified(this);
			}
		}
		
		/// <summary>
		/// Gets Elements image accoording to elements status and size mode
		/// </summary>
		/// <param name="sizeMode"></param>
		/// <returns>Elements image accoording to elements status and size mode</returns>
		public virtual Surface GetImage(SizeMode sizeMode)
		{
			throw new Exception("This methods cann't be called");
		}
		
		/// <summary>
		/// Gets clone of elements
		/// </summary>
		/// <returns>Clone of elemets</returns>
		public virtual Element GetClone()
		{
			throw new Exception("This methods cann't be called");
		}
		
		/// <summary>
		///  Checks if variables are used in element
		/// </summary>
		/// <param name="variables">An Array of variables that should be checked</param>
		/// <returns>true if any of the variables are used</returns>
		public virtual bool VariablesUsed(ArrayList variables)
		{
			throw new Exception("Thos methods cann't be called");
		}
		#endregion
		
		#region Protected methods
		
		protected void EventImageChanged(Element element)
		{
			if (imageChanged != null)
				imageChanged(element);
		}
		
		protected void EventSelectedChanged(Element element)
		{
			if (selectedChanged != null)
				selectedChanged(element);
		}
		
		protected void EventElementModified(Element element)
		{
			if (elementModified != null)
				elementModified(element);
		}
		
		/// <summary>
		/// Compares X before Y, so diagonal neighbours are treated as left or right. Equal
		/// positions give Top.
		/// </summary>
		protected Side WhereIsPrev(Element element, Element elementPrev)
		{
			if (element.GridLocation.X < elementPrev.GridLocation.X)
				return Side.Right;
			if (element.GridLocation.X > elementPrev.GridLocation.X)
				return Side.Left;
			if (element.GridLocation.Y < elementPrev.GridLocation.Y)
				return Side.Bottom;
			return Side.Top;
			
		}
		
		protected Side WhereIsNext(Element element, Element elementNext)
		{
			if (element.GridLocation.X < elementNext.GridLocation.X)
				return Side.Right;
			if (element.GridLocation.X > elementNext.GridLocation.X)
				return Side.Left;
			if (element.GridLocation.Y < elementNext.GridLocation.Y)
				return Side.Bottom;
			return Side.Top;
		}
		
		/// <summary>
		/// Draws the outgoing half-line from the centre to one edge. The coordinates assume the
		/// cell sizes of 40x30, 80x60 and 120x90 for Small, Normal and Big.
		/// </summary>
		protected void DrawOutArrow(Surface s, ElementStatus status, SizeMode sizeMode, Side side)
		{
			// Normal status, and any value not listed below, uses arrowColors[0].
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
							s.DrawFilledBox(new Box(0, 14, 19, 15), c);
							break;
							
						case Side.Right:
							s.DrawFilledBox(new Box(20, 14, 39, 15), c);
							break;
							
						case Side.Top:
							s.DrawFilledBox(new Box(19, 0, 20, 14), c);
							break;
							
						case Side.Bottom:
							s.DrawFilledBox(new Box(19, 15, 20, 29), c);
							break;
					}
					
					break;
					
				case SizeMode.Normal:
					switch (side)
					{
						case Side.Left:
							s.DrawFilledBox(new Box(0, 28, 39, 31), c);
							break;
							
						case Side.Right:
							s.DrawFilledBox(new Box(40, 28, 79, 31), c);
							break;
							
						case Side.Top:
							s.DrawFilledBox(new Box(38, 0, 41, 29), c);
							break;
							
						case Side.Bottom:
							s.DrawFilledBox(new Box(38, 30, 41, 59), c);
							break;
					}
					break;
					
				case SizeMode.Big:
					switch (side)
					{
						case Side.Left:
							s.DrawFilledBox(new Box(0, 42, 59, 47), c);
							break;
							
						case Side.Right:
							s.DrawFilledBox(new Box(60, 42, 119, 47), c);
							break;
							
						case Side.Top:
							s.DrawFilledBox(new Box(57, 0, 62, 44), c);
							break;
							
						case Side.Bottom:
							s.DrawFilledBox(new Box(57, 45, 62, 89), c);
							break;
					}
					break;
			}
		}
		
		/// <summary>
		/// Draws a triangular head whose tip column is x and which widens leftward. Small uses 3
		/// columns, Normal 5, Big 7.
		/// </summary>
		protected void DrawLeftArrow(Surface s, Color color, SizeMode sizeMode, int x)
		{
			switch (sizeMode)
			{
				case SizeMode.Small:
					s.DrawLine(new Line(new Point(x, 14), new Point(x, 15)), color);
					s.DrawLine(new Line(new Point(x-1, 13), new Point(x-1, 16)), color);
					s.DrawLine(new Line(new Point(x-2, 12), new Point(x-2, 17)), color);
					break;
					
				case SizeMode.Normal:
					s.DrawLine(new Line(new Point(x, 29), new Point(x, 30)), color);
					s.DrawLine(new Line(new Point(x-1, 28), new Point(x-1, 31)), color);
					s.DrawLine(new Line(new Point(x-2, 27), new Point(x-2, 32)), color);
					s.DrawLine(new Line(new Point(x-3, 26), new Point(x-3, 33)), color);
					s.DrawLine(new Line(new Point(x-4, 25), new Point(x-4, 34)), color);
					break;
					
				case SizeMode.Big:
					s.DrawLine(new Line(new Point(x, 44), new Point(x, 45)), color);
					s.DrawLine(new Line(new Point(x-1, 43), new Point(x-1, 46)), color);
					s.DrawLine(new Line(new Point(x-2, 42), new Point(x-2, 47)), color);
					s.DrawLine(new Line(new Point(x-3, 41), new Point(x-3, 48)), color);
					s.DrawLine(new Line(new Point(x-4, 40), new Point(x-4, 49)), color);
					s.DrawLine(new Line(new Point(x-5, 39), new Point(x-5, 50)), color);
					s.DrawLine(new Line(new Point(x-6, 38), new Point(x-6, 51)), color);
					break;
			}
		}
		
		protected void DrawRightArrow(Surface s, Color color, SizeMode sizeMode, int x)
		{
			switch (sizeMode)
			{
				case SizeMode.Small:
					s.DrawLine(new Line(new Point(x, 14), new Point(x, 15)), color);
					s.DrawLine(new Line(new Point(x+1, 13), new Point(x+1, 16)), color);
					s.DrawLine(new Line(new Point(x+2, 12), new Point(x+2, 17)), color);
					break;
					
				case SizeMode.Normal:
					s.DrawLine(new Line(new Point(x, 29), new Point(x, 30)), color);
					s.DrawLine(new Line(new Point(x+1, 28), new Point(x+1, 31)), color);
					s.DrawLine(new Line(new Point(x+2, 27), new Point(x+2, 32)), color);
					s.DrawLine(new Line(new Point(x+3, 26), new Point(x+3, 33)), color);
					s.DrawLine(new Line(new Point(x+4, 25), new Point(x+4, 34)), color);
					break;
					
				case SizeMode.Big:
					s.DrawLine(new Line(new Point(x, 44), new Point(x, 45)), color);
					s.DrawLine(new Line(new Point(x+1, 43), new Point(x+1, 46)), color);
					s.DrawLine(new Line(new Point(x+2, 42), new Point(x+2, 47)), color);
					s.DrawLine(new Line(new Point(x+3, 41), new Point(x+3, 48)), color);
					s.DrawLine(new Line(new Point(x+4, 40), new Point(x+4, 49)), color);
					s.DrawLine(new Line(new Point(x+5, 39), new Point(x+5, 50)), color);
					s.DrawLine(new Line(new Point(x+6, 38), new Point(x+6, 51)), color);
					break;
			}
		}
		
		protected void DrawTopArrow(Surface s, Color color, SizeMode sizeMode, int y)
		{
			switch (sizeMode)
			{
				case SizeMode.Small:
					s.DrawLine(new Line(new Point(19, y), new Point(20, y)), color);
					s.DrawLine(new Line(new Point(18, y-1), new Point(21, y-1)), color);
					s.DrawLine(new Line(new Point(17, y-2), new Point(22, y-2)), color);
					break;
					
				case SizeMode.Normal:
					s.DrawLine(new Line(new Point(39, y), new Point(40, y)), color);
					s.DrawLine(new Line(new Point(38, y-1), new Point(41, y-1)), color);
					s.DrawLine(new Line(new Point(37, y-2), new Point(42, y-2)), color);
					s.DrawLine(new Line(new Point(36, y-3), new Point(43, y-3)), color);
					s.DrawLine(new Line(new Point(35, y-4), new Point(44, y-4)), color);
					break;
					
				case SizeMode.Big:
					s.DrawLine(new Line(new Point(59, y), new Point(60, y)), color);
					s.DrawLine(new Line(new Point(58, y-1), new Point(61, y-1)), color);
					s.DrawLine(new Line(new Point(57, y-2), new Point(62, y-2)), color);
					s.DrawLine(new Line(new Point(56, y-3), new Point(63, y-3)), color);
					s.DrawLine(new Line(new Point(55, y-4), new Point(64, y-4)), color);
					s.DrawLine(new Line(new Point(54, y-5), new Point(65, y-5)), color);
					s.DrawLine(new Line(new Point(53, y-6), new Point(66, y-6)), color);
					break;
			}
		}
		
		protected void DrawBottomArrow(Surface s, Color color, SizeMode sizeMode, int y)
		{
			switch (sizeMode)
			{
				case SizeMode.Small:
					s.DrawLine(new Line(new Point(19, y), new Point(20, y)), color);
					s.DrawLine(new Line(new Point(18, y+1), new Point(21, y+1)), color);
					s.DrawLine(new Line(new Point(17, y+2), new Point(22, y+2)), color);
					break;
					
				case SizeMode.Normal:
					s.DrawLine(new Line(new Point(39, y), new Point(40, y)), color);
					s.DrawLine(new Line(new Point(38, y+1), new Point(41, y+1)), color);
					s.DrawLine(new Line(new Point(37, y+2), new Point(42, y+2)), color);
					s.DrawLine(new Line(new Point(36, y+3), new Point(43, y+3)), color);
					s.DrawLine(new Line(new Point(35, y+4), new Point(44, y+4)), color);
					break;
					
				case SizeMode.Big:
					s.DrawLine(new Line(new Point(59, y), new Point(60, y)), color);
					s.DrawLine(new Line(new Point(58, y+1), new Point(61, y+1)), color);
					s.DrawLine(new Line(new Point(57, y+2), new Point(62, y+2)), color);
					s.DrawLine(new Line(new Point(56, y+3), new Point(63, y+3)), color);
					s.DrawLine(new Line(new Point(55, y+4), new Point(64, y+4)), color);
					s.DrawLine(new Line(new Point(54, y+5), new Point(65, y+5)), color);
					s.DrawLine(new Line(new Point(53, y+6), new Point(66, y+6)), color);
					break;
			}
		}
		#endregion
	}
}
