using System;
using System.Resources;
using System.Drawing;
using System.Collections;
using SdlDotNet;

namespace Properties.PropConditionals
{
	/// <summary>
	/// Clase que implementa la condicional comparativa.
	/// </summary>
	public class PropComparative : iPropConditional
	{
		private string oper1Variable="";
		private Comparative comparative=Comparative.Bigger;
		private string oper2Variable="constant";
		private int oper2Value=0;

		public PropertyType Type
		{
			get{return PropertyType.Comparative;}
		}
		public string Oper1Variable
		{
			get {return oper1Variable;}
		}
		public Comparative Comparative
		{
			get {return comparative;}
		}
		public string Oper2Variable
		{
			get {return oper2Variable;}
		}
		public int Oper2Value
		{
			get {return oper2Value;}
		}

		public PropComparative()
		{
			
		}

		public PropComparative(string oper1Variable, Comparative comparative, string oper2Variable, int oper2Value)
		{
			this.oper1Variable=oper1Variable;
			this.comparative=comparative;
			this.oper2Variable=oper2Variable;
			this.oper2Value=oper2Value;
		}

		/// <summary>
		/// Parses the four comma-separated fields that GetPropertiesLine writes after the type
		/// prefix: operand one, comparator name, operand two and literal value. Fewer fields
		/// throws, a non-numeric value makes Convert throw, and an unknown comparator name keeps
		/// the Bigger default.
		/// </summary>
		public PropComparative(string propertyData)
		{
			string[] temp = propertyData.Split(',');
			oper1Variable=temp[0];
			switch(temp[1])
			{
				case ("Bigger"):
					comparative=Comparative.Bigger;
					break;
				case ("BiggerEqual"):
					comparative=Comparative.BiggerEqual;
					break;
				case ("Smaller"):
					comparative=Comparative.Smaller;
					break;
				case ("SmallerEqual"):
					comparative=Comparative.SmallerEqual;
					break;
				case ("Equal"):
					comparative=Comparative.Equal;
					break;
				case ("Distinct"):
					comparative=Comparative.Distinct;
					break;
			}
			oper2Variable=temp[2];
			oper2Value = Convert.ToInt32(temp[3]);
		}

		public void Update(string oper1Variable, Comparative comparative, string oper2Variable, int oper2Value)
		{
			this.oper1Variable=oper1Variable;
			this.comparative=comparative;
			this.oper2Variable=oper2Variable;
			this.oper2Value=oper2Value;
		}

		/// <summary>
		/// Imagen que representa el conector.
		/// </summary>
		/// <returns>Devuelve un objeto de tipo Surface.</returns>
		public Surface GetImage()
		{
			ResourceManager rm = new ResourceManager("Properties.Icons", typeof(PropComparative).Assembly);
			Surface comparativeImg =new Surface(new Bitmap((Image) rm.GetObject("Comparative")));
			return comparativeImg;
		}

		/// <summary>
		/// Datos que se muestran en el elemento grafico
		/// </summary>
		public string[] DataShown()
		{
			string dataOne,dataTwo;
			
			//dataOne
			string temp="";
			switch (comparative)
			{
				case (Comparative.Bigger):
					temp=">";
					break;
				case (Comparative.BiggerEqual):
					temp=">=";
					break;
				case (Comparative.Distinct):
					temp="!=";
					break;
				case (Comparative.Equal):
					temp="==";
					break;
				case (Comparative.Smaller):
					temp="<";
					break;
				case (Comparative.SmallerEqual):
					temp="<=";
					break;
			}
			// Operand names are cut to three characters for the block label. For example,
			// "contador" with Bigger shows "con...>", and shorter names are kept whole.
			dataOne=oper1Variable.Substring(0,System.Math.Min(3,oper1Variable.Length))+"..."+temp;
			//dataTwo
			if (oper2Variable=="constant")
				dataTwo=Convert.ToString(oper2Value);
			else dataTwo =oper2Variable.Substring(0,System.Math.Min(3,oper2Variable.Length))+"...";

			string[] result = {dataOne,dataTwo};
			return result;
		}

		/// <summary>
		/// Obtiene la cadena con la que se crearan las propiedades del archivo de guardado.
		/// </summary>
		/// <returns>Devuelve un string con la informacion.</returns>
		public string GetPropertiesLine()
		{
			// The field order and enum names here must match what the string constructor parses.
			return Type+";"+oper1Variable+","+comparative+","+oper2Variable+","+oper2Value;
		}

