/*
 * Holds the settings of one Move step for two motors, a left and a right one. Each motor has a
 * speed given either as a literal value or by a variable name, plus an optional stop by time or by
 * distance and an optional wait for the end of the move. The constructors or Update fill the
 * settings, GetPropertiesLine writes them to disk and the string constructor reads them back.
 * GetCode turns them into assembly lines and DataShown into two short labels.
 */
using System;
using System.Resources;
using SdlDotNet;
using System.Collections;
using System.Drawing;

namespace Properties.PropModules
{
    /// <summary>
    /// Defines the iPropModule Move
    /// </summary>
    public class PropMove : iPropModule
    {
        #region Iproperty members
        /// <summary>
        /// Identifies the module as Move, and GetPropertiesLine writes this name in front of the
        /// saved fields.
        /// </summary>
        public PropertyType Type
        {
            get { return PropertyType.Move; }
        }
        #endregion
        #region Attributes
        /// <summary>
        /// The text "constant" is a marker: while a variable field holds it, GetCode, DataShown and
        /// GetPropertiesLine use the paired value field, here leftValue, instead of a variable
        /// name.
        /// </summary>
        private string leftVariable = "constant";
        public string LeftVariable
        {
            get { return leftVariable; }
        }

        private MoveDirection leftDirection = MoveDirection.Front;
        public MoveDirection LeftDirection
        {
            get { return leftDirection; }
        }

        private int leftValue = 0;
        public int LeftValue
        {
            get { return leftValue; }
        }

        private string rightVariable = "constant";
        public string RightVariable
        {
            get { return rightVariable; }
        }

        private MoveDirection rightDirection = MoveDirection.Front;
        public MoveDirection RightDirection
        {
            get { return rightDirection; }
        }

        private int rightValue = 0;
        public int RightValue
        {
            get { return rightValue; }
        }

        private bool timeEnabled = false;
        public bool TimeEnabled
        {
            get { return timeEnabled; }
        }

        private string timeVariable = "constant";
        public string TimeVariable
        {
            get { return timeVariable; }
        }

        /// <summary>
        /// Time and distance values start at 1 while both speeds start at 0, so a module built with
        /// the default constructor makes GetCode emit only a stop call.
        /// </summary>
        private int timeValue = 1;
        public int TimeValue
        {
            get { return timeValue; }
        }

        private bool distanceEnabled = false;
        public bool DistanceEnabled
        {
            get { return distanceEnabled; }
        }

        private string distanceVariable = "constant";
        public string DistanceVariable
        {
            get { return distanceVariable; }
        }

        private int distanceValue = 1;
        public int DistanceValue
        {
            get { return distanceValue; }
        }

