using System;
using System.Collections;
using System.Drawing;

using Diagrams.Collections;
using Diagrams.GraphicElements;
using Diagrams.Elements;
using SdlDotNet.Sprites;
using System.Windows.Forms;

namespace Diagrams.Managements
{
	/// <summary>
	/// Handles the drawing of an arrow between two blocks. The first click picks the origin, and
	/// later clicks either fix a bend point on an empty cell or finish on a block. A location of
	/// -1,-1 means nothing is chosen.
	/// </summary>
	internal class UnionManager
	{
		#region Properties[Public]

		/// <summary>
		/// Gets the element sprites (include virtual sprites, if needs).
		/// </summary>
		public SpriteCollection Sprites
		{
			get
			{
				if (visible)
				{
					// The virtual sprites show the route to the cursor that is not yet fixed. They
					// are shown together with the parts already fixed.
					SpriteCollection result = new SpriteCollection(sprites);
					result.Add(virtualSprites);
					return result;
				}

				return new SpriteCollection();
			}
		}

		/// <summary>
		/// Sets a value indicating whether manager is visible.
		/// It can only hide a manager that is currently visible.
		/// </summary>
		public bool Visible
		{
			set
			{
				// This setter can only hide. Showing again only happens inside ChangeGridLocation
				// and InsertArrow.
				if (visible && !value)
				{
					visible = false;
					if (SurfaceChanged != null)
						SurfaceChanged(this);
				}
			}
		}


		/// <summary>
		/// Gets the list of elements added recently.
		/// </summary>
		public ArrayList ElementsAdded
		{
			get
			{
				// Reading this property hands over the list and starts a new empty one, so each
				// added element is reported only once.
				ArrayList es = elementsAdded;
				elementsAdded = new ArrayList();
				return es;

			}
		}

		/// <summary>
		/// Gets the list of elements removed recently.
		/// </summary>
		public ArrayList ElementsRemoved
		{
			get
			{
				ArrayList es = elementsRemoved;
				elementsRemoved = new ArrayList();
				return es;
			}
		}

		#endregion
		#region Constructors

		public UnionManager()
		{
		}

		#endregion
		#region Methods[Public]

		/// <summary>
		/// Generates the basic structure again.
		/// </summary>
		public void RestoreUnionManager()
		{
			gridLocation = new Point(-1, -1);
			initLocation = new Point(-1, -1);

			arrowElements.Clear();
			sprites.Clear();

			virtualArrowElements.Clear();
			virtualSprites.Clear();

			enabled = false;
			arrowReplace.Clear();
		}

		/// <summary>
		/// Changes the reference to graphicGrid to the new one.
		/// </summary>
		public void ChangeGraphicGrid(Array2D graphicGrid)
		{
			this.graphicGrid = graphicGrid;
			// The old chain points into the previous grid, so it is thrown away.
			RestoreUnionManager();
		}

		/// <summary>
		/// Changes the size mode of the Sprites.
		/// </summary>
		public void ChangeSizeMode(SizeMode sizeMode)
		{
			this.sizeMode = sizeMode;
			
			foreach (object o in sprites)
			{
				FloatElementSurface sprite = (FloatElementSurface) o;
				sprite.ChangeSizeMode(sizeMode);
			}

			foreach (object o in virtualSprites)
			{
				FloatElementSurface virtualSprite = (FloatElementSurface) o;
				virtualSprite.ChangeSizeMode(sizeMode);
			}

		}

