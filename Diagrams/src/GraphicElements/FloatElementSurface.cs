/*
 * Draws an element as a semi-transparent sprite that follows a drag. Each move is computed from
 * the grid location the element had when the sprite was created, and the element's GridLocation is
 * updated at every step. The background is left transparent, so unlike the base cell only the
 * element itself is visible.
 */
using SdlDotNet.Sprites;
using SdlDotNet;
using System.Drawing;
using Diagrams.Elements;

namespace Diagrams.GraphicElements
{
    class FloatElementSurface : ElementSurface
    {
        /// <summary>
        /// The starting cell, fixed for the lifetime of the sprite.
        /// </summary>
        private Point initLocation;

        public bool Enabled
        {
            set
            {
                element.Enabled = value;
            }

        }
        
        public FloatElementSurface(Element element, SizeMode sizeMode)
        { 
            // The element is assigned and subscribed directly rather than through the Element
            // setter, so it must not be null.
            this.element = element;
            this.element.ImageChanged+= new Element.ImageChangedEvent(element_ImageChanged);
            this.initLocation = element.GridLocation;
            this.gridLocation = initLocation;
            ConfigureSurface(sizeMode);
            UpdateSurface();
        }

        public void ChangePosition(Point displacement)
        {
            // The displacement is measured from the starting cell, not added up step by step. A
            // start of (3,2) moved by (-1,4) gives (2,6).
            gridLocation = new Point(initLocation.X + displacement.X, initLocation.Y + displacement.Y);

            Position = new Point(10 + gridLocation.X * this.Size.Width, 10 + gridLocation.Y * this.Size.Height);

            element.GridLocation = gridLocation;
        }

        protected override void UpdateSurface()
        {
            // Violet is the transparent colour, so there is no white background or border, only
            // the element image.
            Surface.Fill(Color.Violet);
            Surface.Blit(element.GetImage(Diagram.GetSizeMode(this.Size)));
        }

        protected override void ConfigureSurface(SizeMode sizeMode)
        {
            this.Size = Diagram.GetSize(sizeMode);
            this.Position = new Point(10 + gridLocation.X * this.Size.Width, 10 + gridLocation.Y * this.Size.Height);
            Surface = new SdlDotNet.Surface(this.Size.Width, this.Size.Height);
            Surface.TransparentColor = Color.Violet;
            Surface.Transparent = true;
            this.AlphaBlending = true;
            // An alpha of 200 lets the cells under the dragged element show through slightly.
            this.Alpha = 200;
            
        }
    }
}
