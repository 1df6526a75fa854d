/*
 * Builds a program step that asks the motor controller for one kind of movement feedback and
 * stores the reply in user variables. A step is created from its fields, from its saved comma
 * text, or empty and then filled by Update, and GetPropertiesLine writes the same three values
 * back out. DataShown gives the two short captions drawn on the block, GetImage gives its icon,
 * and GetCode gives the assembly lines for it. Only TotalDistance uses the second variable, both
 * in the captions and in the generated code, and VariablesUsed lets callers find steps that refer
 * to given variable names.
 */
using System;
using System.Drawing;
using SdlDotNet;
using System.Collections;
using System.Resources;
using System.Reflection;

namespace Properties.PropModules
{
    public class PropAssignMoveInfo : iPropModule
    {
        private string variableL = ""; // Variable donde queremos que vaya la baja del movimiento
        private string variableH = ""; // Variable donde queremos que vaya la alta del movimiento
        /// <summary>
        /// Starts as Time, and stays Time when the saved text names no known kind.
        /// </summary>
        private MoveInfo moveInfo = MoveInfo.Time;

        public PropertyType Type
        {
            get { return PropertyType.AssignMoveInfo; }
        }

        public string VariableL
        {
            get { return variableL; }
        }

        public string VariableH
        {
            get { return variableH; }
        }

        public MoveInfo MoveInfo
        {
            get { return moveInfo; }
        }

        public PropAssignMoveInfo()
        {

        }

        public PropAssignMoveInfo(string variableL, string variableH, MoveInfo moveInfo)
        {
            this.variableL = variableL;
            this.variableH = variableH;
            this.moveInfo = moveInfo;
        }

        /// <summary>
        /// Reads three comma fields in the order low variable, high variable, kind name. Fewer than
        /// three fields throws IndexOutOfRangeException when the array is indexed, and an unknown
        /// kind name matches no case.
        /// </summary>
        public PropAssignMoveInfo(string propertyData)
        {
            // AssignMoveInfo;varL,varH,Time
            // Dividimos los datos.
            string[] datos = propertyData.Split(',');
            variableL = datos[0];
            variableH = datos[1];
            switch (datos[2])
            {
                case "Time":
                    moveInfo = MoveInfo.Time;
                    break;
                case "LeftSpeed":
                    moveInfo = MoveInfo.LeftSpeed;
                    break;
                case "RightSpeed":
                    moveInfo = MoveInfo.RightSpeed;
                    break;
                case "LeftDistance":
                    moveInfo = MoveInfo.LeftDistance;
                    break;
                case "RightDistance":
                    moveInfo = MoveInfo.RightDistance;
                    break;
                case "Angle":
                    moveInfo = MoveInfo.Angle;
                    break;
                case "TotalDistance":
                    moveInfo = MoveInfo.TotalDistance;
                    break;
            }

        }

        public void Update(string variableL, string variableH, MoveInfo moveInfo)
        {
            this.variableL = variableL;
            this.variableH = variableH;
            this.moveInfo = moveInfo;
        }

        public string GetPropertiesLine()
        {
            // Produces text such as "AssignMoveInfo;cnt,cntH,TotalDistance". The string
            // constructor reads its first comma field as variableL, so it must be given only the
            // text after the semicolon.
            string line = this.Type.ToString() + ";" + variableL + "," + variableH + "," + moveInfo.ToString();
            return line;
        }

        public Surface GetImage()
        {
            // Cargo el recurso.
            ResourceManager res_man; // declare Resource manager to access to the file

            // The icon is looked up by name in the embedded Properties.Icons resources of the
            // running assembly, and the bitmap is copied into a new Bitmap before it is wrapped in
            // a Surface.
            res_man = new ResourceManager("Properties.Icons", Assembly.GetExecutingAssembly());

            // retrieve the Image from the Resources file.
            Surface image = new Surface(new Bitmap((Bitmap)res_man.GetObject("AssignMoveInfo")));
            return image;
        }

