/*
 * Tracks which diagram elements are selected and keeps that list in step with each element's
 * Selected flag. ChangeGraphicGrid has to run first: it stores the grid that ChangeSelection reads
 * clicked cells from and rebuilds the list from the elements' flags. ChangeSelection and
 * DeselectAll change both the flags and the list, then raise SurfaceChanged and
 * ElementsSelectedChanged so listeners can redraw and read the new selection. In Ctrl mode the
 * private Verify methods follow the clicked element's outgoing and incoming connections, adding or
 * dropping the arrows whose ends match the current selection.
 */
using System;
using System.Collections.Generic;
using Diagrams.GraphicElements;
using System.Runtime.InteropServices;
using Diagrams.Elements;
using System.Collections;
using Diagrams.Collections;
using SdlDotNet;
using System.Drawing;
using System.Windows.Forms;

namespace Diagrams.Managements
{
    /// <summary>
    /// Keeps the list of selected elements in step with their Selected flags and adds or removes
    /// the connecting arrows whose both ends are selected.
    /// </summary>
    class SelectManager
    {
        /// <summary>
        /// Holds ordinary elements and arrows alike; arrows get in only through VerifyNextSelected
        /// and VerifyPrevSelected, never by a direct click.
        /// </summary>
        private ArrayList elementsSelected = new ArrayList();
        /// <summary>
        /// Stays null until ChangeGraphicGrid runs; ChangeSelection indexes it by grid location and
        /// casts each cell to ElementSurface.
        /// </summary>
        private Array2D graphicGrid = null;
        private ArrayList elementsRemoved = new ArrayList();

        /// <summary>
        /// Returns the live list, not a copy, so callers see later changes; the same object is
        /// passed with ElementsSelectedChanged.
        /// </summary>
        public ArrayList ElementsSelected
        { 
            get
            {
                return elementsSelected;
            }
        }

        public int NumberOfElementsSelected
        {
            get
            {
                return elementsSelected.Count;
            }
        }

        /// <summary>
        /// Reading returns the collected list and starts a new one, so each removal batch is handed
        /// out only once.
        /// </summary>
        public ArrayList ElementsRemoved
        {
            get
            {
                ArrayList el = elementsRemoved;
                elementsRemoved = new ArrayList();

                return el;
            }
        }

        /// <summary>
        /// Both events are checked for null before every raise, since there may be no subscribers.
        /// </summary>
        public event DiagramView.SurfaceChangedEvent SurfaceChanged;
        public event DiagramView.ElementsSelectedChangedEvent ElementsSelectedChanged;


        public SelectManager()
        { }

        /// <summary>
        /// The selection is rebuilt from the elements' own Selected flags rather than kept from the
        /// previous grid.
        /// </summary>
        public void ChangeGraphicGrid(Array2D graphicGrid, ArrayList elements)
        {
            this.graphicGrid = graphicGrid;

            elementsSelected.Clear();

            foreach (Element element in elements)
                if (element.Selected)
                    elementsSelected.Add(element);
        }

        public void ChangeSelection(Point gridLocation)
        {
            // An X of -1 means the point is outside the grid, and nothing changes.
            if (gridLocation.X != -1)
            {
                
                Element element, switchSelected;
          
              // Clicking an empty cell or an arrow clears the selection; arrows are only selected
              // together with their ends.
              if (((ElementSurface)graphicGrid[gridLocation.X, gridLocation.Y]).IsEmpty() || ((ElementSurface)graphicGrid[gridLocation.X, gridLocation.Y]).Element.Type == ElementType.Arrow)
              {
                  // Events fire only when something was selected, so clicking empty space with an
                  // empty selection raises nothing.
                  if (elementsSelected.Count > 0)
                  {
                      // Flags are cleared before the list, so no element keeps Selected set after
                      // it leaves the list.
                      foreach (object o in elementsSelected)
                      {
                          element = (Element)o;
                          element.Selected = false;
                      }
                      elementsSelected.Clear();

                      if (SurfaceChanged != null)
                          SurfaceChanged(this);

                      if (ElementsSelectedChanged != null)
                          ElementsSelectedChanged(this, elementsSelected);
                  }
              }
              else
                {
                    // At this point the cell is known to hold an element that is not an arrow.
                    switchSelected = ((ElementSurface)graphicGrid[gridLocation.X, gridLocation.Y]).Element;

                    // Holding Ctrl down switches to toggle mode.
                    if ((Control.ModifierKeys & Keys.Control) != 0)
                    {
                        // When toggling on, the element is flagged and added before the checks, so
                        // the arrow tests get a list that already contains it. Example: A is
                        // selected and its Next is an arrow to B; Ctrl-clicking B makes
                        // VerifyPrevSelected find that arrow in B.Prev, and IsPrevSelected decides
                        // whether it joins the list. Toggling off happens only when the list holds
                        // more than one item, so the last selected item stays selected.
                        if (switchSelected.Selected == false )
                        {
                            switchSelected.Selected = true;
                            elementsSelected.Add(switchSelected); 

                            VerifyNextSelected(switchSelected);
                            VerifyPrevSelected(switchSelected);
                        }
                        else
                            if (elementsSelected.Count > 1)
                            {
                                switchSelected.Selected = false;
                                elementsSelected.Remove(switchSelected);

                                 // Arrows are checked after the selection list is updated, because
                                 // the checks look at that list to decide whether both ends are
                                 // selected.
                                 VerifyNextUnselected(switchSelected);
                                 VerifyPrevUnselected(switchSelected);
                            }

                        // Raised after every Ctrl-click on an element, even when the click changed
                        // nothing.
                        if (SurfaceChanged != null)
                            SurfaceChanged(this);

                        if (ElementsSelectedChanged != null)
                            ElementsSelectedChanged(this, elementsSelected);
                        
                    }
                    else
                    {
                        // A plain click replaces the whole selection, arrows included, with the
                        // clicked element alone; no arrows are re-examined here.
                        foreach (object o in elementsSelected)
                        {
                            element = (Element)o;
                            element.Selected = false;
                        }
                        elementsSelected.Clear();

                        switchSelected.Selected = true;
                        elementsSelected.Add(switchSelected);

                        if (SurfaceChanged != null)
                            SurfaceChanged(this);

                        if (ElementsSelectedChanged != null)
                            ElementsSelectedChanged(this, elementsSelected);    
                    }
              }
            }
        }