		/// <summary>
		/// Método que devuelve el codigo asociado al conector.
		/// </summary>
		/// <param name="lFalse">Etiqueta que se utilizara en caso de condicion falsa.</param>
		/// <returns>Devuelve un ArrayList con cada linea en formato string.</returns>
		public ArrayList GetCode(string lFalse)
		{
			ArrayList code = new ArrayList();
			code.Add(";************Module Comparative*******************************************");
			code.Add("");
			code.Add(";************************************************************************");
			// Every comparison starts with operand one in W. Each branch falls through when the
			// condition holds and jumps to lFalse when it does not.
			code.Add("  movfw   "+oper1Variable);
			switch(comparative)
			{
				case Comparative.Bigger:
					// The literal "constant" in oper2Variable marks oper2Value, not a variable, as
					// the second operand.
					if (oper2Variable == "constant")
					{
						// Adding 255-K sets carry only when W > K. With K=10, W=11 gives 256
						// (carry, true) and W=10 gives 255 (no carry, false).
						code.Add("  addlw   ."+(255-oper2Value));
						code.Add("  btfss   STATUS,C");
						code.Add("  goto    "+lFalse);
					}
					else 
					{
						// subwf leaves var-W, whose carry is set when var >= W, so a set carry
						// means operand one is not bigger.
						code.Add("  subwf   "+oper2Variable+",W");
						code.Add("  btfsc   STATUS,C");
						code.Add("  goto    "+lFalse);
					}
					break;
				case Comparative.BiggerEqual:
					if (oper2Variable == "constant")
					{
						// sublw leaves K-W. Carry clear means W > K and jumps past the last test;
						// otherwise only zero (equality) avoids lFalse.
						code.Add("  sublw   ."+oper2Value);
						code.Add("  btfss   STATUS,C");
						// $+3 counts instructions from this goto, so the lines after it must stay
						// single instructions with nothing inserted between them.
						code.Add("  goto    $+3");
						code.Add("  btfss   STATUS,Z");
						code.Add("  goto    "+lFalse);
					}
					else 
					{
						code.Add("  subwf     "+oper2Variable+",W");
						code.Add("  btfss   STATUS,C");
						code.Add("  goto    $+3");
						code.Add("  btfss   STATUS,Z");
						code.Add("  goto    "+lFalse);
					}
					break;
				case Comparative.Distinct:
					if (oper2Variable == "constant")
					{
						code.Add("  sublw   ."+oper2Value);
						code.Add("  btfsc   STATUS,Z");
						code.Add("  goto    "+lFalse);
					}
					else 
					{
						code.Add("  subwf     "+oper2Variable+",W");
						code.Add("  btfsc   STATUS,Z");
						code.Add("  goto    "+lFalse);
					}
					break;
				case Comparative.Equal:
					if (oper2Variable == "constant")
					{
						code.Add("  sublw   ."+oper2Value);
						code.Add("  btfss   STATUS,Z");
						code.Add("  goto    "+lFalse);
					}
					else 
					{
						code.Add("  subwf   "+oper2Variable+",W");
						code.Add("  btfss   STATUS,Z");
						code.Add("  goto    "+lFalse);
					}
					break;
				case Comparative.Smaller:
					if (oper2Variable == "constant")
					{
						// Adding 256-K sets carry once W >= K. With K=10, W=9 gives 255 (no carry,
						// true) and W=10 gives 256 (carry, false). No value is below 0, so 0 goes to lFalse.
						code.Add(oper2Value==0 ? "  goto    "+lFalse : "  addlw   ."+(255-oper2Value+1));
						code.Add("  btfsc   STATUS,C");
						code.Add("  goto    "+lFalse);
					}
					else 
					{
						code.Add("  subwf   "+oper2Variable+",W");
						code.Add("  btfss   STATUS,C");
						code.Add("  goto    "+lFalse);
						code.Add("  btfsc   STATUS,Z");
						code.Add("  goto    "+lFalse);
					}
					break;
				case Comparative.SmallerEqual:
					if (oper2Variable == "constant")
					{
						// K-W keeps carry set while W <= K.
						code.Add("  sublw   ."+oper2Value);
						code.Add("  btfss   STATUS,C");
						code.Add("  goto    "+lFalse);
					}
					else 
					{
						code.Add("  subwf   "+oper2Variable+",W");
						code.Add("  btfsc   STATUS,C");
						// The same relative-jump rule applies as in the BiggerEqual branches.
						code.Add("  goto    $+3");
						code.Add("  btfss   STATUS,Z");
						code.Add("  goto    "+lFalse);
					}
					break;
				default:
					code.Add("; Comparativa no permitida");
					break;
			}
			code.Add(";***********************************************************************");
			code.Add("");
			return code;
		}

		/// <summary>
		/// Método que devuelve una copia del conector.
		/// </summary>
		/// <returns>Devuelve un nuevo objeto conector.</returns>
		public iPropConditional GetClone()
		{
			return new PropComparative(oper1Variable, comparative, oper2Variable, oper2Value);
		}

		/// <summary>
		/// Metodo que indica si el conector hace referencia a alguna de las variables de entrada.
		/// </summary>
		/// <returns>Devuelve un boolean en funcion de el resultado de la comprobación.</returns>
		public bool VariablesUsed(ArrayList variables)
		{
			// Returns true as soon as either operand matches any name in the list; an empty list
			// returns false.
			foreach (string var in variables)
				if (this.oper1Variable==var)
					return true;
				else 
					if (this.oper2Variable==var)
						return true;
			return false;
		}

		/// <summary>
		/// Devuelve los tipos que son soportados por este tipo de condiciones para poder mostrarlos correctamente
		/// </summary>
		public Hashtable GetComparatives()
		{
			// Keys 0-5 give the order in which comparators are offered, which differs from the
			// enum order used in the switches.
			Hashtable comparativesSupported = new Hashtable(6);
			comparativesSupported.Add(0,Comparative.Bigger);
			comparativesSupported.Add(1,Comparative.BiggerEqual);
			comparativesSupported.Add(2,Comparative.Smaller);
			comparativesSupported.Add(3,Comparative.SmallerEqual);
			comparativesSupported.Add(4,Comparative.Equal);
			comparativesSupported.Add(5,Comparative.Distinct);
			return comparativesSupported;
		}
	}
}
