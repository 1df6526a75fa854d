/*
 * Represents a conditional block that compares one robot sensor reading with either a constant or
 * a named variable, and turns that test into assembler lines. Its four settings come from the
 * field defaults, the field constructor, Update, or the comma-separated text that
 * GetPropertiesLine writes after its type prefix, so those two must keep the same field order.
 * DataShown builds a short two-line label and GetImage loads the block icon. GetCode emits a
 * routine call and register read that put the sensor value in W, then a flag test that jumps to
 * the caller's label when the comparison fails. The exact text "constant" in the variable field
 * selects the literal value instead of a register.
 */
using System;
using System.Drawing;
using SdlDotNet;
using System.Resources;
using System.Reflection;
using System.Collections;

namespace Properties.PropConditionals
{
    /// <summary>
    /// Comparativa entre sensor y valor.
    /// </summary>
    public class PropCompSensor : Properties.iPropConditional
    {
        private Sensors sensor = Sensors.Luminosity; // Sensor
        private Comparative comparative = Comparative.Bigger; // Comparativa a realizar con el sensor.
        /// <summary>
        /// Any text other than "constant" is used as a register name in the emitted code and shown
        /// shortened in the label. A name holding a comma would shift the fields when the saved
        /// line is split again.
        /// </summary>
        private string operVariable = "constant"; // Variable con la que operamos (>, <, =, <=, >=, !=...);
        /// <summary>
        /// GetCode and DataShown read this only when operVariable is "constant", but
        /// GetPropertiesLine writes it in every case.
        /// </summary>
        private int operValue = 0;

        public PropertyType Type
        {
            // The enum name of this value is the prefix of the saved line, before the semicolon.
            get { return PropertyType.CompSensor; }
        }

        public Sensors Sensor
        {
            get { return sensor; }
        }

        public Comparative Comparative
        {
            get { return comparative; }
        }

        public string OperVariable
        {
            get { return operVariable; }
        }

        public int OperValue
        {
            get { return operValue; }
        }

        public PropCompSensor()
        {

        }

        public PropCompSensor(Sensors sensor, Comparative comparative, string operVariable, int operValue)
        {
            this.sensor = sensor;
            this.comparative = comparative;
            this.operVariable = operVariable;
            this.operValue = operValue;
        }

        /// <summary>
        /// Expects four comma fields after the "CompSensor;" prefix. An unknown sensor or
        /// comparison name keeps the default, Luminosity or Bigger. A non-numeric value throws.
        /// </summary>
        public PropCompSensor(string propertyData)
        {
            // 0    1   2   3
            // CompSensor;spr,equ,var,val
            // Dividimos los datos.
            string[] datos = propertyData.Split(',');

            // These cases use the same spellings as the enum names GetPropertiesLine writes, so a
            // saved line reads back to the same sensor. Matching is case-sensitive.
            switch (datos[0])
            {
                case "LeftInfrared":
                    this.sensor = Sensors.LeftInfrared;
                    break;
                case "RightInfrared":
                    this.sensor = Sensors.RightInfrared;
                    break;
                case "LeftOpto":
                    this.sensor = Sensors.LeftOpto;
                    break;
                case "RightOpto":
                    this.sensor = Sensors.RightOpto;
                    break;
                case "Luminosity":
                    this.sensor = Sensors.Luminosity;
                    break;
            }
            switch (datos[1])
            {
                case "Bigger":
                    this.comparative = Comparative.Bigger;
                    break;
                case "BiggerEqual":
                    this.comparative = Comparative.BiggerEqual;
                    break;
                case "Smaller":
                    this.comparative = Comparative.Smaller;
                    break;
                case "SmallerEqual":
                    this.comparative = Comparative.SmallerEqual;
                    break;
                case "Equal":
                    this.comparative = Comparative.Equal;
                    break;
                case "Distinct":
                    this.comparative = Comparative.Distinct;
                    break;
            }
            // Fewer than four fields throws IndexOutOfRangeException here or on the next line, and
            // a number outside the int range makes Convert.ToInt32 throw OverflowException.
            this.operVariable = datos[2];
            this.operValue = Convert.ToInt32(datos[3]);
        }

