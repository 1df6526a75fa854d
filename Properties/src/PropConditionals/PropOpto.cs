using System;
using System.Resources;
using System.Drawing;
using System.Collections;
using SdlDotNet;

namespace Properties.PropConditionals
{
	/// <summary>
	/// Condicional referida a las entradas digitales de los sensores de línea.
	/// </summary>
	public class PropOpto : iPropConditional
	{
		private OptoStatus leftStatus=OptoStatus.White;
		private OptoStatus rightStatus=OptoStatus.White;

		public PropertyType Type
		{
			get{return PropertyType.Opto;}
		}
		public OptoStatus LeftStatus
		{
			get {return leftStatus;}
		}
		public OptoStatus RightStatus
		{
			get {return rightStatus;}
		}

		public PropOpto()
		{
		}

		public PropOpto(OptoStatus leftStatus, OptoStatus rightStatus)
		{
			this.leftStatus=leftStatus;
			this.rightStatus=rightStatus;
		}

		/// <summary>
		/// Parses "left,right" as written by GetPropertiesLine.
		/// </summary>
		public PropOpto(string propertyData)
		{
			string[] temp = propertyData.Split(',');
			leftStatus=(OptoStatus)Enum.Parse(typeof(OptoStatus),temp[0]);
			rightStatus=(OptoStatus)Enum.Parse(typeof(OptoStatus),temp[1]);
		}

		public void Update(OptoStatus leftStatus, OptoStatus rightStatus)
		{
			this.leftStatus=leftStatus;
			this.rightStatus=rightStatus;
		}

		public string GetPropertiesLine()
		{
			return Type+";"+leftStatus+","+rightStatus;
		}

		public Surface GetImage()
		{
			ResourceManager rm = new ResourceManager("Properties.Icons", typeof(PropOpto).Assembly);
			return new Surface(new Bitmap((Image) rm.GetObject("Opto")));
		}

		public string[] DataShown()
		{
			string[] result = {"Izq_"+Shown(leftStatus)+" &&","Dch_"+Shown(rightStatus)};
			return result;
		}

		private static string Shown(OptoStatus status)
		{
			if (status == OptoStatus.White)
				return "Bla";
			if (status == OptoStatus.Black)
				return "Neg";
			return "NC";
		}

		/// <summary>
		/// Bit 0 of each sensor register is set on black: Black needs it set (btfss), White clear
		/// (btfsc), Undefined is not tested. A failed test jumps to lFalse.
		/// </summary>
		public ArrayList GetCode(string lFalse)
		{
			ArrayList code = new ArrayList();
			code.Add(";************Module DigLine*********************************************");
			code.Add("");
			code.Add(";***********************************************************************");
			code.Add("");
			code.Add("  call    SEN_LINE_DIG");
			AddTest(code, leftStatus, "SEN_LINE_L", lFalse);
			AddTest(code, rightStatus, "SEN_LINE_R", lFalse);
			if ((leftStatus==OptoStatus.Undefined)&&(rightStatus==OptoStatus.Undefined))
				code.Add(";     Comparación no definida");
			code.Add("");
			code.Add(";***********************************************************************");
			return code;
		}

		private static void AddTest(ArrayList code, OptoStatus status, string sensor, string lFalse)
		{
			if (status == OptoStatus.Undefined)
				return;
			code.Add((status == OptoStatus.Black ? "  btfss   " : "  btfsc   ")+sensor+",0");
			code.Add("  goto    "+lFalse);
		}

		public iPropConditional GetClone()
		{
			return new PropOpto(leftStatus,rightStatus);
		}

		public bool VariablesUsed(ArrayList variables)
		{
			// Line checks read only sensor registers, never program variables.
			return false;
		}
	}
}
