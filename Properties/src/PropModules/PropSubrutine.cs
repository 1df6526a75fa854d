/*
 * Holds one subroutine name for a module that emits a single call instruction to it, read from or
 * written to a "Subrutine;name" properties line. GetClone copies the name through Update, and
 * SubrutineUsed lets callers find modules that call a given subroutine.
 */
using System;
using System.Collections;

namespace Properties.PropModules
{
	public class PropSubrutine : iPropModule
	{
		private string subrutine = "";
		
		#region iPropModule
		public PropertyType Type
		{
			get{
				return PropertyType.Subrutine;
			}
		}
		
		public string Subrutine
		{
			get{
				return subrutine;
			}
		}
		#endregion

		#region iProperty
		public PropSubrutine()
		{
		}
	
		/// <summary>
		/// Keeps only the text before the first comma; a string with no comma is taken whole.
		/// </summary>
		public PropSubrutine(string propertyData)
		{
	
			string[] fragments = propertyData.Split(',');
				subrutine = fragments[0];
		}

		public void Update(string subrutine)
		{
			this.subrutine = subrutine;
			
		}	

		public string GetPropertiesLine()
		{
			return Type.ToString() + ";" + subrutine;
		}
		
		public SdlDotNet.Surface GetImage()
		{
			System.Resources.ResourceManager manager = new System.Resources.ResourceManager("Properties.Icons", typeof(PropSubrutine).Assembly);
			SdlDotNet.Surface image = new SdlDotNet.Surface(new System.Drawing.Bitmap((System.Drawing.Image) manager.GetObject("Subrutine")));
			return image;
		}
		
		public string[] DataShown()
		{
			return new string[] {"", subrutine};
		}

		/// <summary>
		/// Returns a comment line, the call and a blank line; an empty name still gives a call with
		/// no target.
		/// </summary>
		public ArrayList GetCode()
		{
			ArrayList rsCode = new ArrayList();
		
			rsCode.Add(";   Module PropRotate");
			rsCode.Add("    call    " + subrutine ); 
			rsCode.Add("");
			
			return rsCode;
		}

		public iPropModule GetClone()
		{
			PropSubrutine prop = new PropSubrutine();
			prop.Update(subrutine);
			return prop;
		}
		
		/// <summary>
		/// Always false, since this module reads no variables.
		/// </summary>
		public bool VariablesUsed(ArrayList variables)
		{
			return false;	
		}
		
		/// <summary>
		/// Exact, case-sensitive string comparison.
		/// </summary>
		public bool SubrutineUsed(string subrutine)
		{
			if(this.subrutine == subrutine)	return true;
			else return false;
		}
		
		#endregion

	}
}
