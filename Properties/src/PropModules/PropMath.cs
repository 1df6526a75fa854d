/*
 * Holds one arithmetic step that adds a second operand to a named variable or subtracts it from
 * that variable. The second operand is either a constant or another variable. State comes from the
 * constructors or Update. GetPropertiesLine and the string constructor share the same
 * comma-separated layout, and GetCode turns the step into two assembly instructions through the W
 * register.
 */
using System;
using System.Collections;
using System.Resources;
using SdlDotNet;
using System.Drawing;

namespace Properties.PropModules
{
    public class PropMath:iPropModule
    {
        private string oper1Variable = "";
        private Operator oper = Operator.Add;
        /// <summary>
        /// The value "constant" means oper2Value is used instead of a variable name.
        /// </summary>
        private string oper2Variable = "constant";
        private int oper2Value = 0;

        public PropMath()
        {
        }

        public PropMath(string oper1Variable, Operator oper, string oper2Variable, int oper2Value)
        {
            this.oper1Variable = oper1Variable;
            this.oper = oper;
            this.oper2Variable = oper2Variable;
            this.oper2Value = oper2Value;
        }

        /// <summary>
        /// Parses text such as "cnt,Sub,constant,3". Any operator text other than "Add" becomes
        /// Sub, and a non-numeric fourth field makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public PropMath(string propertiesLine)
        {
            string[] partsLine=propertiesLine.Split(',');            
            oper1Variable = partsLine[0];
            if (partsLine[1].Equals("Add"))
                oper = Operator.Add;
            else
                oper = Operator.Sub;
            oper2Variable = partsLine[2];
            oper2Value = Convert.ToInt32(partsLine[3]);
        }

        public void Update(string oper1Variable, Operator oper, string oper2Variable, int oper2Value)
        {
            this.oper1Variable = oper1Variable;
            this.oper = oper;
            this.oper2Variable = oper2Variable;
            this.oper2Value = oper2Value;
        }
        #region iPropModule Members

        public PropertyType Type
        {
            get
            {
                return PropertyType.Math;
            }
        }

        public string Oper1Variable
        {
            get
            {
                return oper1Variable;
            }
        }

        public Operator Operator
        {
            get
            {
                return oper;
            }
        }

        public string Oper2Variable
        {
            get
            {
                return oper2Variable;
            }
        }

        public int Oper2Value
        {
            get
            {
                return oper2Value;
            }
        }

        public string GetPropertiesLine()
        {
            return Type.ToString() + ";" + oper1Variable + "," + oper.ToString() + "," + oper2Variable + "," + oper2Value;
        }

        public Surface GetImage()
        {
            ResourceManager r = new ResourceManager("Properties.Icons", typeof(PropMath).Assembly);
            Surface surf = new Surface(new Bitmap((Image)r.GetObject("Math")));
            return surf;
        }
        /// <summary>
        /// Each variable name is cut to at most its first three characters and then gets "...",
        /// even when it is shorter: "contador" gives "con..." and "x" gives "x...". A constant
        /// second operand is shown as its number, so Add with constant 5 on "contador" shows
        /// "con...+=" and "5".
        /// </summary>
        public string[] DataShown()
        {
            string oper1 = "";
            string oper2 = "";
            oper1 = oper1Variable.Substring(0, Math.Min(3, oper1Variable.Length)) + "...";
            string operatorSymbol;
            if (oper == Operator.Add)
                operatorSymbol = "+=";
            else
                operatorSymbol = "-=";

            if (oper2Variable == "constant")
                oper2 = oper2Value.ToString();
            else
                oper2 = oper2Variable.Substring(0, Math.Min(3, oper2Variable.Length)) + "...";

            string[] toReturn = { oper1 + operatorSymbol, oper2 };
            return toReturn;
        }
        public ArrayList GetCode()
        {
            ArrayList code = new ArrayList();
            code.Add(";************Module Maths***********************************************");
            code.Add("");
            code.Add(";***********************************************************************");
            code.Add("");
            // The second operand is loaded into W first, either as a literal prefixed with '.' or
            // by movf from the variable. Then addwf or subwf stores the result back into the first
            // variable. For example, Sub with constant 3 on "cnt" emits "movlw .3" and then "subwf
            // cnt,F".
            if (oper2Variable.Equals("constant"))
                code.Add("  movlw   ." + oper2Value);
            else
                code.Add("  movf    " + oper2Variable+",W");            
            if (oper == Operator.Add)
                code.Add("  addwf   " + oper1Variable + ",F");
            else
                code.Add("  subwf   " + oper1Variable + ",F");            
            code.Add(";***********************************************************************");
            code.Add("");
            return code;
        }

        public iPropModule GetClone()
        {
            return new PropMath(oper1Variable, oper, oper2Variable, oper2Value);
        }


        /// <summary>
        /// Returns true when either operand name appears in the list; an empty list gives false.
        /// </summary>
        public bool VariablesUsed(ArrayList variables)
        {
            foreach (string str in variables)
            {
                if (oper1Variable.Equals(str))
                    return true;
                if (oper2Variable.Equals(str))
                    return true;
            }
            return false;           
        }

        #endregion
    }
}
