/*
 * Drives the block properties dialog through its controls and checks the property classes
 * directly: what the dialog keeps or refuses, how a saved line reads back, what text a block shows
 * and what PIC code it generates. Parse turns a saved line into a property, and Code reduces its
 * generated listing to bare instructions. Run executes those instructions on a small model of the
 * registers, W and the C and Z flags, so each comparison is checked by its outcome rather than by
 * its exact instructions. Open and Panel reach the dialog and its current panel by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Properties;
using Properties.PropStarts;
using Xunit;

namespace Tests
{
    public class PropertiesTests
    {
        // As the diagram view opens it for a new module or conditional.
        static PropertiesForm Open(bool conditional, string kind)
        {
            ArrayList variables = new ArrayList { "a", "b" };
            // A null property opens the dialog as for a new block, and the cast picks the module
            // or the conditional constructor.
            PropertiesForm form = conditional ? new PropertiesForm((iPropConditional)null, variables, new ArrayList())
                : new PropertiesForm((iPropModule)null, variables, new ArrayList());
            // The form is shown so that Visible can be checked after a refused Accept.
            form.Show();
            Ui.Get<ComboBox>(form, "cbPropertiesTypes").SelectedItem = kind;
            return form;
        }

        static T Panel<T>(Form form, string control)
        {
            return Ui.Get<T>(Ui.Get<PropertiesPanel>(form, "actualPropPanel"), control);
        }

        // Typed as one text over the box's first value, which Mono took for its own; the two speeds stop at 100.
        [Theory]
        [InlineData(false, "Asignación", "cbVariable", 1, "nudValor", "7", "Assigment;b,constant,7")]
        [InlineData(true, "Comparar info. de movimiento", "cbMoveInformation", 1, "nudOperValueL", "150", "CompMoveInfo;LeftSpeed,Bigger,constant,100,constant,0")]
        public void KeepsTheNumberTypedInTheDialog(bool conditional, string kind, string combo, int index, string box, string text, string line)
        {
            PropertiesForm form = Open(conditional, kind);
            // Index 1 is the second entry: b in the variable list and LeftSpeed in the movement
            // list, as the expected lines show.
            Panel<ComboBox>(form, combo).SelectedIndex = index;
            // The value is set as Text, as typing sets it. On Accept, 150 in a speed box is kept
            // as 100.
            Panel<NumericUpDown>(form, box).Text = text;
            Ui.Click(Ui.Get<Button>(form, "bAccept"));

            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal(line, form.Properties.GetPropertiesLine());
        }

        [Theory]
        [InlineData(false, "Asignación", "cbVariable", -1)]
        [InlineData(true, "Línea", "cbLeftOpto", 2)]
        public void AnIncompletePanelKeepsTheDialogOpen(bool conditional, string kind, string combo, int index)
        {
            PropertiesForm form = Open(conditional, kind);
            // Index -1 leaves no variable chosen. For the line conditional, both sensors are set
            // to the same third entry.
            Panel<ComboBox>(form, combo).SelectedIndex = index;
            if (conditional)
                Panel<ComboBox>(form, "cbRightOpto").SelectedIndex = 2;
            using (Ui.Answer("bOK"))
                Ui.Click(Ui.Get<Button>(form, "bAccept"));

            Assert.Equal(DialogResult.None, form.DialogResult);
            Assert.True(form.Visible);
        }

        // A saved block whose operand names a variable no longer in the list asks for one.
        [Theory]
        [InlineData("Comparative;a,Bigger,gone,0")]
        [InlineData("CompMoveInfo;Time,Bigger,gone,0,constant,0")]
        [InlineData("CompMoveInfo;TotalDistance,Bigger,constant,0,gone,0")]
        [InlineData("Assigment;a,gone,0")]
        [InlineData("Math;a,Add,gone,0")]
        [InlineData("Pause;gone,1")]
        public void AMissingVariableKeepsTheDialogOpen(string line)
        {
            // No panel is touched. The parsed property alone fills the dialog, and Accept must
            // find that gone is neither a nor b.
            iProperty property = Parse(line);
            ArrayList variables = new ArrayList { "a", "b" };
            PropertiesForm form = property is iPropModule ? new PropertiesForm((iPropModule)property, variables, new ArrayList())
                : new PropertiesForm((iPropConditional)property, variables, new ArrayList());
            form.Show();
            using (Ui.Answer("bOK"))
                Ui.Click(Ui.Get<Button>(form, "bAccept"));

            Assert.Equal(DialogResult.None, form.DialogResult);
        }

        // Sixteen variables, the most a program holds, run past the visible rows; the scroll bar at its end shows the last.
        [Fact]
        public void TheStartPanelScrollsToItsLastVariable()
        {
            ArrayList variables = new ArrayList();
            for (int i = 0; i < 16; i++)
                variables.Add("var" + i);
            PropertiesForm form = new PropertiesForm(new PropStart(), variables, new ArrayList());
            form.Show();
            PropertiesPanel panel = Ui.Get<PropertiesPanel>(form, "actualPropPanel");
            VScrollBar bar = Ui.Get<VScrollBar>(panel, "vScrollBar");
            Panel inner = Ui.Get<Panel>(panel, "pInternal");
            // OnScroll is protected, so it is invoked by reflection. Maximum - LargeChange + 1 is
            // the highest value a dragged thumb reaches, so this puts the bar at its end.
            typeof(ScrollBar).GetMethod("OnScroll", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bar,
                new object[] { new ScrollEventArgs(ScrollEventType.ThumbPosition, 0, bar.Maximum - bar.LargeChange + 1) });

            // pInternal moves inside panel1 as the bar scrolls, so a bottom within panel1's height
            // means the last row is in view.
            Assert.True(inner.Bottom <= Ui.Get<Panel>(panel, "panel1").Height);
        }

        // Names of one or two letters, which a project file can hold, are shown whole; a curve shows the side chosen.
        [Theory]
        [InlineData("CompSensor;Luminosity,Bigger,ab,0", "Luz>|ab...")]
        [InlineData("CompMoveInfo;TotalDistance,Bigger,ab,0,h,0", "Km> h...,|ab...")]
        [InlineData("AssignMoveInfo;ab,h,TotalDistance", "ab...,h...|CuentaKilo")]
        [InlineData("AssignSensor;ab,RightOpto", "ab...=|Lin_Dch")]
        [InlineData("Move;ab,Front,50,h,Back,50,True,constant,10,False,constant,1,True", "VEL_I: ab...|VEL_D:-h...")]
        [InlineData("Curve;v,Back,0,Left,r,20,False,constant,1,True,d,1,False", "VEL:-v...  RAD: r...|DIR: Izq")]
        public void ShortNamesAndTheSideAreShown(string line, string shown)
        {
            iProperty property = Parse(line);
            string[] data = property is iPropModule ? ((iPropModule)property).DataShown() : ((iPropConditional)property).DataShown();
            // The shown lines are joined with |. In the expected texts each name is followed by
            // ..., and a wheel going Back gets a minus before its speed.
            Assert.Equal(shown, string.Join("|", data));
        }

        static iProperty Parse(string line)
        {
            // Splitting only at the first semicolon keeps the property text whole, so Pause;gone,1
            // gives kind Pause and text gone,1.
            string[] parts = line.Split(new char[] { ';' }, 2);
            return Property.GetProperty(parts[0], parts[1]);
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
        [InlineData("Pause;constant,20", "movlw .20|movwf AUX_00|goto $+4|decfsz AUX_00,F|goto $+2|goto $+3|call Delay_50ms|goto $-4")]
        [InlineData("Pause;v,0", "movfw v|movwf AUX_00|goto $+4|decfsz AUX_00,F|goto $+2|goto $+3|call Delay_50ms|goto $-4")]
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
            iProperty property = Parse(line);

            Assert.Equal(line, property.GetPropertiesLine());
            // Take Comparative;a,Bigger,constant,10. addlw .245 adds 255 - 10 to a, so the carry
            // is set exactly when a is 11 or more, and btfss STATUS,C then skips goto F.
            Assert.Equal(code, string.Join("|", Code(property)));
        }

        static string[] Code(iProperty property)
        {
            // Conditionals get F as the label to jump to when the comparison fails, which is why
            // their code ends in goto F.
            ArrayList lines = property is iPropModule ? ((iPropModule)property).GetCode() : ((iPropConditional)property).GetCode("F");
            return lines.Cast<string>().Where(l => l.Trim() != "" && !l.StartsWith(";"))
                .Select(l => string.Join(" ", l.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))).ToArray();
        }

        // The block's instructions worked through with operand one (a, or the distance in
        // MOT_STATUS_DATA_1:MOT_STATUS_DATA_0) and operand two (b, with h as its high byte):
        // a comparison holds when it runs off the end, not when it reaches goto F. A literal keeps its low byte, as the assembler does.
        [Theory]
        [InlineData("Comparative;a,Smaller,b,0", 5, 5, false)]
        [InlineData("Comparative;a,Smaller,b,0", 4, 5, true)]
        [InlineData("CompMoveInfo;Time,Smaller,b,0,constant,0", 5, 5, false)]
        [InlineData("CompMoveInfo;TotalDistance,Bigger,constant,44,constant,1", 301, 0, true)]
        [InlineData("CompMoveInfo;TotalDistance,Bigger,constant,44,constant,1", 300, 0, false)]
        [InlineData("CompMoveInfo;TotalDistance,Bigger,constant,44,constant,1", 255, 0, false)]
        [InlineData("CompMoveInfo;TotalDistance,BiggerEqual,constant,44,constant,1", 512, 0, true)]
        [InlineData("CompMoveInfo;TotalDistance,Distinct,constant,44,constant,1", 44, 0, true)]
        [InlineData("CompMoveInfo;TotalDistance,Equal,constant,44,constant,1", 44, 0, false)]
        [InlineData("CompMoveInfo;TotalDistance,Bigger,constant,100,constant,0", 150, 0, true)]
        [InlineData("CompMoveInfo;TotalDistance,Bigger,constant,100,constant,0", 100, 0, false)]
        [InlineData("CompMoveInfo;TotalDistance,Smaller,b,0,h,0", 299, 300, true)]
        [InlineData("CompMoveInfo;TotalDistance,Smaller,b,0,h,0", 300, 300, false)]
        [InlineData("CompMoveInfo;TotalDistance,Smaller,b,0,h,0", 200, 300, true)]
        [InlineData("CompMoveInfo;TotalDistance,Smaller,constant,0,constant,2", 511, 0, true)]
        [InlineData("CompMoveInfo;TotalDistance,Smaller,constant,0,constant,2", 512, 0, false)]
        public void ComparisonsHoldAsTheirOperatorSays(string line, int one, int two, bool holds)
        {
            // A row holds when Run falls off the end. For example, one = 301 puts 45 in
            // MOT_STATUS_DATA_0 and 1 in MOT_STATUS_DATA_1, and constant,44,constant,1 is 1 × 256
            // + 44 = 300, so Bigger holds at 301 and fails at 300.
            Assert.Equal(holds, Run(line, one, two) >= 0);
        }

        /// <summary>
        /// With a = 3, goto $+4 reaches call Delay_50ms, goto $-4 returns to decfsz, and AUX_00
        /// counts 2, 1, 0 between calls. The zero skips to goto $+3, which leaves after 3 calls.
        /// </summary>
        [Theory]
        [InlineData("Pause;constant,1", 0, 1)]
        [InlineData("Pause;a,0", 3, 3)]
        public void APauseCallsItsDelayOncePerStep(string line, int a, int delays)
        {
            Assert.Equal(delays, Run(line, a, 0));
        }

        // The calls made on the way when it runs off the end, -1 at goto F.
        static int Run(string line, int one, int two)
        {
            string[] code = Code(Parse(line));
            // a gets one whole, the distance pair gets one's low and high bytes, and b and h get
            // two's low and high bytes. Any other name reads as 0.
            Dictionary<string, int> f = new Dictionary<string, int> { { "a", one }, { "MOT_STATUS_DATA_0", one & 255 },
                { "MOT_STATUS_DATA_1", one >> 8 }, { "b", two & 255 }, { "h", two >> 8 } };
            int w = 0, calls = 0;
            bool c = false, z = false;
            for (int pc = 0; pc < code.Length; pc++)
            {
                string[] i = code[pc].Split(' ', ',');
                // A .n literal is cut to its low byte, as the assembler does. Otherwise the
                // operand is the named register's value, or 0, so a name like STATUS_T moves only
                // a 0 here.
                int k = i[1].StartsWith(".") ? int.Parse(i[1].Substring(1)) & 255 : f.ContainsKey(i[1]) ? f[i[1]] : 0;
                switch (i[0])
                {
                    case "movlw": case "movfw": w = k; break;
                    case "movwf": f[i[1]] = w; break;
                    case "decfsz": f[i[1]] = (k + 255) & 255; if (f[i[1]] == 0) pc++; break;
                    case "call": calls++; break;
                    // C is set when the sum passes 255, as on the PIC: w = 11 plus 245 gives 256,
                    // so C is set and w becomes 0.
                    case "addlw": c = w + k > 255; w = (w + k) & 255; z = w == 0; break;
                    // Both compute operand minus W, with C meaning no borrow (k >= w). For
                    // example, sublw .10 with w = 10 sets C, while w = 11 clears it.
                    case "sublw": case "subwf": c = k >= w; w = (k - w) & 255; z = w == 0; break;
                    // A flag other than C is taken as Z. btfss skips when the flag is set, btfsc
                    // when it is clear.
                    case "btfss": case "btfsc": if ((i[2] == "C" ? c : z) == (i[0] == "btfss")) pc++; break;
                    // goto F ends the run as a failed comparison. goto $+n moves n instructions
                    // from this one, and the -1 makes up for the loop's increment.
                    case "goto": if (i[1] == "F") return -1; pc += int.Parse(i[1].Substring(1)) - 1; break;
                    // An instruction the model lacks throws, so a change in the generated code
                    // fails the test instead of being passed over.
                    default: throw new InvalidOperationException(code[pc]);
                }
            }
            return calls;
        }
    }
}
