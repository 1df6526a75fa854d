/*
 * Stores a target variable name and a sensor choice, and turns them into a saved text line, a
 * two-line label, an icon, and the assembler that reads the sensor into the variable. The text
 * GetPropertiesLine writes after its type prefix is the two-field form the string constructor
 * parses back. Update and the field constructor set the same two fields directly. There is no
 * "constant" case here: the variable name goes into the movwf line as written.
 */
using System;
using System.Drawing;
using SdlDotNet;
using System.Collections;
using System.Resources;
using System.Reflection;

namespace Properties.PropModules
{
    /// <summary>
    /// Block that reads one sensor and stores its value in a single user variable.
    /// </summary>
    public class PropAssignSensor : Properties.iPropModule
    {
        /// <summary>
        /// Used as written as the first saved field and as the movwf destination in GetCode.
        /// </summary>
        private string variable = ""; // Variable donde queremos que vaya el dato del sensor.
        /// <summary>
        /// Also the sensor of a block made with the parameterless constructor.
        /// </summary>
        private Sensors sensor = Sensors.Luminosity;

        public PropertyType Type
        {
            get { return PropertyType.AssignSensor; }
        }

        public string Variable
        {
            get { return variable; }
        }

        public Sensors Sensor
        {
            get { return sensor; }
        }
        
        public PropAssignSensor()
        {

        }

        public PropAssignSensor(string variable, Sensors sensor)
        {
            this.variable = variable;
            this.sensor = sensor;
        }

        /// <summary>
        /// Expects two comma fields after the "AssignSensor;" prefix. An unknown sensor name keeps
        /// Luminosity, and a missing second field throws.
        /// </summary>
        public PropAssignSensor(string propertyData)
        {
            // 0    1
            // AssignSensor;var,Sensor
            // Dividimos los datos.
            string[] datos = propertyData.Split(',');
            // Any text, including an empty field, is taken as the variable name. A name holding a
            // comma would push part of it into the sensor field when the saved line is split
            // again.
            variable = datos[0];
            // The cases match the enum names GetPropertiesLine writes, so a saved line reads back
            // to the same sensor.
            switch (datos[1])
            {
                case "LeftOpto":
                    sensor = Sensors.LeftOpto;
                    break;
                case "RightOpto":
                    sensor = Sensors.RightOpto;
                    break;
                case "LeftInfrared":
                    sensor = Sensors.LeftInfrared;
                    break;
                case "RightInfrared":
                    sensor = Sensors.RightInfrared;
                    break;
                case "Luminosity":
                    sensor = Sensors.Luminosity;
                    break;
            }

        }

        public void Update(string variable, Sensors sensor)
        {
            this.variable = variable;
            this.sensor = sensor;
        }

        public string GetPropertiesLine()
        {
            // The sensor is written by enum name, which the parsing constructor matches
            // case-sensitively.
            string line = this.Type.ToString() + ";" + this.variable + "," + this.sensor.ToString();
            return line;
        }

        public Surface GetImage()
        {
            // Cargo el recurso.
            ResourceManager res_man; // declare Resource manager to access to the file

            // The icon is looked up by the key "AssignSensor" in the Properties.Icons resources of
            // the running assembly.
            res_man = new ResourceManager("Properties.Icons", Assembly.GetExecutingAssembly());

            // retrieve the Image from the Resources file.
            Surface image = new Surface(new Bitmap((Bitmap)res_man.GetObject("AssignSensor")));
            return image;
        }

        public string[] DataShown()
        {
            string data = "";
            string data2 = "";

            // For the variable "distancia" this gives "dis...=". Shorter names are kept whole, so
            // "x" gives "x...=".
            data = this.variable.Substring(0, Math.Min(3, this.variable.Length)) + "...=";

            switch (this.sensor)
            {
                case Sensors.LeftInfrared:
                    data2 = "Obs_Izq";
                    break;
                case Sensors.LeftOpto:
                    data2 = "Lin_Izq";
                    break;
                case Sensors.Luminosity:
                    data2 = "Luz";
                    break;
                case Sensors.RightInfrared:
                    data2 = "Obs_Dch";
                    break;
                case Sensors.RightOpto:
                    data2 = "Lin_Dch";
                    break;
            }
            
            string[] datos = new string[2];
            datos[0] = data;
            datos[1] = data2;
            return datos;
        }

        public ArrayList GetCode()
        {
            ArrayList codigoDevuelto = new ArrayList();

            codigoDevuelto.Add(";************Module Capture*********************************************");
            codigoDevuelto.Add("");
            codigoDevuelto.Add(";***********************************************************************");
            codigoDevuelto.Add("");
                // Each sensor calls its read routine first, then copies that sensor's reading into
                // the variable.
                switch (this.Sensor)
                {
                    // A sensor value matching none of these five cases emits only the two banners,
                    // with no read or store. The left and right infrared readings share
                    // SEN_OBS_ANALOG, and the left and right line readings share SEN_LINE_ANALOG.
                    case Sensors.LeftInfrared:
                        codigoDevuelto.Add("  call    SEN_OBS_ANALOG");
                        codigoDevuelto.Add("  movfw   SEN_OBS_L");
                        codigoDevuelto.Add("  movwf   " + this.Variable);
                        break;
                    case Sensors.LeftOpto:
                        codigoDevuelto.Add("  call    SEN_LINE_ANALOG");
                        codigoDevuelto.Add("  movfw   SEN_LINE_L");
                        codigoDevuelto.Add("  movwf   " + this.Variable);
                        break;
                    case Sensors.Luminosity:
                        codigoDevuelto.Add("  call    SEN_LIGHT");
                        codigoDevuelto.Add("  movfw   SEN_LIGHT_P");
                        codigoDevuelto.Add("  movwf   " + this.Variable);
                        break;
                    case Sensors.RightInfrared:
                        codigoDevuelto.Add("  call    SEN_OBS_ANALOG");
                        codigoDevuelto.Add("  movfw   SEN_OBS_R");
                        codigoDevuelto.Add("  movwf   " + this.Variable);
                        break;
                    case Sensors.RightOpto:
                        codigoDevuelto.Add("  call    SEN_LINE_ANALOG");
                        codigoDevuelto.Add("  movfw   SEN_LINE_R");
                        codigoDevuelto.Add("  movwf   " + this.Variable);
                        break;
                }


            codigoDevuelto.Add(";***********************************************************************");

            return codigoDevuelto;
        }

        public Properties.iPropModule GetClone()
        {
            // Returns a new object with the same name and sensor, so a later Update on either one
            // leaves the other unchanged.
            return new PropAssignSensor(variable, sensor);
        }


        /// <summary>
        /// Stops at the first list entry equal to the variable name; an empty list gives false.
        /// </summary>
        public bool VariablesUsed(ArrayList variables)
        {
            foreach (string var in variables)
            {
                if (variable == var)
                    return true;
            }

            return false;
        }
    }
}
