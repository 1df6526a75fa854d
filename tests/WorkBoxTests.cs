/*
 * Drives the work box of a fresh main form through the actions a user takes on a project. The
 * actions are opening, saving, deleting and renaming routines, checking, listing and downloading.
 * Projects are written as files in random temp folders by WriteProject. File and message dialogs
 * are answered by timers armed before the call that shows them. The timers tick on the test
 * thread, so they run only while that call's dialog is pumping messages. Results are read back
 * through private fields reached by reflection.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MoWayGui;
using MoWayGui.AuxiliarForms;
using MoWayGui.Boxes;
using MoWayGui.Project;
using Diagrams;
using base_moway;
using Xunit;

namespace Tests
{
    public class WorkBoxTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with its own form, work
        /// box and project manager.
        /// </summary>
        readonly MainForm form = new MainForm();
        readonly WorkBox box;
        readonly ProjectManager project;

        public WorkBoxTests()
        {
            box = Ui.Get<WorkBox>(form, "workBox");
            // The project manager belongs to the work box, so the work box must be fetched first.
            project = Ui.Get<ProjectManager>(box, "projectManager");
        }

        /// <summary>A project "Robot" with the variable cont and the subroutine Avanzar, which the main routine calls.</summary>
        internal static string WriteProject(params string[] main)
        {
            // A random folder per call keeps tests from reading each other's projects.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            DiagramTests.Write(Path.Combine(dir, "Robot"), "Principal", main);
            // Avanzar is Start, a Pause module and End down column 4, linked top to bottom.
            DiagramTests.Write(Path.Combine(dir, "Robot"), "Avanzar", "Start:4,0:null", "Module:4,1:Pause;constant,5", "End:4,2", "Link:4,0:4,1", "Link:4,1:4,2");
            File.WriteAllLines(Path.Combine(dir, "Robot.mwp"), new[] { "Version:1.0", "Name:Robot", "Variables:cont", "MainRutine:Principal", "Subrutines:Avanzar" });
            // Returns the .mwp path, which Open expects. The diagrams sit in the Robot folder
            // beside it.
            return Path.Combine(dir, "Robot.mwp");
        }

        /// <summary>
        /// Start at 4,0 calls Avanzar at 4,1, assigns 5 to cont at 4,2 and ends at 4,3. This gives
        /// both the subroutine and the variable a user.
        /// </summary>
        internal static readonly string[] Program = { "Start:4,0:null", "Module:4,1:Subrutine;Avanzar", "Module:4,2:Assigment;cont,constant,5", "End:4,3",
            "Link:4,0:4,1", "Link:4,1:4,2", "Link:4,2:4,3" };

        void Open(string path)
        {
            // The answer is armed before OpenProject because the dialog shows inside that call and
            // blocks it.
            Ui.AnswerFile(Ui.Get<OpenFileDialog>(box, "openProjectDialog"), path);
            box.OpenProject();
        }

        bool SaveAs(string path)
        {
            // Creates the target folder so it exists when the dialog takes the typed path.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            Ui.AnswerFile(Ui.Get<SaveFileDialog>(box, "saveProjectDialog"), path);
            return box.SaveAsProject();
        }

        /// <summary>Renames the routine of this tab through its menu, typing the name once the dialog shows.</summary>
        void Rename(int tab, string name)
        {
            // The using disposes the timer once the rename returns, even if no dialog showed.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    AddRutineForm dialog = Application.OpenForms.OfType<AddRutineForm>().FirstOrDefault(f => f.Visible);
                    if (dialog == null)
                        return;
                    // Stops on the first visible dialog so the name is typed and accepted only
                    // once.
                    timer.Stop();
                    Ui.Get<TextBox>(dialog, "tbName").Text = name;
                    Ui.Click(Ui.Get<Button>(dialog, "bAccept"));
                };
                timer.Start();
                // The menu click shows the dialog modally, and the timer's ticks fill it in during
                // that call.
                Ui.Get<ToolStripMenuItem>(Ui.Get<ArrayList>(box, "tabButtonList")[tab], "miChangeName").PerformClick();
            }
        }

        ListBox Variables
        {
            get { return Ui.Get<ListBox>(form, "lbVariables"); }
        }

        [Fact]
        public void ASavedProjectOpensTheSame()
        {
            // Saving as moves the project to a new folder, and the title then carries the project
            // name taken from the file name.
            Open(WriteProject(Program));
            string first = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Robot.mwp");
            Assert.True(SaveAs(first));
            Assert.Equal("Diagramas de flujo - Robot", form.Text);

            box.NewProject();
            // A new project clears the variable list, so the later check proves the variables came
            // back from the saved files.
            Assert.Empty(Variables.Items);
            Open(first);
            Assert.Equal(new[] { "Principal", "Avanzar" }, project.RutineNames.Cast<string>());
            Assert.Equal(new[] { "cont" }, Variables.Items.Cast<string>());

            // Into another folder under another name: the first project stays
            string second = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Otro.mwp");
            Assert.True(SaveAs(second));
            Assert.True(File.Exists(first));
            box.NewProject();
            Open(second);
            Assert.Equal("Diagramas de flujo - Otro", form.Text);
            Assert.Equal(new[] { "cont" }, Variables.Items.Cast<string>());
            // Each diagram file is compared line for line, so the copy under the new name must be
            // identical.
            foreach (string diagram in new[] { "Principal.mwd", "Avanzar.mwd" })
                Assert.Equal(File.ReadAllLines(Path.Combine(Path.GetDirectoryName(first), "Robot", diagram)),
                    File.ReadAllLines(Path.Combine(Path.GetDirectoryName(second), "Otro", diagram)));
        }

        [Fact]
        public void ADeletedSubroutineKeepsItsFileUntilTheProjectIsSaved()
        {
            string path = WriteProject("Start:4,0:null", "End:4,1", "Link:4,0:4,1");
            string file = Path.Combine(Path.GetDirectoryName(path), "Robot", "Avanzar.mwd");
            Open(path);
            // Clicking the label of tab 1 selects Avanzar, the routine DeleteDiagram then removes.
            Ui.Click(Ui.Get<Label>(Ui.Get<ArrayList>(box, "tabButtonList")[1], "lRutineName"));
            // bYes confirms the deletion prompt.
            using (Ui.Answer("bYes"))
                box.DeleteDiagram();
            Assert.Equal(new[] { "Principal" }, project.RutineNames.Cast<string>());
            // Only the project's list loses the routine until a save. The save then removes the
            // file.
            Assert.True(File.Exists(file));

            Assert.True(box.SaveProject());
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void TheListingOfAProjectNeverSavedAsksForTheSave()
        {
            DiagramView view = Ui.Get<DiagramView>(box, "diagramView");
            // A new project has Start at 4,0, so an End at 4,2 linked to it makes a complete main
            // routine.
            DiagramTests.Insert(view, Tool.End, 4, 2);
            DiagramTests.Link(view, 4, 0, 4, 2);
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Robot.mwp");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Arms the save dialog, which shows only after bYes agrees to save the never-saved
            // project.
            Ui.AnswerFile(Ui.Get<SaveFileDialog>(box, "saveProjectDialog"), path);
            using (Ui.Answer("bYes"))
                box.ViewAsm();

            Assert.True(Ui.Get<ShowAsmForm>(box, "showAsmForm").Visible);
            // The listing is written into the project's own folder, named after the project.
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(path), "Robot", "Robot.asm")));
        }

        [Fact]
        public void KeepsTheSubroutineAndTheVariableInUse()
        {
            Open(WriteProject(Program));
            // Selects Avanzar, which the main routine calls.
            Ui.Click(Ui.Get<Label>(Ui.Get<ArrayList>(box, "tabButtonList")[1], "lRutineName"));
            ToolStripMenuItem deleteRutine = Ui.Get<ToolStripMenuItem>(form, "miDeleteRutine");
            Assert.True(deleteRutine.Enabled);

            // bYes confirms, and bOK closes the message that follows. The routine count staying 2
            // shows the deletion was refused.
            using (Ui.Answer("bYes", "bOK"))
                deleteRutine.PerformClick();
            Assert.Equal(2, project.RutineNames.Count);

            // Selects cont, which the main routine assigns.
            Variables.SelectedIndex = 0;
            using (Ui.Answer("bYes", "bOK"))
                Ui.Get<ToolStripMenuItem>(form, "miRemoveVariables").PerformClick();
            Assert.Equal(new[] { "cont" }, Variables.Items.Cast<string>());
        }

        [Theory]
        [InlineData(false, "Esquivar")]
        [InlineData(true, "Avanzar")]
        public void RenamesASubroutineThatNoModuleCalls(bool called, string name)
        {
            // With Program the main routine calls Avanzar, and the name is expected to stay. With
            // Start alone nothing calls it, and the rename to Esquivar goes through.
            Open(WriteProject(called ? Program : new[] { "Start:4,0:null" }));
            // An answer left unused does nothing, because the timer only clicks when a message
            // form is visible.
            using (Ui.Answer("bOK"))
                Rename(1, "Esquivar");

            Assert.Equal(new[] { "Principal", name }, project.RutineNames.Cast<string>());
            Assert.Equal(name, Ui.Get<Label>(Ui.Get<ArrayList>(box, "tabButtonList")[1], "lRutineName").Text);
            // What the Subrutina kind of the properties dialog offers
            Assert.Equal(new[] { name }, Ui.Get<ArrayList>(Ui.Get<DiagramView>(box, "diagramView"), "subrutines").Cast<string>());
        }

        [Fact]
        public void CheckListsTheErrorsOfABrokenDiagram()
        {
            // The diagram has a Start and an unlinked module and no End. Check is expected to
            // report error 400 once and 401 twice.
            Open(WriteProject("Start:4,0:null", "Module:4,2:Assigment;cont,constant,5"));
            box.CheckActualDiagram();

            ShowErrorsForm errors = Ui.Get<ShowErrorsForm>(box, "showErrorsForm");
            Assert.True(errors.Visible);
            Assert.Equal(new[] { "400", "401", "401" },
                Ui.Get<ListBox>(errors, "lbErrors").Items.Cast<string>().Select(e => Regex.Match(e, @": (\d+) ").Groups[1].Value));
        }

        [Fact]
        public void ShowsTheListingOfTheProgram()
        {
            Open(WriteProject(Program));
            box.ViewAsm();

            // Runs of spaces and tabs become one space, so the patterns do not depend on column
            // alignment.
            string listing = Regex.Replace(Ui.Get<TextBox>(Ui.Get<ShowAsmForm>(box, "showAsmForm"), "tbAsm").Text, @"[ \t]+", " ");
            // Matches the call to Avanzar before the load and store of 5 into cont, allowing
            // comment lines between them, which is the order of the main routine.
            Assert.Matches(@"call Avanzar\s+(;.*\s+)*movlw \.5\s+movwf cont", listing);
            Assert.Contains("Avanzar:", listing);
            Assert.True(File.Exists(project.AsmPath.Replace('\\', '/')));
        }

        [Fact]
        public void DownloadsEveryKindToTheRobot()
        {
            // Sixteen kinds. The first eleven become modules and the last five, from Comparative
            // on, become conditionals.
            string[] kinds = { "Assigment;cont,constant,7", "AssignSensor;cont,RightOpto", "AssignMoveInfo;cont,cont,LeftSpeed",
                "Move;constant,Front,50,constant,Front,50,True,constant,10,False,constant,1,True",
                "Curve;cont,Back,0,Right,constant,20,False,constant,1,True,cont,1,False",
                "Rotate;Center,constant,40,Front,Left,False,constant,1,True,constant,90,False", "ResetMoveInfo;True,False,False,True",
                "Math;cont,Sub,cont,0", "Leds;LeftUp,Blink", "Pause;constant,20", "Subrutine;Avanzar", "Comparative;cont,Bigger,constant,10",
                "CompSensor;Luminosity,Equal,cont,0", "CompMoveInfo;Time,SmallerEqual,constant,10,constant,0", "Infrared;Yes,No", "Opto;Black,White" };
            // Start, the kinds and End down columns 0, 2 and 4; a conditional's false branch runs through an arrow beside it.
            List<string> lines = new List<string> { "Start:0,0:null" }, links = new List<string>();
            // Row is i % 8 and column is 2 × (i / 8). For example, i = 8 lands at 2,0 after 0,7,
            // and End at i = 17 lands at 4,1.
            for (int i = 1; i <= kinds.Length + 1; i++)
            {
                string cell = 2 * (i / 8) + "," + i % 8, previous = 2 * ((i - 1) / 8) + "," + (i - 1) % 8;
                lines.Add(i > kinds.Length ? "End:" + cell : (i > 11 ? "Conditional:" : "Module:") + cell + ":" + kinds[i - 1]);
                // When the previous cell is a conditional, it reaches this cell directly and
                // through an arrow one column to its right. For example, i = 13 links 2,4 to 2,5
                // via the arrow 3,4.
                if (i - 1 > 11)
                {
                    string arrow = 2 * ((i - 1) / 8) + 1 + "," + (i - 1) % 8;
                    lines.Add("Arrow:" + arrow);
                    links.Add("Link:" + previous + ":" + cell + ":" + arrow);
                    links.Add("Link:" + arrow + ":" + cell);
                }
                else
                    links.Add("Link:" + previous + ":" + cell);
            }
            Open(WriteProject(lines.Concat(links).ToArray()));

            // CheckAllDiagram is not public, so reflection calls it. It must pass for every
            // diagram before the code is generated.
            Assert.True((bool)typeof(WorkBox).GetMethod("CheckAllDiagram", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, null));
            box.GenerateSourceCode();
            // As CompileSourceCode runs the assembler, from this folder instead of the program's
            System.Diagnostics.Process.Start(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "mpasmwin.exe"), "\"" + project.AsmPath + "\"").WaitForExit();
            // Loading the assembled hex is expected to return 0.
            Assert.Equal(0, new base_moway_class().Soft_load(project.HexPath));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void NewOrOpenKeepsTheChangesWhoseSaveIsRefused(bool open)
        {
            DiagramTests.Insert(Ui.Get<DiagramView>(box, "diagramView"), Tool.End, 4, 2);
            // Sixty characters plus the temp path makes a path the save refuses.
            string path = Path.Combine(Path.GetTempPath(), new string('a', 60), "Robot.mwp");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            Ui.AnswerFile(Ui.Get<SaveFileDialog>(box, "saveProjectDialog"), path);
            // bYes agrees to save the changes, and bOK closes the refusal message. The new or open
            // is then expected not to go ahead.
            using (Ui.Answer("bYes", "bOK"))
                if (open)
                    Open(WriteProject(Program));
                else
                    box.NewProject();

            // The inserted End is still unsaved and the single Principal routine remains, so
            // nothing was replaced.
            Assert.True(box.ProjectModified);
            Assert.Equal(new[] { "Principal" }, project.RutineNames.Cast<string>());
        }

        [Fact]
        public void SaveAsRefusesAPathOver62Characters()
        {
            string path = Path.Combine(Path.GetTempPath(), new string('a', 60), "Robot.mwp");
            // bOK closes the message that reports the refusal, and SaveAs returns false.
            using (Ui.Answer("bOK"))
                Assert.False(SaveAs(path));
            Assert.False(File.Exists(path));
        }
    }
}
