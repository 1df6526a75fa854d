/*
 * Holds the settings for one motor rotation step and turns them into three forms: a saved text
 * line, two short display labels, and assembly instruction lines. GetPropertiesLine writes the
 * type name, a semicolon, then the twelve fields in the same order the string constructor reads
 * them back. A variable field equal to "constant" means the matching numeric value is used. Any
 * other value is taken as the name of a program variable to read at run time.
 */
namespace Properties.PropModules
{
    using System;
    using System.Collections;
    using System.Resources;
    using SdlDotNet;

    public class PropRotate : iPropModule
    {
        /// <summary>
        /// These initial values are what the parameterless constructor leaves in place: Center,
        /// constant speed 1, Front, Left, time and radio off, no wait.
        /// </summary>
        private RotateMode mode = RotateMode.Center;

        //velocity
        private string speedVariable = "constant";
        /// <summary>
        /// When speedVariable is "constant", speedValue is emitted as a literal. Otherwise
        /// speedValue is kept but ignored by GetCode and DataShown.
        /// </summary>
        private int speedValue = 1;

        //direction
        private MoveDirection moveDirection = Properties.MoveDirection.Front;
        private MoveSide moveSide = Properties.MoveSide.Left;

        //time
        private bool timeEnabled = false;
        /// <summary>
        /// Same "constant" rule as the speed fields, used only when timeEnabled is true.
        /// </summary>
        private string timeVariable = "constant";
        private int timeValue = 1;

        //radio
        private bool radioEnabled = false;
        /// <summary>
        /// Same "constant" rule, used only when radioEnabled is true and timeEnabled is false.
        /// </summary>
        private string radioVariable = "constant";
        private int radioValue = 1;

        //other
        private bool waitEnabled=false;

        public PropertyType Type
        {
            get
            {
                return PropertyType.Rotate;
            }
        }

        public RotateMode Mode
        {
            get
            {
                return this.mode;
            }
        }

        public string SpeedVariable
        {
            get
            {
                return this.speedVariable;
            }
        }

        public int SpeedValue
        {
            get
            {
                return this.speedValue;
            }
        }

        public MoveDirection MoveDirection
        {
            get
            {
                return this.moveDirection;
            }
        }

        public MoveSide MoveSide
        {
            get
            {
                return this.moveSide;
            }
        }

        public bool TimeEnabled
        {
            get
            {
                return this.timeEnabled;
            }
        }

        public string TimeVariable
        {
            get
            {
                return this.timeVariable;
            }
        }

        public int TimeValue
        {
            get
            {
                return this.timeValue;
            }
        }

        public bool RadioEnabled
        {
            get
            {
                return this.radioEnabled;
            }
        }

        public string RadioVariable
        {
            get
            {
                return this.radioVariable;
            }
        }

        public int RadioValue
        {
            get
            {
                return this.radioValue;
            }
        }

        public bool WaitEnabled
        {
            get
            {
                return this.waitEnabled;
            }
        }


        /// <summary>
        /// Keeps every field at its declared default.
        /// </summary>
        public PropRotate()
        {
        }

        public PropRotate(RotateMode mode, string speedVariable, int speedValue, MoveDirection moveDirection, MoveSide moveSide, bool timeEnabled, string timeVariable, int timeValue, bool radioEnabled, string radioVariable, int radioValue, bool waitEnabled)
        {
            this.mode = mode;
            this.speedVariable = speedVariable;
            this.speedValue = speedValue;
            this.moveDirection = moveDirection;
            this.moveSide = moveSide;
            this.timeEnabled = timeEnabled;
            this.timeVariable = timeVariable;
            this.timeValue = timeValue;
            this.radioEnabled = radioEnabled;
            this.radioVariable = radioVariable;
            this.radioValue = radioValue;
            this.waitEnabled = waitEnabled;
        }

