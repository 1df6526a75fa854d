/*
 * Previews a picked group of diagram elements as floating sprites over a grid and commits them
 * into the grid's cells. A caller sets the grid and the elements first, then feeds grid positions
 * to ChangePosition. ChangePosition moves the sprites, checks whether every target cell can take
 * its element, dims or undims the sprites, and shows or hides the preview, raising SurfaceChanged
 * on each visible change. InsertElements then writes the elements into their cells, and lets a
 * single module replace an arrow by relinking the arrow's neighbours. Added and replaced elements
 * build up until ElementsAdded and ElementsRemoved are read, and each read empties its list.
 */
using System;
using System.Collections;
using System.Drawing;

using SdlDotNet;
using SdlDotNet.Sprites;

using Diagrams.GraphicElements;
using Diagrams.Elements;
using Diagrams.Collections;

namespace Diagrams.Managements
{
    internal class InsertManager
    {
        /// <summary>
        /// (-1,-1) means no position yet. The Change methods reset to it so the next real position
        /// always counts as a move and redraws the preview.
        /// </summary>
        System.Drawing.Point displacement = new Point(-1, -1);
        ArrayList elements = null;
        ArrayList elementsAdded = new ArrayList();
        ArrayList elementsRemoved = new ArrayList();
        /// <summary>
        /// Width and height of the block the pick covers, from (0,0) to its largest X and Y;
        /// ChangeElements sets it.
        /// </summary>
        Size elementsSpace;
        Array2D graphicGrid = null;
        SpriteCollection sprites = new SpriteCollection();
        public SpriteCollection Sprites
        {
            // While hidden, callers get a fresh empty collection, so nothing is drawn, but the
            // real sprites are kept for when the preview shows again.
            get { if (visible) return sprites; else return new SpriteCollection(); }
        }
        bool visible = false;
        public bool Visible
        {
            // Only hiding takes effect. Setting true is ignored, because only ChangePosition shows
            // the preview, once it has a fitting position.
            set
            {
                if (visible && !value)
                {
                    visible = false;
                    if (SurfaceChanged != null) SurfaceChanged(this);
                }
            }
        }
        bool enabled = true;
        public bool Enabled
        {
            get { return enabled; }
        }
        SizeMode sizeMode = SizeMode.Normal;

        public ArrayList ElementsAdded
        {
            get
            {
                // Read-and-reset: each read returns what was added since the last read and starts
                // a new list, so a second read in a row returns an empty list.
                ArrayList result = elementsAdded;
                elementsAdded = new ArrayList();
                return result;
            }
        }
        public ArrayList ElementsRemoved
        {
            get
            {
                ArrayList result = elementsRemoved;
                elementsRemoved = new ArrayList();
                return result;
            }
        }

        /// <summary>
        /// Raised when the preview is shown, hidden, moved, dimmed or emptied, so the view can
        /// redraw.
        /// </summary>
        public event DiagramView.SurfaceChangedEvent SurfaceChanged;

        public InsertManager()
        {
        }

