/*
 * Checks that clicking a tool's picture in the tool box built by the main form raises
 * ToolSelectedChanged with that tool, capturing each reported tool.
 */
using System.Windows.Forms;
using Diagrams;
using MoWayGui;
using MoWayGui.Boxes;
using Xunit;

namespace Tests
{
    public class ToolsBoxTests
    {
        [Fact]
        public void ReportsTheToolTheUserPicks()
        {
            ToolsBox box = Ui.Get<ToolsBox>(new MainForm(), "toolsBox");
            // Starts at Cursor, so each assertion passes only if the click's event replaced the
            // value.
            Tool picked = Tool.Cursor;
            box.ToolSelectedChanged += delegate(object sender, Tool tool) { picked = tool; };

            Ui.Click(Ui.Get<PictureBox>(box, "pbConditional"));
            Assert.Equal(Tool.Conditional, picked);
            Ui.Click(Ui.Get<PictureBox>(box, "pbFor"));
            Assert.Equal(Tool.LoopFor, picked);
        }
    }
}
