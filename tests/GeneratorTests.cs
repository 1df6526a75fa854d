/*
 * Checks the code generator in two steps: the errors and warnings CheckDiagram lists for small
 * diagrams, and the labels, jumps and calls GenerateCode emits for a main program with two
 * subroutines. The diagrams are built from .mwd lines with DiagramTests.Load.
 */
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using CodeGenerator;
using Xunit;

namespace Tests
{
    public class GeneratorTests
    {
        [Theory]
        [InlineData(false, "E400", "Start:4,0:null")]
        [InlineData(true, "E400 E406", "Start:4,0:null")]
        [InlineData(true, "W101", "Start:4,0:null", "End:4,1", "Link:4,0:4,1")]
        [InlineData(true, "E400 E403", "Start:4,0:null", "End:4,3")]
        [InlineData(false, "E400 E401 E401 E404", "Start:4,0:null", "Module:4,2:null")]
        [InlineData(false, "E400 E402 E402 E402 E405", "Start:4,0:null", "Conditional:4,2:null")]
        [InlineData(false, "E400", "Start:4,0:null", "Arrow:4,1", "Link:4,0:4,1")]
        [InlineData(false, "E401 E404", "Start:4,0:null", "Module:4,1:null", "Arrow:4,2", "Link:4,0:4,1", "Link:4,1:4,2")]
        [InlineData(true, "W407", "Start:4,0:null", "Module:4,1:Subrutine;Rutina1", "End:4,2", "Link:4,0:4,1", "Link:4,1:4,2")]
        public void CheckDiagramReportsEachFault(bool subrutine, string expected, params string[] lines)
        {
            ArrayList errors = new Generator().CheckDiagram(DiagramTests.Load("Rutina1", lines), subrutine);
            // Each error becomes W or E plus the first three characters of its description, in the
            // order returned, so a repeated code such as E401 E401 means two separate errors.
            Assert.Equal(expected, string.Join(" ", errors.Cast<DiagramError>().Select(e => (e.ErrorType == ErrorType.Warning ? "W" : "E") + e.Description.Substring(0, 3))));
        }

        [Fact]
        public void ListingLabelsAndJumpsFollowTheDiagram()
        {
            // The false branch runs through an arrow to a call and loops back to the conditional.
            Diagrams.Diagram main = DiagramTests.Load("Principal", "Start:4,0:null", "Conditional:4,1:Infrared;Yes,Undefined", "Module:4,2:Pause;constant,5", "End:4,3",
                "Arrow:5,1", "Module:5,2:Subrutine;Rutina1", "Link:4,0:4,1", "Link:4,1:4,2:5,1", "Link:4,2:4,3", "Link:5,1:5,2", "Link:5,2:4,1");
            Diagrams.Diagram rutine = DiagramTests.Load("Rutina1", "Start:4,0:null", "Module:4,1:Pause;constant,5", "End:4,2", "Link:4,0:4,1", "Link:4,1:4,2");
            // An empty subroutine still defines its name
            Diagrams.Diagram empty = DiagramTests.Load("Rutina2", "Start:4,0:null", "End:4,1", "Link:4,0:4,1");

            ArrayList code = new Generator().GenerateCode(new ArrayList(), main, new ArrayList { rutine, empty });
            // Only labels, jumps to labels or to loopEnd, the call and the returns are kept, with
            // whitespace collapsed, so the check follows control flow and not the instructions
            // around it.
            string flow = string.Join(" | ", code.Cast<string>().Select(l => Regex.Replace(l.Trim(), @"\s+", " "))
                .Where(l => Regex.IsMatch(l, @"^(\w+:|goto (label\d+|loopEnd)|call Rutina1|return)$")));
            // The conditional gets label0, which the false branch jumps back to after calling
            // Rutina1 from label1. loopEnd, which jumps to itself, follows the main program.
            Assert.Equal("label0: | goto label1 | loopEnd: | goto loopEnd | label1: | call Rutina1 | goto label0 | Rutina1: | return | Rutina2: | return", flow);
            Assert.Equal("END", code[code.Count - 1]);
        }
    }
}