        public string[] DataShown()
        {
            string variableLText = "";
            string variableHText = "";
            string moveInfoText = "";
            // A caption keeps at most three characters of a name plus "...", so "contador" shows
            // as "con..." and "ab" shows as "ab...".
            variableLText = this.variableL.Substring(0, Math.Min(3, this.variableL.Length)) + "...";
            switch (this.moveInfo)
            {
                case MoveInfo.Time:
                    moveInfoText = "Tiempo";
                    break;
                case MoveInfo.TotalDistance:
                    moveInfoText = "CuentaKilo";
                    // Only the total distance reading fills the second name, so for every other
                    // kind the first caption ends with a bare comma, as in "con...,".
                    variableHText = this.variableH.Substring(0, Math.Min(3, this.variableH.Length)) + "...";
                    break;
                case MoveInfo.LeftDistance:
                    moveInfoText = "Dist_Izq";
                    break;
                case MoveInfo.LeftSpeed:
                    moveInfoText = "Vel_Izq";
                    break;
                case MoveInfo.RightDistance:
                    moveInfoText = "Dist_Dch";
                    break;
                case MoveInfo.RightSpeed:
                    moveInfoText = "Vel_Dch";
                    break;
                case MoveInfo.Angle:
                    moveInfoText = "Ángulo";
                    break;
            }
            string[] datos = new string[2];
            datos[0] = variableLText + "," + variableHText;
            datos[1] = moveInfoText;
            return datos;
        }

        public ArrayList GetCode()
        {
            ArrayList codigoDevuelto = new ArrayList();

            codigoDevuelto.Add(";************Module AssignMoveInfo***************************************");
            codigoDevuelto.Add("");
            codigoDevuelto.Add(";************************************************************************");
            codigoDevuelto.Add("");
            // The literal chosen here is the status code written to MOT_STATUS_COM before
            // MOT_FDBCK is called.
            switch (this.moveInfo)
            {
                case MoveInfo.Time:
                    codigoDevuelto.Add("  movlw   STATUS_T");
                    break;
                case MoveInfo.TotalDistance:
                    codigoDevuelto.Add("");
                    codigoDevuelto.Add(";**********************Delay para STATUS_KM*****************************");
                    // With AUX_00 at 2, the first decfsz leaves 1, so goto $+2 reaches call
                    // Delay_50ms and goto $-4 returns to decfsz. The second decfsz leaves 0 and
                    // skips to goto $+3, which lands after the loop, so Delay_50ms runs once
                    // before the request.
                    codigoDevuelto.Add("  movlw   .2");
                    codigoDevuelto.Add("  movwf   AUX_00");
                    codigoDevuelto.Add("  decfsz  AUX_00,F");
                    codigoDevuelto.Add("  goto    $+2");
                    codigoDevuelto.Add("  goto    $+3");
                    codigoDevuelto.Add("  call    Delay_50ms");
                    codigoDevuelto.Add("  goto    $-4");
                    codigoDevuelto.Add(";***********************************************************************");
                    codigoDevuelto.Add("  movlw   STATUS_KM");
                    break;
                case MoveInfo.LeftDistance:
                    codigoDevuelto.Add("  movlw   STATUS_D_L");
                    break;
                case MoveInfo.LeftSpeed:
                    codigoDevuelto.Add("  movlw   STATUS_V_L");
                    break;
                case MoveInfo.RightDistance:
                    codigoDevuelto.Add("  movlw   STATUS_D_R");
                    break;
                case MoveInfo.RightSpeed:
                    codigoDevuelto.Add("  movlw   STATUS_V_R");
                    break;
                case MoveInfo.Angle:
                    codigoDevuelto.Add("  movlw   STATUS_A");
                    break;
            }
            codigoDevuelto.Add("  movwf   MOT_STATUS_COM");
            codigoDevuelto.Add("  call    MOT_FDBCK");
            codigoDevuelto.Add(""); 
            
            // After the call, the low byte of the reply is copied through W from MOT_STATUS_DATA_0
            // into variableL. Only TotalDistance also copies MOT_STATUS_DATA_1 into variableH.
            codigoDevuelto.Add("  movfw   MOT_STATUS_DATA_0");
            codigoDevuelto.Add("  movwf   " + variableL);
            if (this.moveInfo == MoveInfo.TotalDistance)
            {
                codigoDevuelto.Add("  movfw   MOT_STATUS_DATA_1");
                codigoDevuelto.Add("  movwf   " + variableH);
            }
            codigoDevuelto.Add(";************************************************************************");
            return codigoDevuelto;
        }

        public Properties.iPropModule GetClone()
        {
            // The clone is a separate step holding the same three values, so editing it through
            // Update leaves this step unchanged.
            return new PropAssignMoveInfo(variableL, variableH, moveInfo);
        }


        public bool VariablesUsed(ArrayList variables)
        {
            // Returns true at the first entry that equals either name. variableH is compared even
            // for kinds that never use it.
            foreach (string var in variables)
            {
                if (variableL == var)
                    return true;
                else if (variableH == var)
                    return true;
            }

            return false;
        }
    }
}
