/*
 * Describes a robot curve step: speed, forward or back, which side, radius, an optional limit by
 * time or distance, and whether to wait until the motion ends. Each numeric setting is either a
 * literal value or the name of a user variable, and the name "constant" selects the literal. The
 * step is built from fields, from its saved comma text, or empty plus Update, and
 * GetPropertiesLine writes the same thirteen fields in the order the parsing constructor reads
 * them. DataShown, GetImage and GetCode give the block captions, the icon, and assembly lines that
 * load the motor registers and call MOT_CUR.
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
    /// Curva del robot.
    /// </summary>
    public class PropCurve : Properties.iPropModule
    {
        private string speedVariable = "constant"; // Velocidad de la curva.
        private MoveDirection moveDirection = MoveDirection.Front; // Si es delante o atrás.
        /// <summary>
        /// The literal speed is used only while speedVariable is "constant". The radius, time and
        /// distance fields below pair up the same way.
        /// </summary>
        private int speedValue = 10;
        private MoveSide moveSide = MoveSide.Left; // Qué motor reduce la velocidad (derecha o izquierda)?
        private string radioVariable = "constant"; // Radio de la curva.
        private int radioValue = 1;
        private bool timeEnabled = false; // Hemos seleccionado tiempo?
        private string timeVariable = "constant";
        private int timeValue = 1;
        private bool distanceEnabled = false; // Hemos seleccionado distancia?
        private string distanceVariable = "constant";
        private int distanceValue = 1;
        private bool waitEnabled = false; // Esperamos a que se complete el movimiento?
        
        public PropertyType Type
        {
            get { return PropertyType.Curve; }
        }

        public string SpeedVariable
        {
            get { return speedVariable; }
        }

        public MoveDirection MoveDirection
        {
            get { return moveDirection; }
        }

        public int SpeedValue
        {
            get { return speedValue; }
        }

        public MoveSide MoveSide
        {
            get { return moveSide; }
        }

        public string RadioVariable
        {
            get { return radioVariable; }
        }

        public int RadioValue
        {
            get { return radioValue; }
        }
        
        public bool TimeEnabled
        {
            get { return timeEnabled; }
        }

        public string TimeVariable
        {
            get { return timeVariable; }
        }

        public int TimeValue
        {
            get { return timeValue; }
        }

        public bool DistanceEnabled
        {
            get { return distanceEnabled; }
        }

        public string DistanceVariable
        {
            get { return distanceVariable; }
        }

        public int DistanceValue
        {
            get { return distanceValue; }
        }

        public bool WaitEnabled
        {
            get { return waitEnabled; }
        }

        public PropCurve()
        {

        }

        public PropCurve(string speedVariable, MoveDirection moveDirection, int speedValue, MoveSide moveSide, string radioVariable, int radioValue, 
            bool timeEnabled, string timeVariable, int timeValue, bool distanceEnabled, string distanceVariable, int distanceValue, 
            bool waitEnabled)
        {
            this.speedVariable = speedVariable;
            this.moveDirection = moveDirection;
            this.speedValue = speedValue;
            this.moveSide = moveSide;
            this.radioVariable = radioVariable;
            this.radioValue = radioValue;
            this.timeEnabled = timeEnabled;
            this.timeVariable = timeVariable;
            this.timeValue = timeValue;
            this.distanceEnabled = distanceEnabled;
            this.distanceVariable = distanceVariable;
            this.distanceValue = distanceValue;
            this.waitEnabled = waitEnabled;
        }

        /// <summary>
        /// Expects the thirteen comma fields that follow the type name. Fewer fields throw
        /// IndexOutOfRangeException, and a non-numeric value field throws from Convert.ToInt32.
        /// </summary>
        public PropCurve(string propertyData)
        {
            // 0    1   2   3   4   5   6   7   8   9   10  11  12
            // Curve;spd,fwd,spdVal,lft,radio,radVal,tme,tmeVar,tmeVal,dst,dstVar,dstVal,wait
            // Dividimos los datos.
            string[] datos = propertyData.Split(',');
            speedVariable = datos[0];
            // Any text other than "Front" gives Back, and any text other than "Left" gives Right.
            if (datos[1] == "Front")
                moveDirection = MoveDirection.Front;
            else
                moveDirection = MoveDirection.Back;
            speedValue = Convert.ToInt32(datos[2]);
            if (datos[3] == "Left")
                moveSide = MoveSide.Left;
            else
                moveSide = MoveSide.Right;
            radioVariable = datos[4];
            radioValue = Convert.ToInt32(datos[5]);
            // Only the exact text "False" turns a flag off, which matches what bool.ToString
            // writes. Anything else, including "false", reads as true.
            if (datos[6] == "False")
                timeEnabled = false;
            else
                timeEnabled = true;
            timeVariable = datos[7];
            timeValue = Convert.ToInt32(datos[8]);
            if (datos[9] == "False")
                distanceEnabled = false;
            else
                distanceEnabled = true;
            distanceVariable = datos[10];
            distanceValue = Convert.ToInt32(datos[11]);
            if (datos[12] == "False")
                waitEnabled = false;
            else
                waitEnabled = true;
        }

        public void Update(string speedVariable, MoveDirection moveDirection, int speedValue, MoveSide moveSide, string radioVariable, int radioValue,
            bool timeEnabled, string timeVariable, int timeValue, bool distanceEnabled, string distanceVariable, int distanceValue,
            bool waitEnabled)
        {
            this.speedVariable = speedVariable;
            this.moveDirection = moveDirection;
            this.speedValue = speedValue;
            this.moveSide = moveSide;
            this.radioVariable = radioVariable;
            this.radioValue = radioValue;
            this.timeEnabled = timeEnabled;
            this.timeVariable = timeVariable;
            this.timeValue = timeValue;
            this.distanceEnabled = distanceEnabled;
            this.distanceVariable = distanceVariable;
            this.distanceValue = distanceValue;
            this.waitEnabled = waitEnabled;
        }

        /// <summary>
        /// Enums and bools are written by name. For the field defaults this gives
        /// "Curve;constant,Front,10,Left,constant,1,False,constant,1,False,constant,1,False", which
        /// the parsing constructor reads back field for field.
        /// </summary>
        public string GetPropertiesLine()
        {
            // Curve;varvel,fwdback,valvel,rl,varradio,valradio,time,vartime,valtime,dist,vardist,valdist,wait
            string line = Type.ToString() + ";" +
                speedVariable + "," +
                moveDirection + "," +
                speedValue + "," +
                moveSide + "," +
                radioVariable + "," +
                radioValue + "," +
                timeEnabled + "," +
                timeVariable + "," +
                timeValue + "," +
                distanceEnabled + "," +
                distanceVariable + "," +
                distanceValue + "," +
                waitEnabled.ToString();
            return line;
        }

        public Surface GetImage()
        {
            // Cargo el recurso.
            ResourceManager res_man; // declare Resource manager to access to the file

            res_man = new ResourceManager("Properties.Icons", Assembly.GetExecutingAssembly());

            // retrieve the Image from the Resources file.
            Surface image = new Surface(new Bitmap((Bitmap)res_man.GetObject("Curve")));
            return image;
        }

        public string[] DataShown()
        {
            string data = "";
            string data2 = "";
            // With Back, speed 10 and radius 1 as literals, the first caption reads "VEL:-10  RAD:
            // 1". A speed variable named "velocidad" shows as "VEL: vel...".
            if (this.moveDirection == MoveDirection.Back)
                data = "VEL:-";
            else
                data = "VEL: ";
            if (this.speedVariable == "constant")
                data += speedValue.ToString();
            else
                data = data + this.speedVariable.Substring(0, Math.Min(3, this.speedVariable.Length)) + "...";
            if (this.radioVariable == "constant")
                data = data + "  RAD: " + this.radioValue.ToString();
            else
                data = data + "  RAD: " + this.radioVariable.Substring(0, Math.Min(3, this.radioVariable.Length)) + "...";
            if (this.moveSide == MoveSide.Left)
                data2 = "DIR: Izq";
            else
                data2 = "DIR: Dch";
            string[] datos = new string[2];
            datos[0] = data;
            datos[1] = data2;
            return datos;
        }

        public ArrayList GetCode()
        {
            ArrayList codigoDevuelto = new ArrayList();

            codigoDevuelto.Add(";************Module Curve***********************************************");
            codigoDevuelto.Add("");
            codigoDevuelto.Add(";***********************************************************************");

            // Speed goes through W into MOT_VEL. movlw with a "." prefix loads the literal as a
            // decimal number, as in "  movlw   .10", while movfw loads the variable's contents.
            if (speedVariable == "constant")
            {
                codigoDevuelto.Add("  movlw   ." + this.speedValue);
            }
            else
            {
                codigoDevuelto.Add("  movfw   " + this.speedVariable);
            }

            codigoDevuelto.Add("  movwf   MOT_VEL");

            // Time takes precedence, so when both time and distance are enabled only the time
            // value is emitted. COMTYPE is set for time and cleared for distance.
            if (timeEnabled)
            {
                codigoDevuelto.Add("  bsf MOT_CON,COMTYPE");
                if (this.TimeVariable == "constant")
                    codigoDevuelto.Add("  movlw   ." + this.TimeValue);
                else
                    codigoDevuelto.Add("  movfw   " + this.TimeVariable);
            }
            else if (distanceEnabled)
            {
                codigoDevuelto.Add("  bcf MOT_CON,COMTYPE");
                if (this.DistanceVariable == "constant")
                    codigoDevuelto.Add("  movlw   ." + this.DistanceValue);
                else
                    codigoDevuelto.Add("  movfw   " + this.DistanceVariable);
            }
            else
            {
                // With neither limit chosen, COMTYPE is set as it is for time, and MOT_T_DIST_ANG
                // receives 0.
                codigoDevuelto.Add("  bsf MOT_CON,COMTYPE");
                codigoDevuelto.Add("  movlw   .0");
            }
            
            codigoDevuelto.Add("  movwf   MOT_T_DIST_ANG");
            
            if (radioVariable == "constant")
                codigoDevuelto.Add("  movlw   ." + this.radioValue);
            else
                codigoDevuelto.Add("  movfw   " + this.radioVariable);

            codigoDevuelto.Add("  movwf   MOT_RAD");

            // The RL bit is cleared for Right and set for Left, and FWDBACK is set for Front and
            // cleared for Back. All of this happens before MOT_CUR is called, once every register
            // is loaded.
            if (this.moveSide == MoveSide.Right)
                codigoDevuelto.Add("  bcf MOT_CON,RL");
            else
                codigoDevuelto.Add("  bsf MOT_CON,RL");

            if (this.moveDirection == MoveDirection.Front)
                codigoDevuelto.Add("  bsf MOT_CON,FWDBACK");
            else
                codigoDevuelto.Add("  bcf MOT_CON,FWDBACK");

            codigoDevuelto.Add("  call    MOT_CUR");

            // When waiting is enabled, btfss skips the goto only once MOT_END is set, so the
            // program loops on goto $-1 until the curve ends. Otherwise execution continues right
            // after MOT_CUR.
            if (waitEnabled)
            {
                codigoDevuelto.Add("  btfss   MOT_END");
                codigoDevuelto.Add("   goto    $-1");
            }

            codigoDevuelto.Add(";***********************************************************************");

            return codigoDevuelto;
        }

        public Properties.iPropModule GetClone()
        {
            // The clone is made by calling Update on an empty instance, so every field is copied
            // and the clone can be edited separately.
            PropCurve property = new PropCurve();
            property.Update(speedVariable, moveDirection, speedValue, moveSide, radioVariable, radioValue, timeEnabled, timeVariable,
                timeValue, distanceEnabled, distanceVariable, distanceValue, waitEnabled);
            return property;
        }

        public bool VariablesUsed(ArrayList variables)
        {
            // All four names are compared whether or not time or distance is enabled, so an unused
            // time or distance variable still counts as in use.
            foreach (string var in variables)
            {
                if (speedVariable == var)
                    return true;
                else if (radioVariable == var)
                    return true;
                else if (timeVariable == var)
                    return true;
                else if (distanceVariable == var)
                    return true;
            }

            return false;
        }
    }
}
