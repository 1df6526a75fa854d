/*
 * Holds one assignment step: a target variable, and a source that is either the marker "constant"
 * with a number or the name of another variable. GetPropertiesLine writes it as
 * "Assigment;variable,valor,value", and the string constructor reads back the part after the
 * semicolon. GetCode turns it into assembler that loads W and stores it in the target. DataShown
 * gives the two short labels drawn on the block, and VariablesUsed reports whether any listed name
 * is involved.
 */
using System;
using System.Collections;
using System.Resources;
using SdlDotNet;
using System.Drawing;

namespace Properties.PropModules
{
    /// <summary>
    /// Assigns a constant (0 to 255) or the value of another variable to a variable.
    /// </summary>
    public class PropAssignment : iPropModule
    {
        private string variable = "";
        /// <summary>
        /// Either the marker "constant" or a variable name; value is used only in the first case.
        /// </summary>
        private string valor = "constant";
        private int value = 0;

        public PropAssignment()
        {
        }

        public PropAssignment(string variable, string valor, int value)
        {
            this.variable = variable;
            this.valor = valor;
            this.value = value;
        }

        /// <summary>
        /// Expects the text after the type and semicolon. A missing field throws
        /// IndexOutOfRangeException, and a non-number in the third field throws FormatException.
        /// </summary>
        public PropAssignment(string propertyData)
        {
            // Assigment;variable,valor,value
            string[] partsLine = propertyData.Split(',');
            variable = partsLine[0];
            valor = partsLine[1];
            value = Convert.ToInt32(partsLine[2]);
        }

        public void Update(string variable, string valor, int value)
        {
            this.variable = variable;
            this.valor = valor;
            this.value = value;
        }

        public PropertyType Type
        {
            get { return PropertyType.Assigment; }
        }

        public string Variable
        {
            get { return variable; }
        }

        public string Valor
        {
            get { return valor; }
        }

        public int Value
        {
            get { return value; }
        }

        public string GetPropertiesLine()
        {
            return Type.ToString() + ";" + variable + "," + valor + "," + value;
        }

        public Surface GetImage()
        {
            ResourceManager r = new ResourceManager("Properties.Icons", typeof(PropAssignment).Assembly);
            Surface surf = new Surface(new Bitmap((Image)r.GetObject("Assignment")));
            return surf;
        }

        public string[] DataShown()
        {
            string data2;
            if (valor == "constant")
                data2 = value.ToString();
            else
                data2 = valor.Substring(0, Math.Min(3, valor.Length)) + "...";
            // Names are cut to three characters plus "...": target "speed" with a constant 7 shows
            // "spe...=" and "7".
            string[] toReturn = { variable.Substring(0, Math.Min(3, variable.Length)) + "...=", data2 };
            return toReturn;
        }

        public ArrayList GetCode()
        {
            ArrayList code = new ArrayList();
            code.Add(";************Module Assignment******************************************");
            code.Add("");
            code.Add(";***********************************************************************");
            code.Add("");
            // A constant is loaded as a decimal literal (the dot prefix), while a variable is read
            // into W with movf.
            if (valor == "constant")
                code.Add("  movlw   ." + value);
            else
                code.Add("  movf    " + valor + ",W");
            code.Add("  movwf   " + variable);
            code.Add(";***********************************************************************");
            code.Add("");
            return code;
        }

        public iPropModule GetClone()
        {
            return new PropAssignment(variable, valor, value);
        }

        /// <summary>
        /// True if the target or the source matches any listed name; an empty list gives false.
        /// </summary>
        public bool VariablesUsed(ArrayList variables)
        {
            foreach (string str in variables)
            {
                if (variable == str || valor == str)
                    return true;
            }
            return false;
        }
    }
}
