/*
 * Defines the terminal flowchart element, which only receives links: every member about an
 * outgoing link or about properties throws, so callers must check Type for ElementType.End before
 * touching them. GetImage composes the cell picture from the element's status and its prev list.
 * It draws one incoming arrow per predecessor through DrawInArrow and WhereIsPrev, then places the
 * status image from the Diagrams.ElementImages resources on top. ElementData writes the grid
 * location as text, and GetClone duplicates the location, status and prev links.
 */
using System;
using System.Collections;
using System.Drawing;

using System.Resources;
using SdlDotNet;

namespace Diagrams.Elements
{
	internal class End : Element
	{
		#region Properties[Public]

		public override ElementType Type
		{
			get
			{
				return ElementType.End;
			}
		}

		/// <summary>
		/// End element has no Next element.
		/// </summary>
		public override Element Next
		{
			get
			{
				// Throwing rather than returning null means code that walks Next links has to stop
				// at End elements by checking their type.
				throw new Exception("This property cann't be called");
			}

			set
			{
				throw new Exception("This property cann't be called");
			}
		}

		public override string ElementData
		{
			get
			{
				// For an element at grid cell (3, 5) this yields "End:3,5".
				return "End:" + gridLocation.X + "," + gridLocation.Y;
			}
		}

		/// <summary>
		/// End element has no properties to be defined.
		/// </summary>
		public override bool PropertiesDefined
		{
			get
			{
				throw new Exception("This property cann't be called");
			}
		}

		#endregion
		#region Constructors

		public End(Point position) : base(position)
		{
		}

		public End(Point position, bool enabled) : base(position, enabled)
		{
		}

		#endregion
		#region Methods[Public]

		/// <summary>
		/// End element has no Next element.
		/// </summary>
		public override bool MoreThan1Prev()
		{
			throw new Exception("This methods cann't be called");
		}
		/// <summary>
		/// End element has no Next element.
		/// </summary>
		public override void RemoveNext(Element removeElement)
		{
			throw new Exception("This methods cann't be called");
		}

		/// <summary>
		/// End element has no Next element.
		/// </summary>
		public override void UpdateNextReference(Element removeElement, Element addElement)
		{
			throw new Exception ("This event cann't be called");
		}
		/// <summary>
        /// Gets an image of the element in the given size mode.
		/// </summary>
		public override Surface GetImage(SizeMode sizeMode)
		{
			ResourceManager resourceManager = new ResourceManager("Diagrams.ElementImages", typeof(Conditional).Assembly);

			Size size = Diagram.GetSize(sizeMode);

			Surface surface = new Surface(size.Width, size.Height);
			surface.Fill(Color.Violet);
			surface.DrawBox(new Rectangle(0, 0, size.Width - 1, size.Height - 1), Color.FromArgb(235, 241, 255));

			// Arrows are drawn before the status image is blitted, so the image covers them
			// wherever the two overlap.
			foreach (Element element in prev)
			{
				// When this element is selected, an incoming arrow is highlighted only if its
				// source element is selected too; in every other status each arrow simply takes
				// this element's own status.
				if (status == ElementStatus.Selected)
				{
					if (element.Selected)
						DrawInArrow(surface, ElementStatus.Selected, sizeMode, WhereIsPrev(this, element));
					else
						DrawInArrow(surface, ElementStatus.Normal, sizeMode, WhereIsPrev(this, element));
				}
				else
				{
					DrawInArrow(surface, status, sizeMode, WhereIsPrev(this, element));
				}
			}

			Surface elementImage = null;

			switch (status)
			{
				case ElementStatus.Normal:
					// The resource key joins the name, size mode and status; for example,
					// SizeMode.Small with Normal status gives "EndSmallNormal".
					elementImage = new Surface(new System.Drawing.Bitmap((System.Drawing.Image) resourceManager.GetObject("End" + sizeMode.ToString() + "Normal")));
					break;

				case ElementStatus.Selected:
					elementImage = new Surface(new System.Drawing.Bitmap((System.Drawing.Image)resourceManager.GetObject("End" + sizeMode.ToString() + "Selected")));
					break;

				case ElementStatus.Enabled:
					elementImage = new Surface(new System.Drawing.Bitmap((System.Drawing.Image)resourceManager.GetObject("End"+ sizeMode.ToString() + "Enabled")));
					break;

				case ElementStatus.Disabled:
					elementImage = new Surface(new System.Drawing.Bitmap((System.Drawing.Image)resourceManager.GetObject("End" + sizeMode.ToString() + "Disabled")));
					break;
			}

			// The status image is placed at a fixed offset for each size mode, inside the surface
			// whose size comes from Diagram.GetSize.
			switch (sizeMode)
			{
				case SizeMode.Small:
					surface.Blit(elementImage, new Point(13, 8));
					break;

				case SizeMode.Normal:
					surface.Blit(elementImage, new Point(27, 17));
					break;

				case SizeMode.Big:
					surface.Blit(elementImage, new Point(40, 25));
					break;
			}

			return surface;
		}
		/// <summary>
		/// Gets a copy of the element.
		/// </summary>
		public override Element GetClone()
		{
			End clone = new End(gridLocation);
			clone.status = status;
			// A new list holds the same predecessor objects, so later changes to the clone's prev
			// list leave this element's list alone, while the predecessors themselves stay shared.
			clone.prev = new ArrayList();
			clone.prev.AddRange(prev);
			return clone;
		}
		#endregion
		#region Methods[Private]