		/// <summary>
		/// Update the new location of the cursor in the grid.
		/// Recalculate the arrow list between initial element and current location.
		/// It occurs only when a right arrow can be generated.
		/// </summary>
		public void ChangeGridLocation(Point gridLocation)
		{
			// The route is only worked out when both the cursor and the origin are on the grid.
			// Otherwise the preview is hidden.
			if (gridLocation.X != -1 && initLocation.X != -1)
			{
				if(this.gridLocation != gridLocation)
				{
					ArrayList primaryArrow = new ArrayList();
					// The route that runs first along the longer axis is tried first. If it is
					// blocked, the other L-shaped route is tried.
					if (GetPrimaryArrow(primaryArrow, gridLocation))
					{
						if(!enabled)
						{
							enabled = true;
							foreach(FloatElementSurface sprite in sprites)
								sprite.Enabled = true;
						}

						GenerateVirtualArrow(primaryArrow);
					}
					else
					{
						ArrayList secondaryArrow = new ArrayList();
						if (GetSecondaryArrow(secondaryArrow, gridLocation))
						{
							if(!enabled)
							{
								enabled = true;
								foreach(FloatElementSurface sprite in sprites)
									sprite.Enabled = true;
							}

							GenerateVirtualArrow(secondaryArrow);
						}
						else
						{
							if (enabled)
							{
								enabled = false;
								foreach(FloatElementSurface sprite in sprites)
									sprite.Enabled = false;
							}

							// When both routes are blocked, the primary route is still shown, but
							// its sprites are disabled so the user sees it is not valid.
							GenerateVirtualArrow(primaryArrow);
						}
					}

					this.gridLocation = gridLocation;
					visible = true;
					if (SurfaceChanged != null)
						SurfaceChanged(this);
				}
			}
			else if (visible)
			{
				visible = false;
				if (SurfaceChanged != null)
					SurfaceChanged(this);
			}

		}

		/// <summary>
		/// Inserts the final arrow and the Next reference link.
		/// </summary>
		/// <param name="gridLocation">Grid position of the cursor in the screen.</param>
		/// <returns>True, if the insertion has been succesfull.</returns>
		public bool InsertArrow(Point gridLocation)
		{
			Element element = null;
			
			if (gridLocation.X != -1)
			{
				if (initLocation.X == -1)
				{
					if (!((ElementSurface) graphicGrid[gridLocation.X, gridLocation.Y]).IsEmpty ())
					{
						element = ((ElementSurface) graphicGrid[gridLocation.X, gridLocation.Y]).Element;
						switch (element.Type)
						{
							case ElementType.Start:
							case ElementType.Module:
								GenerateInitialElement (gridLocation);

								// The arrows that run from this output now are kept in
								// arrowReplace. The new route may pass over them, because they are
								// removed when the link is made.
								if (element.Next != null)
									arrowReplace.AddRange(GetNextArrow(element.Next));
								visible = true;
								if (SurfaceChanged != null)
									SurfaceChanged(this);
								break;

							case ElementType.Conditional:
								ConditionalForm conditionalForm = new ConditionalForm(((Conditional)element).DefaultArrow);

								// A decision has two outputs, so the user picks the true or false
								// branch before the route starts.
								if (DialogResult.Yes == conditionalForm.ShowDialog())
								{
									trueFalse = conditionalForm.OptionSelect;
									GenerateInitialElement (gridLocation);

									if (trueFalse)
									{
										if (((Conditional)element).NextTrue != null)
											arrowReplace.AddRange(GetNextArrow(((Conditional)element).NextTrue));
									}
									else
									{
										if (((Conditional)element).NextFalse != null)
											arrowReplace.AddRange(GetNextArrow(((Conditional)element).NextFalse));
									}

									visible = true;
									if (SurfaceChanged != null)
										SurfaceChanged(this);
								}
								conditionalForm.Dispose();

								break;
						}

					}
				}
				else
				{
					if (enabled)
					{
						// The route shown in the preview becomes fixed. If the click was on an
						// empty cell, that cell becomes the new start of the route as a bend
						// point. If it was on a block, the link is made.
						arrowElements.AddRange(virtualArrowElements);
						virtualArrowElements.Clear();
						sprites.Add(virtualSprites);
						virtualSprites.Clear();

						if(((ElementSurface) graphicGrid[gridLocation.X, gridLocation.Y]).IsEmpty ())
							initLocation = ((Arrow) arrowElements[arrowElements.Count -1]).GridLocation;
						else
						{
							// arrowElements[0] is always the arrow placed on the origin block's
							// cell by GenerateInitialElement, so its location is the origin.
							InsertArrowElements(((Arrow)arrowElements[0]).GridLocation, gridLocation);

							RestoreUnionManager();
							visible = true;
							if (SurfaceChanged != null)
								SurfaceChanged(this);
							return true;
						}		
					}
				}
			}

			return false;
		}

		#endregion
		#region Methods[Private]