        /// <summary>
        /// Expects at least twelve comma-separated fields. Fewer throw IndexOutOfRangeException,
        /// and non-numeric text at positions 2, 7 or 10 makes Convert.ToInt32 throw. For example,
        /// "Wheel,constant,5,Back,Right,True,constant,10,False,constant,1,False" gives Wheel, speed
        /// 5, Back, Right, time 10.
        /// </summary>
        public PropRotate(string propertyData)
        {
            // Fields are not trimmed, so " Front" does not match and becomes Back. A variable name
            // containing a comma would shift every later field.
            string[] data = propertyData.Split(',');

            // Each enum test checks one exact spelling and sends every other text to the opposite
            // value.
            if (data[0] == "Center") this.mode = RotateMode.Center;
            else this.mode = RotateMode.Wheel;

            this.speedVariable = data[1];
            this.speedValue = Convert.ToInt32(data[2]);

            if (data[3] == "Front") this.moveDirection = Properties.MoveDirection.Front;
            else this.moveDirection = Properties.MoveDirection.Back;

            if (data[4] == "Left") this.moveSide = Properties.MoveSide.Left;
            else this.moveSide = Properties.MoveSide.Right;

            // Only the exact text "False" gives false. "True", "false" or anything else gives
            // true, which matches how bool.ToString writes these fields.
            if (data[5] == "False") this.timeEnabled = false;
            else this.timeEnabled = true;
            this.timeVariable = data[6];
            this.timeValue = Convert.ToInt32(data[7]);

            if (data[8] == "False") this.radioEnabled = false;
            else this.radioEnabled = true;
            this.radioVariable = data[9];
            this.radioValue = Convert.ToInt32(data[10]);

            if (data[11] == "False") this.waitEnabled = false;
            else this.waitEnabled = true;

        }

        /// <summary>
        /// Overwrites all twelve fields at once, as the full constructor does.
        /// </summary>
        public void Update(RotateMode mode, string speedVariable, int speedValue, MoveDirection moveDirection, MoveSide moveSide, bool timeEnabled, string timeVariable, int timeValue, bool radioEnabled, string radioVariable, int radioValue, bool waitEnabled)
        {
            this.mode = mode;
            this.speedVariable = speedVariable;
            this.speedValue = speedValue;
            this.moveDirection = moveDirection;
            this.moveSide = moveSide;
            this.timeEnabled = timeEnabled;
            this.timeVariable = timeVariable;
            this.timeValue = timeValue;
            this.radioEnabled = radioEnabled;
            this.radioVariable = radioVariable;
            this.radioValue = radioValue;
            this.waitEnabled = waitEnabled;
        }

        public string GetPropertiesLine()
        {
            // Booleans print as "True"/"False" and enums by name, which is what the string
            // constructor compares against. A default instance yields
            // "Rotate;Center,constant,1,Front,Left,False,constant,1,False,constant,1,False".
            return this.Type.ToString() + ";" + this.mode.ToString() + "," + this.speedVariable + "," + this.speedValue + "," +
                this.moveDirection + "," + this.moveSide.ToString() + "," + this.timeEnabled + "," + this.timeVariable + "," +
                this.timeValue + "," + this.radioEnabled + "," + this.radioVariable + "," + this.radioValue + "," + this.waitEnabled.ToString();
        }

        public Surface GetImage()
        {
            // Each call builds a new ResourceManager and a new Surface from the "Rotate" entry in
            // the "Properties.Icons" resources.
            ResourceManager rmIcons = new ResourceManager("Properties.Icons", typeof(PropRotate).Assembly);
            Surface propImage = new Surface(new System.Drawing.Bitmap((System.Drawing.Image)rmIcons.GetObject("Rotate")));

            return propImage;
        }

        public string[] DataShown()
        {
            string inf1 = "", inf2 = "";

            // A Back direction is shown as a minus sign in front of the speed.
            if (this.moveDirection == Properties.MoveDirection.Back) inf1 = "VEL:-";
            else inf1 = "VEL: ";
            // Variable names are cut to at most three characters plus "...", so "contador" shows
            // as "con..." and "ab" as "ab...".
            if (this.speedVariable == "constant") inf1 += this.speedValue;
            else inf1 += this.speedVariable.Substring(0, Math.Min(3, this.speedVariable.Length)) + "...";
            // The second label combines mode and side, for example Wheel with Right gives "Rueda
            // derecha".
            if (this.mode == RotateMode.Center)
            {
                inf2 = "Centro";
            }
            else
            {
                inf2 = "Rueda";
            }
            if (this.moveSide == Properties.MoveSide.Left)
                inf2 += " izquierda";
            else
                inf2 += " derecha";
            return new string[2] { inf1, inf2 };
        }

