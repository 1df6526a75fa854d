using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Properties;
using Xunit;

namespace Tests
{
    public class PropertiesTests
    {
        // As the diagram view opens it for a new module or conditional.
        static PropertiesForm Open(bool conditional, string kind)
        {
            ArrayList variables = new ArrayList { "a", "b" };
            PropertiesForm form = conditional ? new PropertiesForm((iPropConditional)null, variables, new ArrayList())
                : new PropertiesForm((iPropModule)null, variables, new ArrayList());
            form.Show();
            Ui.Get<ComboBox>(form, "cbPropertiesTypes").SelectedItem = kind;
            return form;
        }

        static T Panel<T>(Form form, string control)
        {
            return Ui.Get<T>(Ui.Get<PropertiesPanel>(form, "actualPropPanel"), control);
        }

        [Fact]
        public void AssignsAConstantChosenInTheDialog()
        {
            PropertiesForm form = Open(false, "Asignación");
            Panel<ComboBox>(form, "cbVariable").SelectedItem = "b";
            Panel<NumericUpDown>(form, "nudValor").Value = 7;
            Ui.Click(Ui.Get<Button>(form, "bAccept"));

            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("Assigment;b,constant,7", form.Properties.GetPropertiesLine());
        }

        [Theory]
        [InlineData(false, "Asignación", "cbVariable", -1)]
        [InlineData(true, "Línea", "cbLeftOpto", 2)]
        public void AnIncompletePanelKeepsTheDialogOpen(bool conditional, string kind, string combo, int index)
        {
            PropertiesForm form = Open(conditional, kind);
            Panel<ComboBox>(form, combo).SelectedIndex = index;
            if (conditional)
                Panel<ComboBox>(form, "cbRightOpto").SelectedIndex = 2;
            using (Ui.Answer("bOK"))
                Ui.Click(Ui.Get<Button>(form, "bAccept"));

            Assert.Equal(DialogResult.None, form.DialogResult);
            Assert.True(form.Visible);
        }

        // Each kind's saved line reads back to the same line, and its code (comments and blank
        // lines left out, spacing collapsed) for its main settings.
        [Theory]
        [InlineData("Assigment;a,constant,7", "movlw .7|movwf a")]
        [InlineData("Assigment;a,b,0", "movf b,W|movwf a")]
        [InlineData("AssignSensor;a,RightOpto", "call SEN_LINE_ANALOG|movfw SEN_LINE_R|movwf a")]
        [InlineData("AssignMoveInfo;a,b,LeftSpeed", "movlw STATUS_V_L|movwf MOT_STATUS_COM|call MOT_FDBCK|movfw MOT_STATUS_DATA_0|movwf a")]
        [InlineData("Move;constant,Front,50,constant,Front,50,True,constant,10,False,constant,1,True",
            "movlw .50|movwf MOT_VEL|bsf MOT_CON,COMTYPE|movlw .10|movwf MOT_T_DIST_ANG|bsf MOT_CON,FWDBACK|call MOT_STR|btfss MOT_END|goto $-1")]
        [InlineData("Curve;v,Back,0,Right,constant,20,False,constant,1,True,d,1,False",
            "movfw v|movwf MOT_VEL|bcf MOT_CON,COMTYPE|movfw d|movwf MOT_T_DIST_ANG|movlw .20|movwf MOT_RAD|bcf MOT_CON,RL|bcf MOT_CON,FWDBACK|call MOT_CUR")]
        [InlineData("Rotate;Center,constant,40,Front,Left,False,constant,1,True,constant,90,False",
            "movlw .40|movwf MOT_VEL|bcf MOT_CON,COMTYPE|movlw .90|movwf MOT_T_DIST_ANG|movlw 0x01|movwf MOT_CENWHEEL|bsf MOT_CON,FWDBACK|bsf MOT_CON,RL|call MOT_ROT")]
        [InlineData("ResetMoveInfo;True,False,False,True", "movlw RST_T|movwf MOT_RST_COM|call MOT_RST|movlw RST_KM|movwf MOT_RST_COM|call MOT_RST")]
        [InlineData("Math;a,Sub,b,0", "movf b,W|subwf a,F")]
        [InlineData("Leds;LeftUp,Blink", "call LED_TOP_GREEN_ON_OFF")]
        [InlineData("Pause;constant,20", "movlw .20|movwf AUX_00|decfsz AUX_00,F|goto $+2|goto $+3|call Delay_50ms|goto $-4")]
        [InlineData("Subrutine;sub1", "call sub1")]
        [InlineData("Comparative;a,Bigger,constant,10", "movfw a|addlw .245|btfss STATUS,C|goto F")]
        [InlineData("CompSensor;Luminosity,Equal,b,0", "call SEN_LIGHT|movfw SEN_LIGHT_P|subwf b,W|btfss STATUS,Z|goto F")]
        [InlineData("CompMoveInfo;Time,SmallerEqual,constant,10,constant,0",
            "movlw STATUS_T|movwf MOT_STATUS_COM|call MOT_FDBCK|movfw MOT_STATUS_DATA_0|sublw .10|btfss STATUS,C|goto F")]
        [InlineData("Infrared;Yes,No", "call SEN_OBS_DIG|btfss SEN_OBS_L,0|goto F|btfsc SEN_OBS_R,0|goto F")]
        [InlineData("Opto;Black,White", "call SEN_LINE_DIG|btfss SEN_LINE_L,0|goto F|btfsc SEN_LINE_R,0|goto F")]
        [InlineData("Opto;Undefined,Black", "call SEN_LINE_DIG|btfss SEN_LINE_R,0|goto F")]
        public void SavedLinesReadBackAndGenerateCode(string line, string code)
        {
            string[] parts = line.Split(new char[] { ';' }, 2);
            iProperty property = Property.GetProperty(parts[0], parts[1]);
            ArrayList lines = property is iPropModule ? ((iPropModule)property).GetCode() : ((iPropConditional)property).GetCode("F");

            Assert.Equal(line, property.GetPropertiesLine());
            Assert.Equal(code, string.Join("|", lines.Cast<string>().Where(l => l.Trim() != "" && !l.StartsWith(";"))
                .Select(l => string.Join(" ", l.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)))));
        }
    }
}
