/*
 * Checks that the routine, variable and grid size dialogs accept or refuse what is typed, reading
 * each outcome from DialogResult: OK when the dialog closes, None when it stays open after its
 * message. Controls are reached by name through Ui.Get.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using MoWayGui.AuxiliarForms;
using Properties.AuxiliarForms;
using Xunit;

namespace Tests
{
    public class DialogTests
    {
        /// <summary>Types the name and clicks Accept; a refusal's message is answered with OK.</summary>
        static DialogResult Accept(Form form, string name)
        {
            Ui.Get<TextBox>(form, "tbName").Text = name;
            using (Ui.Answer("bOK"))
                Ui.Click(Ui.Get<Button>(form, "bAccept"));
            return form.DialogResult;
        }

        [Theory]
        [InlineData(null, "Avanzar", DialogResult.OK)]
        [InlineData(null, "Giro", DialogResult.None)]
        [InlineData(null, "Giro rapido", DialogResult.None)]
        [InlineData(null, "Sensor1", DialogResult.None)]
        [InlineData("Sensor1", "Sensor1", DialogResult.OK)]
        public void AddRutineFormRefusesABadOrTakenName(string current, string name, DialogResult expected)
        {
            ArrayList names = new ArrayList(new string[] { "Principal", "Sensor1" });
            // The list already holds Sensor1, so a new routine may not take that name, but
            // renaming Sensor1 to its own name is accepted.
            Assert.Equal(expected, Accept(current == null ? new AddRutineForm(names) : new AddRutineForm(current, names), name));
        }

        [Theory]
        [InlineData("cont", DialogResult.OK)]
        [InlineData("abc", DialogResult.None)]
        [InlineData("contador", DialogResult.None)]
        public void AddVariableFormRefusesABadOrTakenName(string name, DialogResult expected)
        {
            Assert.Equal(expected, Accept(new AddVariableForm(new ArrayList(new string[] { "contador" })), name));
        }

        [Fact]
        public void GridSizeFormNeverGoesBelowTheMinimum()
        {
            GridSizeForm form = new GridSizeForm(new Size(10, 15), new Size(4, 6));
            Ui.Get<NumericUpDown>(form, "nudColumns").Text = "2";
            Ui.Get<NumericUpDown>(form, "nudRows").Text = "8";
            // The typed 2 columns are below the minimum of 4 and come back as 4, while 8 rows are
            // above the minimum of 6 and are kept.
            Ui.Click(Ui.Get<Button>(form, "bAccept"));

            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal(new Size(4, 8), form.NewSize);
        }
    }
}
