/*
 * Represents a timed pause step made of a variable name and a count of 50 ms delays; the name
 * "constant" means the count is a literal. The step renders itself three ways: a short label for
 * display, a "type;variable,value" text line whose comma part the string constructor splits back
 * apart, and an assembly fragment that loops over Delay_50ms.
 */
using System;
using System.Collections;
using SdlDotNet;

namespace Properties.PropModules
{
	public class PropPause : iPropModule, iProperty
	{
		private string variable="constant";
		private int value=1;

		public PropPause()
		{
		}

		public PropPause(string variable,int value)
		{
			this.variable=variable;
			this.value=value;
		}

		/// <summary>
		/// Expects "name,count". Fewer than two fields, or a count that is not numeric, throws.
		/// </summary>
		public PropPause(string propertyData)
		{
			string[] data=propertyData.Split(',');
			variable=data[0];
			value=Convert.ToInt32(data[1]);
		}

		public void Update(string variable,int value)
		{
			this.variable=variable;
			this.value=value;
		}

		#region iPropModule Members

		public SdlDotNet.Surface GetImage()
		{
			System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager("Properties.Icons", 
				typeof(PropPause).Assembly);
			Surface image=new Surface(new System.Drawing.Bitmap((System.Drawing.Image)resourceManager.GetObject("Pause")));
			return image;
		}

		public string[] DataShown()
		{
			string text="";
			if(variable=="constant")
			{
				// Each unit is 50 ms, so 20 units make one second and each leftover unit is 5
				// hundredths. A value of 23 gives 1 and 15, shown as "1.15 seg."; a value of 21
				// leaves 5, which needs the padded "1.05".
				int valor=value/20,resto=(value%20)*5;
				if(resto<10)
					text=valor+".0"+resto+" seg.";
				else
					text=valor+"."+resto+" seg.";
			}
			else
				text=variable.Substring(0,Math.Min(3,variable.Length))+"...";
			return new string[]{text};
		}

		public string GetPropertiesLine()
		{
			return Type+";"+Variable+","+Value;
		}

		public ArrayList GetCode()
		{
			ArrayList codigo=new ArrayList();

			#region Comentarios
			codigo.Add(";************Module Pause***********************************************");
			codigo.Add("");
			codigo.Add(";***********************************************************************");
			codigo.Add("");
			#endregion
			
			if(Variable=="constant")
			{
				// The dot prefix marks a decimal literal for the assembler. A count of 0 still
				// calls the delay once, and then decfsz wraps the register, which gives 256
				// delays.
				codigo.Add("  movlw   ."+Value);
				codigo.Add("  movwf   AUX_00");
				// The $+4, $+2, $+3 and $-4 jumps count instructions, so adding or removing a line
				// inside the loop breaks them. $+4 enters at the call, so a value of N waits N steps.
				codigo.Add("  goto    $+4");
				codigo.Add("  decfsz  AUX_00,F");
				codigo.Add("  goto    $+2");
				codigo.Add("  goto    $+3");
				codigo.Add("  call    Delay_50ms");
				codigo.Add("  goto    $-4");
			}
			else
			{
				// Builds the same loop, but the count is read at run time from the named register
				// instead of a literal.
				codigo.Add("  movfw   "+Variable);
				codigo.Add("  movwf   AUX_00");
				codigo.Add("  goto    $+4");
				codigo.Add("  decfsz  AUX_00,F");
				codigo.Add("  goto    $+2");
				codigo.Add("  goto    $+3");
				codigo.Add("  call    Delay_50ms");
				codigo.Add("  goto    $-4");
			}
			#region Comentarios
			codigo.Add(";***********************************************************************");
			codigo.Add("");
			#endregion
			return codigo;
		}

		public PropertyType Type
		{
			get
			{
				return PropertyType.Pause; //return the enum equivalent to the data type
			}
		}

		public string Variable
		{
			get
			{
				return variable;
			}
		}

		public int Value
		{
			get
			{
				return value;
			}
		}


		public iPropModule GetClone()
		{
			return new PropPause(variable,value);
		}

		/// <summary>
		/// Checks whether this step's variable name appears in the list by exact string match.
		/// </summary>
		public bool VariablesUsed(ArrayList variables)
		{
			foreach(string s in variables)
				if(variable==s)
					return true;
			return false;
		}

		#endregion
	}
}
