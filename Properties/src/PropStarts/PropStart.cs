using System;
using SdlDotNet;
using System.Collections;
using System.Resources;

namespace Properties.PropStarts
{
    /// <summary>
    /// Start block with no settings: it saves an empty line, emits no code and uses no variables.
    /// </summary>
    public class PropStart : Properties.iPropStart
    {

        public PropertyType Type
        {
            get { return PropertyType.Start; }
        }

        public PropStart()
        {

        }

        /// <summary>
        /// The data is ignored, so any line, empty included, builds the same block.
        /// </summary>
        public PropStart(string propertyData)
        {
            // Esta clase no necesita nada... xD
        }
        public string GetPropertiesLine()
        {
            return "";
        }

        // Sobrecarga obligatoria pero como no usamos ninguno de estos métodos la dejamos sin implementar.
        #region OBLIGATORIAS
        public System.Collections.ArrayList GetCode()
        {
            return new ArrayList();
        }

        public bool VariablesUsed(ArrayList variables)
        {
            return false;
        }
        #endregion
    }
}