        public void Update(Sensors sensor, Comparative comparative, string operVariable, int operValue)
        {
            this.sensor = sensor;
            this.comparative = comparative;
            this.operVariable = operVariable;
            this.operValue = operValue;
        }

        public Surface GetImage()
        {
            // Cargo el recurso.
            ResourceManager res_man; // declare Resource manager to access to the file
            // The icon is looked up by the key "CompSensor" in the Properties.Icons resources of
            // the running assembly and copied into a new Bitmap before being wrapped in a Surface.
            res_man = new ResourceManager("Properties.Icons", Assembly.GetExecutingAssembly());
            // retrieve the Image from the Resources file.
            Surface image = new Surface(new Bitmap((Bitmap)res_man.GetObject("CompSensor")));
            return image;
        }

        /// <summary>
        /// For Luminosity, Bigger and the constant 100 the two lines are "Luz&gt;" and "100". With
        /// the variable "contador" the second line is "con...", and a name shorter than three
        /// characters is kept whole before the dots.
        /// </summary>
        public string[] DataShown()
        {
            string sensorText = "";
            string operText = "";
            string comparativeText = "";
            switch (this.sensor)
            {
                case Sensors.LeftInfrared:
                    sensorText = "Obs_Izq";
                    break;
                case Sensors.LeftOpto:
                    sensorText = "Lin_Izq";
                    break;
                case Sensors.Luminosity:
                    sensorText = "Luz";
                    break;
                case Sensors.RightInfrared:
                    sensorText = "Obs_Dch";
                    break;
                case Sensors.RightOpto:
                    sensorText = "Lin_Dch";
                    break;
            }
            switch (this.comparative)
            {
                case Comparative.Bigger:
                    comparativeText = ">";
                    break;
                case Comparative.BiggerEqual:
                    comparativeText = ">=";
                    break;
                case Comparative.Distinct:
                    comparativeText = "!=";
                    break;
                case Comparative.Equal:
                    comparativeText = "==";
                    break;
                case Comparative.Smaller:
                    comparativeText = "<";
                    break;
                case Comparative.SmallerEqual:
                    comparativeText = "<=";
                    break;
            }
            if (this.operVariable == "constant")
                operText = Convert.ToString(this.operValue);
            else
                operText = this.operVariable.Substring(0, Math.Min(3, this.operVariable.Length)) + "...";
            string[] datos = new string[2];
            datos[0] = sensorText + comparativeText;
            datos[1] = operText;
            return datos;
        }

        /// <summary>
        /// A default block gives "CompSensor;Luminosity,Bigger,constant,0". The text after the
        /// semicolon is the four-field form the string constructor splits.
        /// </summary>
        public string GetPropertiesLine()
        {
            //  0   1   2   3
            // CompSensor;spr,equ,var,val
            string line = Type.ToString() + ";" +
                this.sensor.ToString() + "," +
                this.comparative.ToString() + "," + 
                this.operVariable + "," +
                this.operValue;

            return line;
        }

