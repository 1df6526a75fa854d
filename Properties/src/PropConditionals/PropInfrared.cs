using System;
using System.Resources;
using System.Drawing;
using System.Collections;
using SdlDotNet;

namespace Properties.PropConditionals
{
	/// <summary>
	/// Clase que implementa la condicional referida a las entradas digitales de los sensores de infrarrojos.
	/// </summary>
	public class PropInfrared : iPropConditional
	{
		/// <summary>
		/// Each sensor is Yes, No or Undefined, and Undefined means that side is not tested.
		/// </summary>
		private InfraStatus leftStatus=InfraStatus.Yes;
		private InfraStatus rightStatus=InfraStatus.Yes;

		public PropertyType Type
		{
			get{return PropertyType.Infrared;}
		}
		public InfraStatus LeftStatus
		{
			get {return leftStatus;}
		}
		public InfraStatus RightStatus
		{
			get {return rightStatus;}
		}

		public PropInfrared()
		{
			
		}

		public PropInfrared(InfraStatus leftStatus, InfraStatus rightStatus)
		{
			this.leftStatus=leftStatus;
			this.rightStatus=rightStatus;
		}

		/// <summary>
		/// Parses the "left,right" status names written by GetPropertiesLine. A missing field
		/// throws and an unknown name keeps the Yes default.
		/// </summary>
		public PropInfrared(string propertyData)
		{
			string[] temp = propertyData.Split(',');
			switch(temp[0])
			{
				case ("Yes"):
					leftStatus=InfraStatus.Yes;
					break;
				case ("No"):
					leftStatus= InfraStatus.No;
					break;
				case ("Undefined"):
					leftStatus=InfraStatus.Undefined;
					break;
			}
			switch(temp[1])
			{
				case ("Yes"):
					rightStatus=InfraStatus.Yes;
					break;
				case ("No"):
					rightStatus= InfraStatus.No;
					break;
				case ("Undefined"):
					rightStatus=InfraStatus.Undefined;
					break;
			}
		}

		public void Update(InfraStatus leftStatus, InfraStatus rightStatus)
		{
			this.leftStatus=leftStatus;
			this.rightStatus=rightStatus;
		}

		/// <summary>
		/// Obtiene la cadena con la que se crearan las propiedades del archivo de guardado.
		/// </summary>
		/// <returns>Devuelve un string con la informacion.</returns>
		public string GetPropertiesLine()
		{
			return Type+";"+leftStatus+","+rightStatus;
		}

		/// <summary>
		/// Imagen que representa el conector.
		/// </summary>
		/// <returns>Devuelve un objeto de tipo Surface.</returns>
		public Surface GetImage()
		{
			ResourceManager rm = new ResourceManager("Properties.Icons", typeof(PropInfrared).Assembly);
			Surface infraredImg =new Surface(new Bitmap((Image) rm.GetObject("Infrared")));
			return infraredImg;
		}

		/// <summary>
		/// Datos que se muestran en el elemento grafico
		/// </summary>
		public string[] DataShown()
		{
			string dataOne="", dataTwo="";
			// The first label carries " &&" because the condition requires both sensor states
			// together.
			string connector = " &&";
			if (this.leftStatus == InfraStatus.Yes)
				dataOne="Izq_Si";
			else 
				if (this.leftStatus == InfraStatus.Undefined)
					dataOne="Izq_NC";
				else dataOne="Izq_No";
			if (this.rightStatus == InfraStatus.Yes)
				dataTwo="Dch_Si";
			else 
				if (this.rightStatus == InfraStatus.Undefined)
					dataTwo="Dch_NC";
				else dataTwo="Dch_No";
			string[] result = {dataOne+ connector,dataTwo};
			return result;
		}

		/// <summary>
		/// Método que devuelve el codigo asociado al conector.
		/// </summary>
		/// <param name="lFalse">Etiqueta que se utilizara en caso de condicion falsa.</param>
		/// <returns>Devuelve un ArrayList con cada linea en formato string.</returns>
		public ArrayList GetCode(string lFalse)
		{
			ArrayList code = new ArrayList();
			code.Add(";************Module DigInfra*****************************************");
			code.Add("");
			code.Add(";***********************************************************************");
			code.Add("");
			// Emitted before every case, so the routine runs even when no bit is tested.
			code.Add("  call    SEN_OBS_DIG");
			// Bit 0 of each sensor register is tested: Yes needs it set (btfss), No needs it clear
			// (btfsc), and Undefined emits no test. A failed test jumps to lFalse. With both sides
			// Undefined only an assembly comment is emitted, so the condition never jumps to
			// lFalse.
			if ((this.leftStatus==InfraStatus.Yes)&&(this.rightStatus==InfraStatus.Yes))
			{
				code.Add("  btfss   SEN_OBS_L,0");
				code.Add("  goto    "+lFalse);
				code.Add("  btfss   SEN_OBS_R,0");
				code.Add("  goto    "+lFalse);
			}
			else if ((this.leftStatus==InfraStatus.Yes)&&(this.rightStatus==InfraStatus.Undefined))
			{
				code.Add("  btfss   SEN_OBS_L,0");
				code.Add("  goto    "+lFalse);
			}
			else if ((this.leftStatus==InfraStatus.Yes)&&(this.rightStatus==InfraStatus.No))
			{
				code.Add("  btfss   SEN_OBS_L,0");
				code.Add("  goto    "+lFalse);
				code.Add("  btfsc   SEN_OBS_R,0");
				code.Add("  goto    "+lFalse);
			}
			else if ((this.leftStatus==InfraStatus.Undefined)&&(this.rightStatus==InfraStatus.Yes))
			{
				code.Add("  btfss   SEN_OBS_R,0");
				code.Add("  goto    "+lFalse);
			}
			else if ((this.leftStatus==InfraStatus.Undefined)&&(this.rightStatus==InfraStatus.No))
			{
				code.Add("  btfsc   SEN_OBS_R,0");
				code.Add("  goto    "+lFalse);
			}
			else if ((this.leftStatus==InfraStatus.No)&&(this.rightStatus==InfraStatus.Yes))
			{
				code.Add("  btfsc   SEN_OBS_L,0");
				code.Add("  goto    "+lFalse);
				code.Add("  btfss   SEN_OBS_R,0");
				code.Add("  goto    "+lFalse);
			}
			else if ((this.leftStatus==InfraStatus.No)&&(this.rightStatus==InfraStatus.Undefined))
			{
				code.Add("  btfsc   SEN_OBS_L,0");
				code.Add("  goto    "+lFalse);
			}
			else if ((this.leftStatus==InfraStatus.No)&&(this.rightStatus==InfraStatus.No))
			{
				code.Add("  btfsc   SEN_OBS_L,0");
				code.Add("  goto    "+lFalse);
				code.Add("  btfsc   SEN_OBS_R,0");
				code.Add("  goto    "+lFalse);
			}
			else
				code.Add(";     Comparación no definida");
			code.Add("");
			code.Add(";***********************************************************************");
			return code;
		}

		/// <summary>
		/// Método que devuelve una copia del conector.
		/// </summary>
		/// <returns>Devuelve un nuevo objeto conector.</returns>
		public iPropConditional GetClone()
		{
			return new PropInfrared(leftStatus,rightStatus);
		}

		/// <summary>
		/// Metodo que indica si el conector hace referencia a alguna de las variables de entrada.
		/// </summary>
		/// <returns>Devuelve un boolean en funcion de el resultado de la comprobación.</returns>
		public bool VariablesUsed(ArrayList variables)
		{
			// Infrared checks read only sensor registers, never program variables.
			return false;
		}
	}
}