        public void ChangeGraphicGrid(Array2D graphicGrid)
        {
            this.graphicGrid = graphicGrid;
            displacement = new Point(-1, -1);
        }
        public void ChangeSizeMode(SizeMode sizeMode)
        {
            displacement = new Point(-1, -1);
            this.sizeMode = sizeMode;
            // Existing sprites take the new size mode without being rebuilt.
            foreach (FloatElementSurface surface in sprites)
                surface.ChangeSizeMode(sizeMode);
        }
        public void ChangeElements(ArrayList elements)
        {
            int colums = 0, rows = 0;
            displacement = new Point(-1, -1);
            // The new sprites start placeable, so the next blocked position dims them.
            enabled = true;
            sprites.Clear();
            // The list is kept by reference, not copied, so when InsertElements clears it the
            // caller's list is emptied too.
            this.elements = elements;
            FloatElementSurface surface;
            foreach (Element element in this.elements)
            {
                if (element.GridLocation.X > colums) colums = element.GridLocation.X;
                if (element.GridLocation.Y > rows) rows = element.GridLocation.Y;
                surface = new FloatElementSurface(element, sizeMode);
                sprites.Add(surface);
            }
            // Example: elements at (0,0) and (2,1) give a 3-by-2 size.
            elementsSpace = new Size(colums + 1, rows + 1);
        }
        public void ChangePosition(Point gridPosition)
        {
            // An X of -1 means no grid position, which hides the preview. graphicGrid must be set
            // before any other X arrives.
            if (gridPosition.X != -1)
            {
                // The whole block must fit. With a 3-by-2 block on a 10-column grid, X can go up
                // to 7, since 7 + 3 <= 10.
                if (gridPosition.X + elementsSpace.Width <= graphicGrid.Colums &&
                    gridPosition.Y + elementsSpace.Height <= graphicGrid.Rows)
                {
                    // If the position has not changed, the move and the check are skipped, and the
                    // preview is only shown again if it was hidden.
                    if (displacement != gridPosition)
                    {
                        displacement = gridPosition;
                        foreach (object sprite in sprites)
                        {
                            FloatElementSurface floatSurface = (FloatElementSurface)sprite;
                            floatSurface.ChangePosition(displacement);
                        }
                        if (CheckInsertElements())
                        {
                            // Sprites are updated only when the placeable state flips, not on
                            // every move.
                            if (!enabled)
                            {
                                enabled = true;
                                foreach (object sprite in sprites)
                                {
                                    FloatElementSurface floatSurface = (FloatElementSurface)sprite;
                                    floatSurface.Enabled = true;
                                }
                            }
                        }
                        else
                        {
                            if (enabled)
                            {
                                enabled = false;
                                foreach (object sprite in sprites)
                                {
                                    FloatElementSurface floatSurface = (FloatElementSurface)sprite;
                                    floatSurface.Enabled = false;
                                }
                            }
                        }
                        visible = true;
                        if (SurfaceChanged != null) SurfaceChanged(this);
                    }
                    else
                    {
                        if (!visible)
                        {
                            visible = true;
                            if (SurfaceChanged != null) SurfaceChanged(this);
                        }
                    }
                }
                else
                {
                    if (visible)
                    {
                        visible = false;
                        if (SurfaceChanged != null) SurfaceChanged(this);
                    }
                }
            }
            else if (visible)
            {
                visible = false;
                if (SurfaceChanged != null) SurfaceChanged(this);
            }
        }
        /// <summary>
        /// Returns false and changes nothing while the last checked position was blocked or the
        /// preview is hidden; after success the pick and preview are empty.
        /// </summary>
        public bool InsertElements(Point gridLocation)
        {
            // enabled holds the result of the check at the last position ChangePosition moved to.
            if (enabled && visible)
            {
                // A lone module may also land on a cell holding an arrow. Any other pick needs all
                // of its cells empty.
                if (elements.Count == 1 && ((Element)elements[0]).Type == ElementType.Module)
                {
                    Element element = (Element)elements[0];
                    ElementSurface elementSurface = (ElementSurface)graphicGrid[element.GridLocation.X, element.GridLocation.Y];
                    if (elementSurface.IsEmpty())
                    {
                        element.Selected = false;
                        elementsAdded.Add(element);
                        elementSurface.Element = element;
                        elements.Clear();
                        sprites.Clear();
                        if (SurfaceChanged != null) SurfaceChanged(this);
                        return true;
                    }
                    else
                    {
                        // Replacing an arrow: every predecessor is linked to the module and
                        // repointed from the arrow, then the arrow's successor, if it has one, is
                        // repointed, before the cell swaps its element.
                        foreach (Element prev in ((Arrow)elementSurface.Element).Prev)
                        {
                            element.AddPrev(prev);
                            prev.UpdateNextReference(elementSurface.Element, element);
                        }
                        element.Next = elementSurface.Element.Next;
                        if (element.Next != null)
                            elementSurface.Element.Next.UpdatePrevReference(elementSurface.Element, element);
                        element.Selected = false;
                        elementsAdded.Add(element);
                        // The arrow is reported as removed because its cell now holds the module.
                        elementsRemoved.Add(elementSurface.Element);
                        elementSurface.Element = element;
                        elements.Clear();
                        sprites.Clear();
                        if (SurfaceChanged != null) SurfaceChanged(this);
                        return true;
                    }

                }
                else
                {
                    // Each element goes into the cell at its own GridLocation. No prev or next
                    // links are changed in this branch.
                    foreach (Element element in elements)
                    {
                        element.Selected = false;
                        elementsAdded.Add(element);
                        ((ElementSurface)graphicGrid[element.GridLocation.X, element.GridLocation.Y]).Element = element;
                    }
                    elements.Clear();
                    sprites.Clear();
                    if (SurfaceChanged != null) SurfaceChanged(this);
                    return true;
                }

            }
            else
                return false;
        }

        bool CheckInsertElements()
        {
            // Uses the same two cases as InsertElements, so a position accepted here is one
            // InsertElements can handle.
            if (elements.Count == 1 && ((Element)elements[0]).Type == ElementType.Module)
            {
                Element element = (Element)elements[0];
                ElementSurface elementSurface = (ElementSurface)graphicGrid[element.GridLocation.X, element.GridLocation.Y];
                // The Arrow cast in InsertElements relies on this: a non-empty cell passes only if
                // it holds an arrow.
                if (elementSurface.IsEmpty() || elementSurface.Element.Type == ElementType.Arrow) return true;
                else return false;
            }
            else
            {
                // One occupied cell rejects the whole pick. An empty pick passes.
                foreach (Element element in elements)
                    if (!((ElementSurface)graphicGrid[element.GridLocation.X, element.GridLocation.Y]).IsEmpty())
                        return false;
                return true;
            }
        }
    }
}
