/*
 * Builds fixed blocks of PIC assembly source as fresh ArrayLists of strings, which the generator
 * appends in order. The order is header, defines, variable EQUs (only when variables exist), reset
 * vector and library includes, and configuration calls. Then come each diagram's labels, jumps and
 * endings, and finally END.
 */
#region Using directives

using System.Collections;

#endregion

namespace CodeGenerator
{
	/// <summary>
	/// Summary description for GeneralCodes.
	/// </summary>
	abstract class GeneralCodes
	{
		/// <summary>
		/// Banner lines start with ';', so the assembler ignores them; the list and include lines
		/// select the 16F876A and its register names.
		/// </summary>
		public static ArrayList GetHead()
		{
			ArrayList head = new ArrayList();

			head.Add(";***************************************************************************");
			head.Add(";*                              MowayGUI                                   *");
			head.Add(";***************************************************************************");
			head.Add(";*Descripción:                                                             *");
			head.Add(";*Código generado automáticamente                                          *");
			head.Add(";***************************************************************************");
			head.Add(";***************************************************************************");
            head.Add("");
            head.Add("  list p=16F876A");
			head.Add(";*\tDefinición de los registros internos del PIC");
			head.Add("  #include \"P16F876A.INC\"");
            head.Add("");

			return head;
		}
		public static ArrayList GetDefines()
		{
			ArrayList defines = new ArrayList();
			return defines;
		}

		/// <summary>
		/// Each entry must be a string, or the cast fails; the header block is emitted even for an
		/// empty list.
		/// </summary>
		public static ArrayList GetVariables(ArrayList variables)
		{
			ArrayList declaretions = new ArrayList();
			string auxString;
			declaretions.Add(";****************************************");
			declaretions.Add(";*   Variables                          *");
			declaretions.Add(";****************************************");

			for(int i = 0; i < variables.Count; i++)
			{
				auxString = (string)variables[i];
				// Pads the name to 15 characters so EQU lines up; names of 15 or more characters
				// get no padding.
				for(int j = auxString.Length; j < 15; j++)
					auxString += " ";
				// Addresses count down from 0x7E: the first variable gets 0x7E, the second 0x7D,
				// so "SPEED" at index 0 becomes "SPEED" plus ten spaces plus "EQU    0x7E ".
				auxString += "EQU    0x" + string.Format("{0:X2} ", 126 - i);
				declaretions.Add(auxString);
			}
			declaretions.Add("");
			return declaretions;
		}
		/// <summary>
		/// The reset vector at 0x00 jumps to INIT, and code resumes at 0x05. The Moway library
		/// includes come next, so their code sits between the vectors and INIT. AUX_00 is then
		/// defined as 0x20.
		/// </summary>
		public static ArrayList GetVectors()
		{
			ArrayList vectors = new ArrayList();

			vectors.Add(";#####################################");
			vectors.Add("  ;*\tVector de reset *");
			vectors.Add("\torg\t\t0x00");
			vectors.Add("  goto    INIT");
			vectors.Add("  ;*\tMemoria de programa\t*");
			vectors.Add("  org 0x05");
			vectors.Add("");
			vectors.Add(";*************************************");
			vectors.Add(";*Incluir las librerías de Moway");
			vectors.Add("  #include    \"lib_mot_101.inc\" ");
			vectors.Add("  #include    \"lib_sen_101.inc\" ");
			vectors.Add(";*************************************");
			vectors.Add("");
            vectors.Add("INIT");
            vectors.Add("");
            vectors.Add("  ;Variable auxiliar de MowayGUI");
            vectors.Add("  AUX_00  EQU 0x20");
			vectors.Add(";#####################################");
			return vectors;
		}
		/// <summary>
		/// SEN_CONFIG and MOT_CONFIG must be defined when the file is assembled; GetVectors has
		/// already placed the sensor and motor library includes above this block.
		/// </summary>
		public static ArrayList GetConfiguration()
		{
			ArrayList configuration = new ArrayList();

			configuration.Add("  ;*************************[CONFIGURACIÓN DE MOWAY]**********************");
			configuration.Add("  ;Se configuran los sensores");
			configuration.Add("  call    SEN_CONFIG");
            configuration.Add("  call    MOT_CONFIG");
			configuration.Add("");

			return configuration;
		}
        
        /// <summary>
        /// Used when a path reaches an element whose code was already emitted, and with "loopEnd"
        /// for later main-program endings.
        /// </summary>
        public static ArrayList GetUnconditionalJump(string label)
        {
            ArrayList code = new ArrayList();
            code.Add("");
            code.Add("  goto    " + label);
            code.Add("");
            return  code;
        }

		/// <summary>
		/// Used for subroutine names and for generated labels such as "label0".
		/// </summary>
		public static ArrayList GetLabel(string label)
		{
			ArrayList code = new ArrayList();

			code.Add("");
            code.Add(label + ":");

			return code;
		}
		/// <summary>
		/// Emitted once per main program as an endless self-loop; later endings jump here instead
		/// of repeating the label.
		/// </summary>
		public static ArrayList GetMainEnd()
		{
			ArrayList code = new ArrayList();
			code.Add("loopEnd:");
			code.Add("  goto    loopEnd");
			return code;
		}
        /// <summary>
        /// Added last, after every subroutine's code.
        /// </summary>
        public static ArrayList GetEndDirective()
        {
            ArrayList code = new ArrayList();
            code.Add("");
            code.Add("END");
            return code;
        }

		/// <summary>
		/// Ends each subroutine path that reaches an End element.
		/// </summary>
		public static ArrayList GetSubrutineEnd()
		{
			ArrayList code = new ArrayList();
			code.Add("return");
			return code;
		}
	}
}