        public ArrayList GetCode()
        {
            ArrayList instructions = new ArrayList();

            // The speed goes into W, either as a decimal literal (the "." prefix) or from the
            // named variable, and is then stored in MOT_VEL.
            if (this.speedVariable == "constant") {
                instructions.Add("  movlw   ." + this.speedValue);
            }
            else {
                instructions.Add("  movfw   " + this.speedVariable);
            }
            instructions.Add("  movwf   MOT_VEL");

            // Time wins over radio: if both flags are set, only the time value is used and COMTYPE
            // is set. Radio clears COMTYPE. With neither flag set, COMTYPE is set with a value of
            // 0. The chosen value lands in MOT_T_DIST_ANG.
            if (this.timeEnabled) {
                instructions.Add("  bsf     MOT_CON,COMTYPE");
                if (this.timeVariable == "constant")
                    instructions.Add("  movlw   ." + this.timeValue);
                else
                    instructions.Add("  movfw   " + this.timeVariable);
            }
            else if (this.radioEnabled) {
                instructions.Add("  bcf     MOT_CON,COMTYPE");
                if (this.radioVariable == "constant")
                    instructions.Add("  movlw   ." + this.radioValue);
                else
                    instructions.Add("  movfw   " + this.radioVariable);
            }
            else {
                instructions.Add("  bsf     MOT_CON,COMTYPE");
                instructions.Add("  movlw   .0");
            }
            instructions.Add("  movwf   MOT_T_DIST_ANG");

            // MOT_CENWHEEL receives 1 for Center and 0 for Wheel.
            if (this.mode == RotateMode.Center)
                instructions.Add("  movlw   0x01");
            else
                instructions.Add("  movlw   0x00");
            instructions.Add("  movwf   MOT_CENWHEEL");
            if (this.moveDirection == Properties.MoveDirection.Front)
                instructions.Add("  bsf     MOT_CON,FWDBACK");
            else
                instructions.Add("  bcf     MOT_CON,FWDBACK");
            // The RL bit is set for Left and cleared for Right, and FWDBACK is set for Front.
            if (this.moveSide == Properties.MoveSide.Right)
                instructions.Add("  bcf     MOT_CON,RL");
            else
                instructions.Add("  bsf     MOT_CON,RL");
            // MOT_VEL, MOT_T_DIST_ANG, MOT_CENWHEEL and the MOT_CON bits are all written before
            // this call, so every setup line must stay ahead of it.
            instructions.Add("  call    MOT_ROT");

            if (this.waitEnabled) {
                // btfss skips the goto once MOT_END is set. Until then, goto $-1 jumps back to the
                // test, so the code busy-waits for the rotation to finish.
                instructions.Add("  btfss   MOT_END");
                instructions.Add("  goto    $-1");
            }

            return instructions;
        }

        /// <summary>
        /// Builds a new instance carrying the same twelve values, so later Update calls on either
        /// object do not change the other.
        /// </summary>
        public iPropModule GetClone()
        {
            return new PropRotate(this.mode, this.speedVariable, this.speedValue, this.moveDirection, this.moveSide, this.timeEnabled, this.timeVariable,
                this.timeValue, this.radioEnabled, this.radioVariable, this.radioValue, this.waitEnabled);
        }

        /// <summary>
        /// Returns true as soon as any of the three variable fields equals any name in the list,
        /// and false for an empty list. The time and radio fields are compared even when their
        /// flags are off. A list entry equal to "constant" matches too.
        /// </summary>
        public bool VariablesUsed(ArrayList variables)
        {

            foreach (string var in variables) {
                if (speedVariable == var) return true;
                if (timeVariable == var) return true;
                if (radioVariable == var) return true;
            }
            return false;
        }
    }
}