		/// <summary>
		/// Generate the initial element of the union, the first element.
		/// </summary>
		private void GenerateInitialElement(Point gridLocation)
		{
			Arrow arrow = new Arrow(gridLocation, false);
			arrowElements.Add(arrow);

			FloatElementSurface sprite = new FloatElementSurface(arrow, sizeMode);
			sprites.Add(sprite);

			initLocation = gridLocation;
			this.gridLocation = gridLocation;
		}

		/// <summary>
		/// Generates the virtual arrow (FloatElementSurface) with father elements.
		/// </summary>
		private void GenerateVirtualArrow(ArrayList points)
		{
			virtualArrowElements.Clear();
			virtualSprites.Clear();

			// The new route hangs off the last fixed arrow. Its old link to a virtual chain is cut
			// first, so the old preview is not kept alive.
			Arrow father = (Arrow) arrowElements[arrowElements.Count - 1];

			// To delete the relationship, if exists.
			father.Next = null;

			Arrow arrow;
			FloatElementSurface sprite;
			foreach(Point p in points)
			{
				arrow = new Arrow(p, enabled);
				father.Next = arrow;
				arrow.AddPrev(father);

				virtualArrowElements.Add(arrow);

				sprite = new FloatElementSurface(arrow, sizeMode);
				virtualSprites.Add(sprite);

				father = arrow;
			}
		}

		/// <summary>
		/// Insert the union between two graphical elements.
		/// </summary>
		private void InsertArrowElements(Point origin, Point destiny)
		{
			Element originElement = ((ElementSurface) graphicGrid[origin.X, origin.Y]).Element;
			Element destinyElement = ((ElementSurface) graphicGrid[destiny.X, destiny.Y]).Element;

			// Any arrow chain the origin output already had is taken apart before the new link is
			// made.
			RemoveNextArrow(originElement, destinyElement);

			// Two elements mean the origin marker plus the destination cell, with no arrow cell in
			// between, so the blocks are linked directly.
			if (arrowElements.Count == 2)
			{
				switch (originElement.Type)
				{
					case ElementType.Conditional:
						if (trueFalse)
						{
							((Conditional)originElement).NextTrue = destinyElement;
							destinyElement.AddPrev(originElement);
						}
						else
						{
							((Conditional)originElement).NextFalse = destinyElement;
							destinyElement.AddPrev(originElement);
						}
						break;

					default:
						originElement.Next = destinyElement;
						destinyElement.AddPrev(originElement);
						break;
				}
			}
			else
			{
				Arrow arrow = (Arrow)arrowElements[1];
				// The first arrow's prev is the temporary origin marker, and here it is swapped
				// for the real origin block.
				arrow.RemoveAllPrev();

				switch (originElement.Type)
				{
					case ElementType.Conditional:
						if (trueFalse)
						{
							((Conditional)originElement).NextTrue = arrow;
							arrow.AddPrev(originElement);
						}
						else
						{
							((Conditional)originElement).NextFalse = arrow;
							arrow.AddPrev(originElement);
						}
						break;

					default:
						originElement.Next = arrow;
						arrow.AddPrev(originElement);
						break;
				}

				do
				{
					elementsAdded.Add(arrow);
					arrow.Selected = false;
					((ElementSurface)graphicGrid[arrow.GridLocation.X, arrow.GridLocation.Y]).Element = arrow;

					// The chain is walked until the next cell already holds a block. That block
					// becomes the end of the chain.
					if ((destinyElement = ((ElementSurface)graphicGrid[arrow.Next.GridLocation.X, arrow.Next.GridLocation.Y]).Element) != null) break;

					arrow = (Arrow)arrow.Next;

				}
				while (true);

				arrow.Next = destinyElement;
				destinyElement.AddPrev(arrow);
			}
		}

		/// <summary>
		/// Gets the list of elements in the first arrow type.
		/// It moves first along the longer direction to arrive
		/// to the current position.
		/// </summary>
		/// <returns>True, if the holes exist.</returns>
		private bool GetPrimaryArrow(ArrayList points, Point gridLocation)
		{
			// With a tie on the two axes, horizontal counts as the longer one.
			if (Math.Abs(initLocation.X - gridLocation.X) < Math.Abs(initLocation.Y - gridLocation.Y))
				points.AddRange(VerticalArrow(initLocation, gridLocation));
			else
				points.AddRange(HorizontalArrow(initLocation, gridLocation));

			return CheckRightArrow(points, gridLocation);
		}