        /// <summary>
        /// When set, GetCode appends a loop that waits for MOT_END before the following code runs.
        /// </summary>
        private bool waitEnabled = false;
        public bool WaitEnabled
        {
            get { return waitEnabled; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Class default constructor.
        /// </summary>
        public PropMove()
            : base()
        {
        }
        /// <summary>
        /// Class constructor defines the variables of the module.
        /// </summary>
        public PropMove(string leftVariable, MoveDirection leftDirection, int leftValue, string rightVariable, MoveDirection rightDirection, int rightValue, bool timeEnabled, string timeVariable, int timeValue, bool distanceEnabled, string distanceVariable, int distanceValue, bool waitEnabled)
            : base()
        {
            // Stores every argument as given, in the same order GetPropertiesLine writes them.
            this.leftVariable = leftVariable;
            this.leftDirection = leftDirection;
            this.leftValue = leftValue;
            this.rightVariable = rightVariable;
            this.rightDirection = rightDirection;
            this.rightValue = rightValue;
            this.timeEnabled = timeEnabled;
            this.timeVariable = timeVariable;
            this.timeValue = timeValue;
            this.distanceEnabled = distanceEnabled;
            this.distanceVariable = distanceVariable;
            this.distanceValue = distanceValue;
            this.waitEnabled = waitEnabled;
        }
        /// <summary>
        /// Class constructor, defines variables of the module by the params. The params are in the properties format described in GetPropertiesLine().
        /// </summary>
        public PropMove(string propertiesData)
        {
            // Expects the comma-separated part of GetPropertiesLine after its "Move;" prefix, in
            // the same order of thirteen fields, so the caller must strip the prefix or it ends up
            // inside leftVariable. Fewer than thirteen fields throws IndexOutOfRangeException, and
            // a non-numeric value field makes Convert.ToInt32 throw FormatException.
            string[] data = propertiesData.Split(',');
            leftVariable = data[0];
            // Only the exact text "Front" gives Front, and any other text, such as "front",
            // becomes Back.
            if (data[1] == MoveDirection.Front.ToString()) leftDirection = MoveDirection.Front;
            else leftDirection = MoveDirection.Back;
            leftValue = Convert.ToInt32(data[2]);
            rightVariable = data[3];
            if (data[4] == MoveDirection.Front.ToString()) rightDirection = MoveDirection.Front;
            else rightDirection = MoveDirection.Back;
            rightValue = Convert.ToInt32(data[5]);
            // Only the exact text "False", as bool.ToString writes it, gives false, and any other
            // text, including "false", gives true. The distance and wait flags follow the same
            // rule.
            if (data[6] == "False") timeEnabled = false;
            else timeEnabled = true;
            timeVariable = data[7];
            timeValue = Convert.ToInt32(data[8]);
            if (data[9] == "False") distanceEnabled = false;
            else distanceEnabled = true;
            distanceVariable = data[10];
            distanceValue = Convert.ToInt32(data[11]);
            if (data[12] == "False") waitEnabled = false;
            else waitEnabled = true;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Method that updates the variables of the module.
        /// </summary>
        public void Update(string leftVariable, MoveDirection leftDirection, int leftValue, string rightVariable, MoveDirection rightDirection, int rightValue, bool timeEnabled, string timeVariable, int timeValue, bool distanceEnabled, string distanceVariable, int distanceValue, bool waitEnabled)
        {
            // Overwrites every setting together, with the same parameter order as the full
            // constructor.
            this.leftVariable = leftVariable;
            this.leftDirection = leftDirection;
            this.leftValue = leftValue;
            this.rightVariable = rightVariable;
            this.rightDirection = rightDirection;
            this.rightValue = rightValue;
            this.timeEnabled = timeEnabled;
            this.timeVariable = timeVariable;
            this.timeValue = timeValue;
            this.distanceEnabled = distanceEnabled;
            this.distanceVariable = distanceVariable;
            this.distanceValue = distanceValue;
            this.waitEnabled = waitEnabled;
        }
        /// <summary>
        /// Returns the image for the module "Move".
        /// </summary>
        public Surface GetImage()
        {
            // Looks up the image named "Move" in the assembly's Properties.Icons resources and
            // wraps a new Bitmap of it in a new Surface on each call.
            ResourceManager icons = new ResourceManager("Properties.Icons", typeof(PropMove).Assembly);
            Surface img = new Surface(new Bitmap((Image)icons.GetObject("Move")));
            return img;
        }
        /// <summary>
        /// Gets a string array with the data to show in the moving window.
        /// </summary>
        public string[] DataShown()
        {
            //INFORMACIÓN DEL MOVIMIENTO QUE SE MUESTRA EN LA COREOGRAFÍA
            string leftData = "";
            string rightData = "";
            // Each label starts with a minus for Back or a space for Front, then the constant
            // speed or the shortened variable name. For example, Back with value 50 gives
            // "VEL_I:-50", and Front with variable "ab" gives "VEL_I: ab..." because Math.Min
            // keeps short names whole.
            if (leftDirection == MoveDirection.Back) leftData = "VEL_I:-";
            else leftData = "VEL_I: ";
            // Variable names are cut to three characters plus "...".
            if (leftVariable == "constant") leftData += leftValue.ToString();
            else leftData += leftVariable.Substring(0, Math.Min(3, leftVariable.Length)) + "...";
            if (rightDirection == MoveDirection.Back) rightData += "VEL_D:-";
            else rightData += "VEL_D: ";
            if (rightVariable == "constant") rightData += rightValue.ToString();
            else rightData += rightVariable.Substring(0, Math.Min(3, rightVariable.Length)) + "...";

            string[] data = { leftData, rightData };
            return data;
        }
        /// <summary>
        /// Gets the line that defines this object, to save the properties.
        /// </summary>
        public string GetPropertiesLine() //INFORMACIÓN DE LA PROPIEDAD PARA GUARDAR EN DISCO
        {
            // Writes Type, a semicolon, then the thirteen fields joined by commas, with enums and
            // bools going through ToString. For example:
            // "Move;constant,Front,40,constant,Back,40,True,constant,5,False,constant,1,False". A
            // variable name containing a comma would shift every later field when the string
            // constructor reads it back.
            return Type.ToString() + ";" + leftVariable + "," + leftDirection + "," + leftValue + "," + rightVariable + "," + rightDirection + "," + rightValue + "," + timeEnabled + "," + timeVariable + "," + timeValue + "," +
                distanceEnabled + "," + distanceVariable + "," + distanceValue + "," + waitEnabled;
        }
        /// <summary>
        /// Gets the code that calls the module written by the user, without the variable definition.
        /// </summary>
        public ArrayList GetCode()
        {
            ArrayList result = new ArrayList();
            result.Add(";************Module Move*************************************************");
            result.Add("");
            result.Add(";***********************************************************************");
            // Picks one of three shapes. If both speeds are constant zero, it emits only MOT_STOP,
            // whatever the directions and stop settings. If both speeds are equal constants in the
            // same direction, it drives both motors together through MOT_STR. Anything else,
            // including the same speed in opposite directions or any variable speed, sets each
            // motor separately through MOT_CHA_VEL.
            if(leftVariable == "constant" && rightVariable == "constant" && leftValue == 0 && rightValue == 0)
            {
                result.Add("  call    MOT_STOP");
            }
            else if(leftVariable == "constant" && rightVariable == "constant" && leftValue == rightValue && leftDirection == rightDirection)
            {
                // Example: both speeds constant 30 Front, with time enabled and constant 5, gives
                // movlw .30, movwf MOT_VEL, bsf MOT_CON,COMTYPE, movlw .5, movwf MOT_T_DIST_ANG,
                // bsf MOT_CON,FWDBACK, call MOT_STR.
                result.Add("  movlw   ." + leftValue);
                result.Add("  movwf   MOT_VEL");
                //Si hay que hacer una parada por tiempo...
                if (timeEnabled)
                {
                    // Time is checked first, so when both timeEnabled and distanceEnabled are set
                    // only the time stop is emitted. COMTYPE is set for a time stop and for the
                    // default, and cleared for a distance stop.
                    result.Add("  bsf     MOT_CON,COMTYPE");
                    //Cargar el tiempo
                    if (timeVariable == "constant") result.Add("  movlw   ." + timeValue);
                    else result.Add("  movfw   " + timeVariable);
                }
                //Si hay que hacer una parada por distancia
                else if (distanceEnabled)
                {
                    result.Add("  bcf     MOT_CON,COMTYPE");
                    //Cargar la distancia
                    if (distanceVariable == "constant") result.Add("  movlw   ." + distanceValue);
                    else result.Add("  movfw   " + distanceVariable);
                }
                //Por defecto, poner... tiempo 0
                else
                {
                    result.Add("  bsf     MOT_CON,COMTYPE");
                    result.Add("  movlw   .0");
                }
                // Whichever branch ran, W now holds the time, the distance or 0, and this stores
                // it in MOT_T_DIST_ANG.
                result.Add("  movwf   MOT_T_DIST_ANG");
                if (leftDirection == MoveDirection.Front) result.Add("  bsf     MOT_CON,FWDBACK");
                else result.Add("  bcf     MOT_CON,FWDBACK");
                result.Add("  call    MOT_STR");
            }
            else
            {
                //Primero, el motor izquierdo
                result.Add(";*************************[Motor izquierdo]******************************");
                // A variable speed is loaded with movfw from the named register instead of a
                // literal.
                if (leftVariable == "constant")
                {
                    result.Add("  movlw   ." + leftValue);
                }
                else
                {
                    result.Add("  movfw   " + leftVariable);
                }
                result.Add("  movwf   MOT_VEL");
                //Si hay que hacer una parada por tiempo...
                if (timeEnabled)
                {
                    result.Add("  bsf     MOT_CON,COMTYPE");
                    //Cargar el tiempo
                    if (timeVariable == "constant") result.Add("  movlw   ." + timeValue);
                    else result.Add("  movfw   " + timeVariable);
                }
                //Si hay que hacer una parada por distancia
                else if (distanceEnabled)
                {
                    result.Add("  bcf     MOT_CON,COMTYPE");
                    //Cargar la distancia
                    if (distanceVariable == "constant") result.Add("  movlw   ." + distanceValue);
                    else result.Add("  movfw   " + distanceVariable);
                }
                //Por defecto, poner... que lo pare la velocidad
                else 
                {
                    result.Add("  bsf     MOT_CON,COMTYPE");
                    result.Add("  movlw   .0");
                }
                result.Add("  movwf   MOT_T_DIST_ANG");
                if (leftDirection == MoveDirection.Front) result.Add("  bsf     MOT_CON,FWDBACK");
                else result.Add("  bcf     MOT_CON,FWDBACK");
                // RL is cleared here for the left motor and set below for the right one. Each
                // block writes MOT_VEL, MOT_T_DIST_ANG and the control bits again, because both
                // MOT_CHA_VEL calls read the same registers.
                result.Add("  bcf     MOT_CON,RL");
                result.Add("  call    MOT_CHA_VEL");
                //Ahora, el motor derecho
                result.Add(";*************************[Motor derecho]********************************");
                if (rightVariable == "constant")
                {
                    result.Add("  movlw   ." + rightValue);
                }
                else
                {
                    result.Add("  movfw   " + rightVariable);
                }
                result.Add("  movwf   MOT_VEL");
                //Si hay que hacer una parada por tiempo...
                if (timeEnabled)
                {
                    result.Add("  bsf     MOT_CON,COMTYPE");
                    //Cargar el tiempo
                    if (timeVariable == "constant") result.Add("  movlw   ." + timeValue);
                    else result.Add("  movfw   " + timeVariable);
                }
                //Si hay que hacer una parada por distancia
                else if (distanceEnabled)
                {
                    result.Add("  bcf     MOT_CON,COMTYPE");
                    //Cargar la distancia
                    if (distanceVariable == "constant") result.Add("  movlw   ." + distanceValue);
                    else result.Add("  movfw   " + distanceVariable);
                }
                //Por defecto, poner... que lo pare la velocidad
                else
                {
                    result.Add("  bsf     MOT_CON,COMTYPE");
                    result.Add("  movlw   .0");
                }
                result.Add("  movwf   MOT_T_DIST_ANG");
                if (rightDirection == MoveDirection.Front) result.Add("  bsf     MOT_CON,FWDBACK");
                else result.Add("  bcf     MOT_CON,FWDBACK");
                result.Add("  bsf     MOT_CON,RL");
                result.Add("  call    MOT_CHA_VEL");
            }
            // btfss skips the goto once MOT_END is set, and goto $-1 jumps back to the test, so
            // the program spins here until that bit is set. This loop is added in all three
            // shapes, the stop call included.
            if (waitEnabled)
            {
                result.Add("  btfss   MOT_END");
                result.Add("  goto    $-1");
            }
            result.Add(";***********************************************************************");
            return result;
        } 
        /// <summary>
        /// Gets a clone of the module.
        /// </summary>
        public iPropModule GetClone()
        {
            // Builds a new module from the current field values, so a later Update on the clone
            // leaves this one unchanged.
            return new PropMove(this.leftVariable, this.leftDirection, this.leftValue, this.rightVariable, this.rightDirection, this.rightValue, this.timeEnabled, this.timeVariable, this.timeValue, this.distanceEnabled, this.distanceVariable, this.distanceValue, this.waitEnabled);
        }
        /// <summary>
        /// Method that determines if any of the variables of the param is used in the module.
        /// </summary>
        public bool VariablesUsed(ArrayList variables)
        {
            // Returns true at the first name in the list that equals any of the four variable
            // fields, and false for an empty list. The time and distance variables count even
            // while their stops are disabled.
            foreach(string s in variables)
            {
                if (leftVariable == s) return true;
                if (rightVariable == s) return true;
                if (timeVariable == s) return true;
                if (distanceVariable == s) return true;
            }
            return false;
        }
        #endregion
    }
}