       /// <summary>
       /// On success the generated code falls through to whatever follows; lFalse is used verbatim
       /// as the jump target.
       /// </summary>
       public ArrayList GetCode(string lFalse)
        {
            // The list is built in a fixed order: banner lines, the sensor read, the comparison,
            // then a closing banner.
            ArrayList codigoDevuelto = new ArrayList();

            codigoDevuelto.Add(";************Module CompSensor******************************************");
            codigoDevuelto.Add("");
            codigoDevuelto.Add(";***********************************************************************");
            codigoDevuelto.Add("");
            // Primero vemos que sensor debemos comparar.
            switch (this.Sensor)
            {
                // Each sensor calls its read routine, then movfw copies that sensor's reading into
                // W. The left and right readings of a pair share one routine and differ only in
                // the register read. Every comparison below acts on this W value.
                case Sensors.LeftInfrared:
                    codigoDevuelto.Add("  call    SEN_OBS_ANALOG");
                    codigoDevuelto.Add("  movfw   SEN_OBS_L");
                    break;
                case Sensors.LeftOpto:
                    codigoDevuelto.Add("  call    SEN_LINE_ANALOG");
                    codigoDevuelto.Add("  movfw   SEN_LINE_L");
                    break;
                case Sensors.Luminosity:
                    codigoDevuelto.Add("  call    SEN_LIGHT");
                    codigoDevuelto.Add("  movfw   SEN_LIGHT_P");
                    break;
                case Sensors.RightInfrared:
                    codigoDevuelto.Add("  call    SEN_OBS_ANALOG");
                    codigoDevuelto.Add("  movfw   SEN_OBS_R");
                    break;
                case Sensors.RightOpto:
                    codigoDevuelto.Add("  call    SEN_LINE_ANALOG");
                    codigoDevuelto.Add("  movfw   SEN_LINE_R");
                    break;
            }

            // Ahora vemos qué comparativa realizar
            switch (this.Comparative)
            {
                case Comparative.Bigger:
                    if (OperVariable == "constant")
                    {
                        // The sensor value is in W. Adding 255 - OperValue carries only when W >
                        // OperValue; for OperValue 100, W = 101 gives 256, so C is set and the
                        // jump is skipped. OperValue outside 0 to 255 gives a literal that does
                        // not fit in one byte.
                        codigoDevuelto.Add("  addlw   ." + (255 - OperValue));
                        codigoDevuelto.Add("  btfss   STATUS,C");
                        codigoDevuelto.Add("  goto    " + lFalse);
                    }
                    else
                    {
                        // subwf leaves variable - W in W. C is set when variable >= sensor, which
                        // means the sensor is not bigger, so the jump is taken.
                        codigoDevuelto.Add("  subwf   " + OperVariable + ",W");
                        codigoDevuelto.Add("  btfsc   STATUS,C");
                        codigoDevuelto.Add("  goto    " + lFalse);
                    }
                    break;
                case Comparative.BiggerEqual:
                    if (OperVariable == "constant")
                    {
                        // sublw computes OperValue - W.
                        codigoDevuelto.Add("  sublw   ." + OperValue);
                        // C set means no borrow, so OperValue >= sensor. With OperValue 100,
                        // sensor 150 clears C and goto $+3 lands past goto lFalse, so the test
                        // passes. Sensor 100 sets C and Z and passes, while sensor 50 sets C,
                        // clears Z and jumps to lFalse.
                        codigoDevuelto.Add("  btfss   STATUS,C");
                        codigoDevuelto.Add("  goto    $+3");
                        codigoDevuelto.Add("  btfss   STATUS,Z");
                        codigoDevuelto.Add("  goto    " + lFalse);
                    }
                    else
                    {
                        // W now holds variable - sensor, so the same steps apply: a clear C means
                        // the sensor is bigger and passes, and a set C passes only with Z set.
                        codigoDevuelto.Add("  subwf   " + OperVariable + ",W");
                        codigoDevuelto.Add("  btfss   STATUS,C");
                        codigoDevuelto.Add("  goto    $+3");
                        codigoDevuelto.Add("  btfss   STATUS,Z");
                        codigoDevuelto.Add("  goto    " + lFalse);
                    }
                    break;
                case Comparative.Distinct:
                    if (OperVariable == "constant")
                    {
                        // Zero is left in W only when the two values are equal, so a set Z jumps
                        // to lFalse.
                        codigoDevuelto.Add("  sublw   ." + OperValue);
                        codigoDevuelto.Add("  btfsc   STATUS,Z");
                        codigoDevuelto.Add("  goto    " + lFalse);
                    }
                    else
                    {
                        codigoDevuelto.Add("  subwf   " + OperVariable + ",W");
                        codigoDevuelto.Add("  btfsc   STATUS,Z");
                        codigoDevuelto.Add("  goto    " + lFalse);
                    }
                    break;
                case Comparative.Equal:
                    if (OperVariable == "constant")
                    {
                        // The order of the subtraction does not matter here because only the zero
                        // flag is read.
                        codigoDevuelto.Add("  sublw   ." + OperValue);
                        codigoDevuelto.Add("  btfss   STATUS,Z");
                        codigoDevuelto.Add("  goto    " + lFalse);
                    }
                    else
                    {
                        codigoDevuelto.Add("  subwf   " + OperVariable + ",W");
                        codigoDevuelto.Add("  btfss   STATUS,Z");
                        codigoDevuelto.Add("  goto    " + lFalse);
                    }
                    break;
                case Comparative.Smaller:
                    if (OperVariable == "constant")
                    {
                        // Adding 256 - OperValue carries when W >= OperValue, so a set C means
                        // "not smaller". No value is below 0, so 0 goes to lFalse.
                        codigoDevuelto.Add(OperValue == 0 ? "  goto    " + lFalse : "  addlw   ." + (255 - OperValue + 1));
                        // For OperValue 100 the literal is 156. Sensor 99 gives 255 with no carry
                        // and passes, while sensor 100 gives 256, sets C and jumps to lFalse.
                        codigoDevuelto.Add("  btfsc   STATUS,C");
                        codigoDevuelto.Add("  goto    " + lFalse);
                    }
                    else
                    {
                        // The variable forms of Smaller and SmallerEqual test variable - sensor
                        // with the same flags; any change here must keep the same table of C and Z
                        // outcomes.
                        codigoDevuelto.Add("  subwf   " + OperVariable + ",W");
                        // C clear means variable < sensor and Z set means equal. Both jump to
                        // lFalse, so the test passes only when the variable is strictly bigger
                        // than the sensor.
                        codigoDevuelto.Add("  btfss   STATUS,C");
                        codigoDevuelto.Add("  goto    " + lFalse);
                        codigoDevuelto.Add("  btfsc   STATUS,Z");
                        codigoDevuelto.Add("  goto    " + lFalse);
                    }
                    break;
                case Comparative.SmallerEqual:
                    if (OperVariable == "constant")
                    {
                        // OperValue - W leaves C set when W <= OperValue; a clear C means the
                        // sensor is bigger.
                        codigoDevuelto.Add("  sublw   ." + OperValue);
                        codigoDevuelto.Add("  btfss   STATUS,C");
                        codigoDevuelto.Add("  goto    " + lFalse);
                    }
                    else
                    {
                        // A set C (variable >= sensor) skips past the failure jump through $+3. A
                        // clear C leaves a nonzero result, so Z is clear and the jump to lFalse is
                        // taken.
                        codigoDevuelto.Add("  subwf   " + OperVariable + ",W");
                        codigoDevuelto.Add("  btfsc   STATUS,C");
                        codigoDevuelto.Add("  goto    $+3");
                        codigoDevuelto.Add("  btfss   STATUS,Z");
                        codigoDevuelto.Add("  goto    " + lFalse);
                    }
                    break;
                // Reached only if comparative holds a value outside the six names handled above; a
                // comment line is emitted instead of code.
                default:
                    codigoDevuelto.Add("; Comparativa no permitida");
                    break;
            }

            codigoDevuelto.Add(";***********************************************************************");

            return codigoDevuelto;
        }

       public Properties.iPropConditional GetClone()
       {
           // Builds a new object from the current fields, so a later Update on either one leaves
           // the other unchanged.
           PropCompSensor property = new PropCompSensor(sensor, comparative, operVariable, operValue);
           return property;
       }

       /// <summary>
       /// Compares operVariable with each listed name and stops at the first match; an empty list
       /// gives false. The sensor is not a variable and is never compared.
       /// </summary>
       public bool VariablesUsed(ArrayList variables)
       {
           foreach (string var in variables)
           {
               if (operVariable == var)
                   return true;
           }

           return false;
       }
    }
}
