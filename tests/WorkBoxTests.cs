using System.Collections;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MoWayGui;
using MoWayGui.AuxiliarForms;
using MoWayGui.Boxes;
using MoWayGui.Project;
using Xunit;

namespace Tests
{
    public class WorkBoxTests
    {
        readonly MainForm form = new MainForm();
        readonly WorkBox box;
        readonly ProjectManager project;

        public WorkBoxTests()
        {
            box = Ui.Get<WorkBox>(form, "workBox");
            project = Ui.Get<ProjectManager>(box, "projectManager");
        }

        /// <summary>A project "Robot" with the variable cont and the subroutine Avanzar, which the main routine calls.</summary>
        internal static string WriteProject(params string[] main)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            DiagramTests.Write(Path.Combine(dir, "Robot"), "Principal", main);
            DiagramTests.Write(Path.Combine(dir, "Robot"), "Avanzar", "Start:4,0:null", "Module:4,1:Pause;constant,5", "End:4,2", "Link:4,0:4,1", "Link:4,1:4,2");
            File.WriteAllLines(Path.Combine(dir, "Robot.mwp"), new[] { "Version:1.0", "Name:Robot", "Variables:cont", "MainRutine:Principal", "Subrutines:Avanzar" });
            return Path.Combine(dir, "Robot.mwp");
        }

        internal static readonly string[] Program = { "Start:4,0:null", "Module:4,1:Subrutine;Avanzar", "Module:4,2:Assigment;cont,constant,5", "End:4,3",
            "Link:4,0:4,1", "Link:4,1:4,2", "Link:4,2:4,3" };

        void Open(string path)
        {
            Ui.AnswerFile(Ui.Get<OpenFileDialog>(box, "openProjectDialog"), path);
            box.OpenProject();
        }

        bool SaveAs(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            Ui.AnswerFile(Ui.Get<SaveFileDialog>(box, "saveProjectDialog"), path);
            return box.SaveAsProject();
        }

        ListBox Variables
        {
            get { return Ui.Get<ListBox>(form, "lbVariables"); }
        }

        [Fact]
        public void ASavedProjectOpensTheSame()
        {
            Open(WriteProject(Program));
            string first = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Robot.mwp");
            Assert.True(SaveAs(first));
            Assert.Equal("Diagramas de flujo - Robot", form.Text);

            box.NewProject();
            Assert.Empty(Variables.Items);
            using (Ui.Answer("bNo"))
                Open(first);
            Assert.Equal(new[] { "Principal", "Avanzar" }, project.RutineNames.Cast<string>());
            Assert.Equal(new[] { "cont" }, Variables.Items.Cast<string>());

            string second = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Robot.mwp");
            Assert.True(SaveAs(second));
            foreach (string diagram in new[] { "Principal.mwd", "Avanzar.mwd" })
                Assert.Equal(File.ReadAllLines(Path.Combine(Path.GetDirectoryName(first), "Robot", diagram)),
                    File.ReadAllLines(Path.Combine(Path.GetDirectoryName(second), "Robot", diagram)));
        }

        [Fact]
        public void KeepsTheSubroutineAndTheVariableInUse()
        {
            Open(WriteProject(Program));
            Ui.Click(Ui.Get<Label>(Ui.Get<ArrayList>(box, "tabButtonList")[1], "lRutineName"));
            ToolStripMenuItem deleteRutine = Ui.Get<ToolStripMenuItem>(form, "miDeleteRutine");
            Assert.True(deleteRutine.Enabled);

            using (Ui.Answer("bYes", "bOK"))
                deleteRutine.PerformClick();
            Assert.Equal(2, project.RutineNames.Count);

            Variables.SelectedIndex = 0;
            using (Ui.Answer("bYes", "bOK"))
                Ui.Get<ToolStripMenuItem>(form, "miRemoveVariables").PerformClick();
            Assert.Equal(new[] { "cont" }, Variables.Items.Cast<string>());
        }

        [Fact]
        public void CheckListsTheErrorsOfABrokenDiagram()
        {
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

            string listing = Regex.Replace(Ui.Get<TextBox>(Ui.Get<ShowAsmForm>(box, "showAsmForm"), "tbAsm").Text, @"[ \t]+", " ");
            Assert.Matches(@"call Avanzar\s+(;.*\s+)*movlw \.5\s+movwf cont", listing);
            Assert.Contains("Avanzar:", listing);
            Assert.True(File.Exists(project.AsmPath.Replace('\\', '/')));
        }

        [Fact]
        public void SaveAsRefusesAPathOver62Characters()
        {
            string path = Path.Combine(Path.GetTempPath(), new string('a', 60), "Robot.mwp");
            using (Ui.Answer("bOK"))
                Assert.False(SaveAs(path));
            Assert.False(File.Exists(path));
        }
    }
}