		private void DrawInArrow(Surface s, ElementStatus status, SizeMode sizeMode, Side side)
		{
			// Normal, or any status not listed below, keeps arrowColors[0]; Selected, Enabled and
			// Disabled use indices 1, 2 and 3.
			Color arrowColor = arrowColors[0];
			switch (status)
			{
				case ElementStatus.Selected:
					arrowColor = arrowColors[1];
					break;

				case ElementStatus.Enabled:
					arrowColor = arrowColors[2];
					break;

				case ElementStatus.Disabled:
					arrowColor = arrowColors[3];
					break;
			}

			// Each case draws a straight bar that starts at the edge of the given side, for
			// example x 0 to 9 for Small Left, and runs inward. The head is then drawn by the
			// matching Draw*Arrow helper with a coordinate specific to that size.
			switch (sizeMode)
			{
				case SizeMode.Small:
					switch (side)
					{
						case Side.Left:
							s.DrawFilledBox(new SdlDotNet.Box(0, 14, 9, 15), arrowColor);
							DrawLeftArrow(s, arrowColor, sizeMode, 12);
							break;

						case Side.Right:
							s.DrawFilledBox(new SdlDotNet.Box(30, 14, 39, 15), arrowColor);
							DrawRightArrow(s, arrowColor, sizeMode, 27);
							break;

						case Side.Top:
							s.DrawFilledBox(new SdlDotNet.Box(19, 0, 20, 4), arrowColor);
							DrawTopArrow(s, arrowColor, sizeMode, 7);
							break;

						case Side.Bottom:
							s.DrawFilledBox(new SdlDotNet.Box(19, 25, 20, 29), arrowColor);
							DrawBottomArrow(s, arrowColor, sizeMode, 22);
							break;
					}
					break;
				case SizeMode.Normal:
					switch (side)
					{
						case Side.Left:
							s.DrawFilledBox(new SdlDotNet.Box(0, 28, 21, 31), arrowColor);
							DrawLeftArrow(s, arrowColor, sizeMode, 26);
							break;

						case Side.Right:
							s.DrawFilledBox(new SdlDotNet.Box(58, 28, 79, 31), arrowColor);
							DrawRightArrow(s, arrowColor, sizeMode, 53);
							break;

						case Side.Top:
							s.DrawFilledBox(new SdlDotNet.Box(38, 0, 41, 11), arrowColor);
							DrawTopArrow(s, arrowColor, sizeMode, 16);
							break;

						case Side.Bottom:
							s.DrawFilledBox(new SdlDotNet.Box(38, 48, 41, 59), arrowColor);
							DrawBottomArrow(s, arrowColor, sizeMode, 43);
							break;
					}
					break;
				case SizeMode.Big:
					switch (side)
					{
						case Side.Left:
							s.DrawFilledBox(new SdlDotNet.Box(0, 42, 32, 47), arrowColor);
							DrawLeftArrow(s, arrowColor, sizeMode, 39);
							break;

						case Side.Right:
							s.DrawFilledBox(new SdlDotNet.Box(87, 42, 119, 47), arrowColor);
							DrawRightArrow(s, arrowColor, sizeMode, 80);
							break;

						case Side.Top:
							s.DrawFilledBox(new SdlDotNet.Box(57, 0, 62, 17), arrowColor);
							DrawTopArrow(s, arrowColor, sizeMode, 24);
							break;

						case Side.Bottom:
							s.DrawFilledBox(new SdlDotNet.Box(57, 72, 62, 89), arrowColor);
							DrawBottomArrow(s, arrowColor, sizeMode, 65);
							break;
					}
					break;
			}
		}

		#endregion
	}
}