        /// <summary>
        /// Same clearing as a click on an empty cell, but it needs no grid location.
        /// </summary>
        public void DeselectAll()
        {
            if (elementsSelected.Count > 0)
            {
                foreach (Element element in elementsSelected)
                    element.Selected = false;

                elementsSelected.Clear();

                if (SurfaceChanged != null)
                    SurfaceChanged(this);

                if (ElementsSelectedChanged != null)
                    ElementsSelectedChanged(this, elementsSelected);
            }
        }

        /// <summary>
        /// An outgoing arrow is added when its far end is also selected; IsNextSelected sets the
        /// arrow's own Selected flag.
        /// </summary>
        private void VerifyNextSelected(Element element)
        {
            // Only Start, Module and Conditional are examined; a Conditional is read through
            // NextTrue and NextFalse because its Next accessor throws.
            switch (element.Type)
            {
                case ElementType.Start:
                case ElementType.Module:
                    // The !Selected guard keeps an arrow that is already selected from being added
                    // a second time.
                    if (element.Next != null && element.Next.Type == ElementType.Arrow && !element.Next.Selected)
                        if (((Arrow)element.Next).IsNextSelected(elementsSelected))
                            elementsSelected.Add(element.Next);
                    break;
                case ElementType.Conditional:
                    // Each exit is tested on its own, so both outgoing arrows of a Conditional can
                    // join in one call.
                    if (((Conditional)element).NextTrue != null && ((Conditional)element).NextTrue.Type == ElementType.Arrow && !((Conditional)element).NextTrue.Selected)
                        if (((Arrow)((Conditional)element).NextTrue).IsNextSelected(elementsSelected))
                            elementsSelected.Add(((Conditional)element).NextTrue);

                    if (((Conditional)element).NextFalse != null && ((Conditional)element).NextFalse.Type == ElementType.Arrow && !((Conditional)element).NextFalse.Selected)
                        if (((Arrow)((Conditional)element).NextFalse).IsNextSelected(elementsSelected))
                            elementsSelected.Add(((Conditional)element).NextFalse);
                    break;
            }
        }
          
        /// <summary>
        /// Mirror of VerifyNextSelected: a selected outgoing arrow is dropped from the list when
        /// IsNextUnselected, given the updated list, returns true.
        /// </summary>
        private void VerifyNextUnselected(Element element)
        {
            switch (element.Type)
            {
                case ElementType.Start:
                case ElementType.Module:
                    // Only arrows that are still selected are passed to IsNextUnselected, so an
                    // arrow already out of the list is never removed twice.
                    if (element.Next != null && element.Next.Type == ElementType.Arrow && element.Next.Selected)
                        if (((Arrow)element.Next).IsNextUnselected(elementsSelected))
                            elementsSelected.Remove(element.Next);
                    break;
                case ElementType.Conditional:
                    // As on the selecting side, the true and false exits are checked separately.
                    if (((Conditional)element).NextTrue != null && ((Conditional)element).NextTrue.Type == ElementType.Arrow && ((Conditional)element).NextTrue.Selected)
                        if (((Arrow)((Conditional)element).NextTrue).IsNextUnselected(elementsSelected))
                            elementsSelected.Remove(((Conditional)element).NextTrue);

                    if (((Conditional)element).NextFalse != null && ((Conditional)element).NextFalse.Type == ElementType.Arrow && ((Conditional)element).NextFalse.Selected)
                        if (((Arrow)((Conditional)element).NextFalse).IsNextUnselected(elementsSelected))
                            elementsSelected.Remove(((Conditional)element).NextFalse);
                    break;
            }
        }

        /// <summary>
        /// Start elements have no incoming arrows, so they are skipped.
        /// </summary>
        private void VerifyPrevSelected(Element element)
        {
            if (element.Type != ElementType.Start)
            {
                // Prev can mix arrows and other elements; only arrows that are not yet selected
                // are handed to IsPrevSelected.
                foreach (Element prev in element.Prev)
                {
                    if (prev.Type == ElementType.Arrow && !prev.Selected)
                        if (((Arrow)prev).IsPrevSelected(elementsSelected))
                            elementsSelected.Add(prev);
                }
            }
        }

        /// <summary>
        /// Incoming-side mirror of VerifyPrevSelected; Start elements are skipped because they have
        /// no incoming arrows.
        /// </summary>
        private void VerifyPrevUnselected(Element element)
        {
            if (element.Type != ElementType.Start)
            {
                foreach (Element prev in element.Prev)
                {
                    // Only selected arrows are checked, which matches what the Selected guards on
                    // the adding side put into the list.
                    if (prev.Type == ElementType.Arrow && prev.Selected )
                        if (((Arrow)prev).IsPrevUnselected(elementsSelected))
                            elementsSelected.Remove(prev);
                }
            }
        }
    }
}
