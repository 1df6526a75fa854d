/*
 * Exercises the flowchart editor through its own operations: Load writes a .mwd file with a fixed
 * three-line header and opens it, while Insert and Link pick a tool and send mouse events to the
 * view's drawing control by reflection, without a shown window. At finds an element by grid cell,
 * so each test checks the Next and Prev links and the element count that the view's operations
 * leave behind. Draw builds the same start, module and end program, joined by two arrows, for most
 * tests.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Diagrams;
using Diagrams.Elements;
using SdlDotNet.Windows;
using Xunit;

namespace Tests
{
    public class DiagramTests
    {
        /// <summary>Writes a .mwd file of these lines and opens it as the program does.</summary>
        internal static Diagram Load(string name, params string[] lines)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Write(dir, name, lines);
            return new Diagram(dir, name, true);
        }

        internal static void Write(string dir, string name, params string[] lines)
        {
            Directory.CreateDirectory(dir);
            // The header gives a 10 by 8 grid. ASavedDiagramLoadsBackTheSame skips these three
            // lines when it compares the saved file.
            File.WriteAllLines(Path.Combine(dir, name + ".mwd"), new[] { "Version:1.0", "Name:" + name, "GridSize:10,8" }.Concat(lines));
        }

        static Element At(Diagram diagram, int x, int y)
        {
            // Returns null when no element sits in the cell, which several tests assert for
            // removed elements.
            return diagram.Elements.Cast<Element>().FirstOrDefault(e => e.GridLocation == new Point(x, y));
        }

        /// <summary>Moves or clicks the mouse at the centre of grid cell (i,j).</summary>
        static void Mouse(DiagramView view, string handler, int i, int j)
        {
            Size cell = Diagram.GetSize(view.SizeMode);
            // A 10-pixel margin comes before column 0, and the cell size depends on the view's
            // size mode, so after ChangeSizeMode the same cell maps to other pixels. With cells 50
            // wide, column 4 would be x = 10 + 200 + 25 = 235.
            MouseAt(view, handler, 10 + i * cell.Width + cell.Width / 2, 10 + j * cell.Height + cell.Height / 2);
        }

        /// <summary>Moves or clicks the mouse at pixel (x,y) of the surface.</summary>
        static void MouseAt(DiagramView view, string handler, int x, int y)
        {
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            // OnMouseMove, OnMouseClick and OnMouseDoubleClick are protected on Control, so they
            // are found by name and invoked on the view's private SurfaceControl, raising that
            // control's mouse events. An exception from the view comes back wrapped in
            // TargetInvocationException.
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Ui.Get<SurfaceControl>(view, "surface"), new object[] { e });
        }

        internal static void Insert(DiagramView view, Tool tool, int i, int j)
        {
            view.ChangeTool(tool);
            // The move precedes the click, as with a real mouse.
            Mouse(view, "OnMouseMove", i, j);
            Mouse(view, "OnMouseClick", i, j);
        }

        internal static void Link(DiagramView view, int i, int j, int toI, int toJ)
        {
            view.ChangeTool(Tool.Arrow);
            // A link is a click on the source cell, a move to the target and a click on it. An
            // arrow element appears in the cell between, as At(4,1) and At(4,3) show below.
            Mouse(view, "OnMouseClick", i, j);
            Mouse(view, "OnMouseMove", toI, toJ);
            Mouse(view, "OnMouseClick", toI, toJ);
        }

        /// <summary>Start (4,0) → module (4,2) → end (4,4), drawn with the tools.</summary>
        static DiagramView Draw(Diagram diagram)
        {
            // The new Diagram already holds the start at (4,0), which the first Link starts from.
            DiagramView view = new DiagramView(new Size(650, 450), diagram);
            Insert(view, Tool.Module, 4, 2);
            Insert(view, Tool.End, 4, 4);
            Link(view, 4, 0, 4, 2);
            Link(view, 4, 2, 4, 4);
            // Leaves Cursor selected, so later clicks select rather than insert.
            view.ChangeTool(Tool.Cursor);
            return view;
        }

        [Fact]
        public void DrawsAProgramWithTheTools()
        {
            Diagram diagram = new Diagram("Principal", new Size(10, 8));
            DiagramView view = Draw(diagram);
            // The loop adds seven elements: Draw's five plus seven make the 12 counted below.
            Insert(view, Tool.LoopFor, 6, 2);

            Element module = At(diagram, 4, 2), end = At(diagram, 4, 4);
            Assert.Same(At(diagram, 4, 1), diagram.Start.Next);
            Assert.Same(module, diagram.Start.Next.Next);
            Assert.Same(At(diagram, 4, 3), module.Next);
            Assert.Same(end, module.Next.Next);
            Assert.Equal(new object[] { module.Next }, end.Prev.ToArray());
            Assert.Equal(12, diagram.Elements.Count);

            // After the grid grows and the cells get bigger, a click on cell (4,2) must still hit
            // the module, so Mouse and the view must agree on the new geometry.
            view.ChangeGridSize(new Size(12, 9));
            view.ChangeSizeMode(SizeMode.Big);
            Mouse(view, "OnMouseClick", 4, 2);
            Assert.True(module.Selected);
            Assert.Equal(new Size(12, 9), diagram.GridSize);
        }

        [Fact]
        public void AConditionalLinkAsksForTheBranch()
        {
            // OK closes with Yes rather than OK, and OptionSelect reports the branch chosen.
            ConditionalForm form = new ConditionalForm(true);
            Ui.Click(Ui.Get<RadioButton>(form, "rbFalse"));
            Ui.Click(Ui.Get<Button>(form, "bOK"));
            Assert.False(form.OptionSelect);
            Assert.Equal(DialogResult.Yes, form.DialogResult);
        }

        [Fact]
        public void PastesACopyLinkedAmongItsOwnElements()
        {
            Diagram diagram = new Diagram("Principal", new Size(10, 8));
            DiagramView view = Draw(diagram);
            foreach (Point p in new[] { new Point(4, 2), new Point(4, 3), new Point(4, 4) })
                At(diagram, p.X, p.Y).Selected = true;
            view.ChangeDiagram(diagram);
            view.CopyElementsSelected();
            view.PasteClipboardElements();
            Mouse(view, "OnMouseMove", 6, 2);
            // The paste follows the pointer and is placed by the click. The copied module lands at
            // (6,2), with its arrow and end below it.
            Mouse(view, "OnMouseClick", 6, 2);

            Element module = At(diagram, 6, 2), arrow = At(diagram, 6, 3), end = At(diagram, 6, 4);
            // The arrow into the original module was not selected, so the copy's module has no
            // predecessor while the original keeps its links. Draw's 5 plus 3 copied make 8.
            Assert.Empty(module.Prev);
            Assert.Same(arrow, module.Next);
            Assert.Same(end, arrow.Next);
            Assert.Equal(new object[] { arrow }, end.Prev.ToArray());
            Assert.Same(At(diagram, 4, 3), At(diagram, 4, 2).Next);
            Assert.Equal(8, diagram.Elements.Count);
        }

        [Fact]
        public void DoubleClicksOnTheMarginOrOnAnArrowOpenNothing()
        {
            Diagram diagram = new Diagram("Principal", new Size(10, 8));
            DiagramView view = Draw(diagram);
            // x = 5 lies inside the 10-pixel margin, so no cell is hit.
            MouseAt(view, "OnMouseDoubleClick", 5, 100);
            view.ChangeTool(Tool.Arrow);
            MouseAt(view, "OnMouseDoubleClick", 5, 100);
            // The tool field is read by name. The double-click leaves the view on Cursor even
            // though Arrow was chosen before it.
            Assert.Equal(Tool.Cursor, Ui.Get<Tool>(view, "tool"));

            view.ChangeTool(Tool.Arrow);
            // (4,1) holds the arrow from the start.
            Mouse(view, "OnMouseDoubleClick", 4, 1);
            Assert.Equal(Tool.Cursor, Ui.Get<Tool>(view, "tool"));
        }

        [Fact]
        public void TheCursorToolCallsOffAPaste()
        {
            Diagram diagram = new Diagram("Principal", new Size(10, 8));
            DiagramView view = Draw(diagram);
            Mouse(view, "OnMouseClick", 4, 2);
            view.CopyElementsSelected();
            view.PasteClipboardElements();
            // Choosing Cursor while a paste is pending drops it, so the click at (6,2) places
            // nothing and the count stays at Draw's 5.
            view.ChangeTool(Tool.Cursor);
            Mouse(view, "OnMouseMove", 6, 2);
            Mouse(view, "OnMouseClick", 6, 2);

            Assert.Null(At(diagram, 6, 2));
            Assert.Equal(5, diagram.Elements.Count);
        }

        [Fact]
        public void DisconnectAndDeleteLeaveTheLinksConsistent()
        {
            Diagram diagram = new Diagram("Principal", new Size(10, 8));
            DiagramView view = Draw(diagram);
            Element module = At(diagram, 4, 2), end = At(diagram, 4, 4);
            module.Selected = At(diagram, 4, 3).Selected = end.Selected = true;
            view.ChangeDiagram(diagram);
            // Disconnecting removes the arrow at (4,3) between the selected module and end, and
            // clears both sides of that link.
            view.DisconnectElements();
            Assert.Null(module.Next);
            Assert.Empty(end.Prev);
            Assert.Null(At(diagram, 4, 3));

            Mouse(view, "OnMouseClick", 4, 2);
            // Deleting the module also removes the arrow at (4,1) leading into it, so of the four
            // elements only the start and the end remain.
            view.DeleteElementsSelected();
            Assert.Null(diagram.Start.Next);
            Assert.Equal(new object[] { diagram.Start, end }, diagram.Elements.ToArray());
        }

        [Fact]
        public void AModuleDroppedOnAnArrowWithNoSuccessorTakesItsPlace()
        {
            Diagram diagram = Load("Rutina1", "Start:4,0:null", "Arrow:4,1", "Link:4,0:4,1");
            DiagramView view = new DiagramView(new Size(650, 450), diagram);
            // The module dropped on the arrow's cell replaces the arrow, so the start links
            // straight to it and the count stays at 2.
            Insert(view, Tool.Module, 4, 1);

            Element module = At(diagram, 4, 1);
            Assert.Equal(ElementType.Module, module.Type);
            Assert.Same(module, diagram.Start.Next);
            Assert.Null(module.Next);
            Assert.Equal(2, diagram.Elements.Count);
        }

        [Fact]
        public void ASavedDiagramLoadsBackTheSame()
        {
            string[] lines = { "Start:4,0:null", "Conditional:4,1:Infrared;Yes,No", "Module:4,2:null", "Arrow:5,1", "End:5,2", "Conditional:7,7:null", "Module:8,7:Pause;constant,5",
                "Link:4,0:4,1", "Link:4,1:null:5,1", "Link:5,1:5,2", "Link:8,7:4,2" };
            Diagram diagram = Load("Rutina1", lines);
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            diagram.SaveDiagram(dir);
            // Skip(3) drops the header, so the element and link lines must come back in the order
            // loaded, with null fields and property texts unchanged.
            Assert.Equal(lines, File.ReadAllLines(Path.Combine(dir, "Rutina1.mwd")).Skip(3));
        }
    }
}