		/// <summary>
		/// Gets the list of elements in the seconday arrow type.
		/// It moves first along the shorter direction to arrive
		/// to the current position.
		/// </summary>
		/// <returns>True, if the holes exist.</returns>
		private bool GetSecondaryArrow(ArrayList points, Point gridLocation)
		{
			if (Math.Abs(initLocation.X - gridLocation.X) < Math.Abs(initLocation.Y - gridLocation.Y))
				points.AddRange(HorizontalArrow(initLocation, gridLocation));
			else
				points.AddRange(VerticalArrow(initLocation, gridLocation));

			return CheckRightArrow(points, gridLocation);
		}

		private bool CheckRightArrow(ArrayList points, Point gridLocation)
		{
			// Check if this is the first arrow to generate.
			try
			{
				// A route of one cell must not link straight back to a block that already points
				// at the origin.
				if (points.Count == 1)
				{
					foreach (Element e in ((ElementSurface) graphicGrid[initLocation.X, initLocation.Y]).Element.Prev)
					if ((((ElementSurface) graphicGrid[((Point)points[0]).X, ((Point)points[0]).Y]).Element) == e)
						return false;
				}
			}
			catch
			{}

			// Check if an arrow intersects other in the first leters.
			int i;
			// Index 0 is the origin marker. The new points must not cross cells already fixed in
			// this route.
			for (i = 1; i < arrowElements.Count; i++)
			{
				foreach (Point p in points)
				{
					if (p == ((Element)arrowElements[i]).GridLocation)
					{
						return false;
					}
				}
			}

			// Check if it is the first arrow to replace, or not.
			i = 0;
			if (!((ElementSurface) graphicGrid[initLocation.X, initLocation.Y]).IsEmpty ())
			{
				// A leading run of points that follows the arrows to be replaced is allowed. i
				// ends at the first point that differs from them.
				for(; i< points.Count && i < arrowReplace.Count; i++)
				{
					if ((Point)points[i] != ((Element)arrowReplace[i]).GridLocation)
						break;

				}
			}

			// Check if an arrow to replace intersects with other element by grid points.
			if (i == points.Count)
				return false;

			Element element;
			for(; i < points.Count; i++)
			{
				element = ((ElementSurface) graphicGrid[((Point)points[i]).X, ((Point)points[i]).Y]).Element;
				if (element != null && !arrowReplace.Contains(element))
				{
					// Only the last cell may hold another block, and that block may not be a Start
					// block.
					if (i == points.Count -1)
					{
						if (element.Type == ElementType.Start)
							return false;
					}
					else
						return false;
				}
			}
			
			return true;
		}

		/// <summary>
		/// Gets the list of elements to origin to destiny.
		/// First move in horizontal direction and after that in vertical direction.
		/// </summary>
		/// <returns>The list of elements between origin and destiny.</returns>
		private ArrayList HorizontalArrow(Point origin, Point destiny)
		{
			ArrayList result = new ArrayList();

			Point point;

			// The route leaves out the origin cell and includes the destination. For example, from
			// 1,1 to 3,2 it gives 2,1, 3,1, 3,2.
			if (origin.X < destiny.X)
			{
				for(int i = origin.X + 1; i <= destiny.X; i++)
				{
					point = new Point(i, origin.Y);
					result.Add(point);
				}
			}
			else
			{
				for(int i = origin.X - 1; i >= destiny.X; i--)
				{
					point = new Point(i, origin.Y);
					result.Add(point);
				}
			}

			if (origin.Y < destiny.Y)
			{
				for(int i = origin.Y + 1; i <= destiny.Y; i++)
				{
					point = new Point(destiny.X, i);
					result.Add(point);
				}
			}
			else
			{
				for(int i = origin.Y - 1; i >= destiny.Y; i--)
				{
					point = new Point(destiny.X, i);
					result.Add(point);
				}
			}

			return result;
		}

