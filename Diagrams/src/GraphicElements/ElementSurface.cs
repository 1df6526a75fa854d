/*
 * Shows one diagram grid cell as an SdlDotNet sprite. The cell is either empty, painted white with
 * a light border, or filled with the image of the element placed there. The sprite's size and
 * screen position come from the size mode and the grid location. It listens to the element's
 * ImageChanged event and redraws whenever that event fires, the element is swapped, or the size
 * mode changes.
 */
using SdlDotNet.Sprites;
using SdlDotNet;
using System.Drawing;
using Diagrams.Elements;

namespace Diagrams.GraphicElements
{
    class ElementSurface : Sprite
    {
        protected Point gridLocation;
        protected Element element;

        public Element Element
        {
            get
            {
                return element;
            }

            set
            {
                // The handler moves from the old element to the new one, so a cell never redraws
                // for an element it no longer shows.
                if (element != null)
                    element.ImageChanged -= new Element.ImageChangedEvent(element_ImageChanged);

                element = value;
               
                if (element != null)
                    element.ImageChanged += new Element.ImageChangedEvent(element_ImageChanged);

                UpdateSurface();
            }
        }

        public ElementSurface()
        { }

        public ElementSurface(Point gridLocation, SizeMode sizeMode)
        { 
            this.gridLocation = gridLocation;
            // ConfigureSurface must run first, because UpdateSurface draws on the Surface and
            // reads the Size that it sets.
            ConfigureSurface(sizeMode);
            UpdateSurface();
        }

        protected void element_ImageChanged(object sender)
        {
            UpdateSurface();
        }

        public void ChangeSizeMode(SizeMode sizeMode)
        {
            ConfigureSurface(sizeMode);
            UpdateSurface();
        }   

        public bool IsEmpty()
        {
            if (element == null)
                return true;
            else
                return false;
        }

        protected virtual void UpdateSurface()
        {
            Surface.Fill(Color.White);
            Surface.DrawBox(new Rectangle(0, 0, this.Size.Width - 1, this.Size.Height - 1), Color.FromArgb(235, 241, 255));

            if (element != null)
                Surface.Blit(element.GetImage(Diagram.GetSizeMode(this.Size)));
        }

        protected virtual void ConfigureSurface(SizeMode sizeMode)
        {
            this.Size = Diagram.GetSize(sizeMode);
            // Cells are laid out after a 10-pixel margin. For example, grid (2,1) with an 80x60
            // cell lands at (170, 70).
            this.Position = new Point(10 + gridLocation.X*this.Size.Width, 10 + gridLocation.Y*this.Size.Height);
            Surface = new SdlDotNet.Surface(this.Size.Width, this.Size.Height);
            // Violet pixels, such as the background of Conditional images, are not drawn when the
            // sprite is drawn.
            Surface.TransparentColor = Color.Violet;
            Surface.Transparent = true;
        }
    }
}