		/// <summary>
		/// Gets the list of elements to origin to destiny.
		/// First move in vertical direction and after that in horizontal direction.
		/// </summary>
		/// <returns>The list of elements between origin and destiny.</returns>
		private ArrayList VerticalArrow(Point origin, Point destiny)
		{
			ArrayList result = new ArrayList();

			Point point;

			if (origin.Y < destiny.Y)
			{
				for(int i = origin.Y + 1; i <= destiny.Y; i++)
				{
					point = new Point(origin.X, i);
					result.Add(point);
				}
			}
			else
			{
				for(int i = origin.Y - 1; i >= destiny.Y; i--)
				{
					point = new Point(origin.X, i);
					result.Add(point);
				}
			}

			if (origin.X < destiny.X)
			{
				for(int i = origin.X + 1; i <= destiny.X; i++)
				{
					point = new Point(i, destiny.Y);
					result.Add(point);
				}
			}
			else
			{
				for(int i = origin.X - 1; i >= destiny.X; i--)
				{
					point = new Point(i, destiny.Y);
					result.Add(point);
				}
			}

			return result;
		}

		private void RemoveNextArrow(Element originElement, Element destinyElement)
		{
			switch (originElement.Type)
			{
				case ElementType.Start:
				case ElementType.Module:
					if (originElement.Next != null)
					{
						originElement.Next.RemovePrev(originElement);
						if (originElement.Next.Type == ElementType.Arrow)
							RemoveNextArrow(originElement.Next, destinyElement);
						originElement.Next = null;
					}
					break;

				case ElementType.Conditional:
					if (trueFalse)
					{
						if (((Conditional)originElement).NextTrue != null)
						{
							((Conditional)originElement).NextTrue.RemovePrev(originElement);
							if (((Conditional)originElement).NextTrue.Type == ElementType.Arrow)
								RemoveNextArrow(((Conditional)originElement).NextTrue, destinyElement);
							((Conditional)originElement).NextTrue = null;
						}
					}
					else
					{
						if (((Conditional)originElement).NextFalse != null)
						{
							((Conditional)originElement).NextFalse.RemovePrev(originElement);
							if (((Conditional)originElement).NextFalse.Type == ElementType.Arrow)
								RemoveNextArrow(((Conditional)originElement).NextFalse, destinyElement);
							((Conditional)originElement).NextFalse = null;
						}		
					}
					break;

				case ElementType.Arrow:
					// Only arrows that nothing else still points to are removed. The walk stops at
					// the destination, so a chain being used again is not cut.
					if ((originElement.NumberOfPrev == 0) && (originElement != destinyElement))
					{
						originElement.Next.RemovePrev(originElement);
						if (originElement.Next.Type == ElementType.Arrow)
							RemoveNextArrow(originElement.Next, destinyElement);
						originElement.Next = null;
						// Removed arrows are reported through ElementsRemoved, and their grid
						// cells are emptied.
						elementsRemoved.Add(originElement);
						((ElementSurface) graphicGrid[originElement.GridLocation.X, originElement.GridLocation.Y]).Element = null;
					}
					break;
			}
		}

		/// <summary>
		/// Gets the list of Arrows in the next elements.
		/// </summary>
		private ArrayList GetNextArrow(Element element)
		{
			ArrayList result = new ArrayList();

			if (element.Type == ElementType.Arrow)
			{
				// An arrow with more than one predecessor is shared with another chain, so
				// collecting stops there.
				if (element.NumberOfPrev == 1)
				{
					result.Add (element);
					result.AddRange(GetNextArrow (element.Next));
				}
			}

			return result;
		}

		#endregion
		#region Attributes

		private Point gridLocation = new Point(-1, -1);
		private Point initLocation = new Point(-1, -1);
		private bool trueFalse;

        private ArrayList arrowElements = new ArrayList();
        private ArrayList virtualArrowElements = new ArrayList();
		private Array2D graphicGrid = null;

		private SpriteCollection sprites = new SpriteCollection();
		private SpriteCollection virtualSprites = new SpriteCollection();

		private bool visible = false;
		private bool enabled = false;

        private SizeMode sizeMode = SizeMode.Normal;

        private ArrayList elementsAdded = new ArrayList();
        private ArrayList elementsRemoved  = new ArrayList();
		private ArrayList arrowReplace = new ArrayList();

		#endregion

		/// <summary>
		/// Raises when the union surface changes.
		/// </summary>
		public event DiagramView.SurfaceChangedEvent SurfaceChanged;
		
	}
}
