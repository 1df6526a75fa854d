using System;
using System.Collections;
using SdlDotNet;

namespace Properties.PropModules
{
	/// <summary>
	/// Summary description for PropResetMoveInfo.
	/// </summary>
	public class PropResetMoveInfo: iPropModule, iProperty
	{
		#region Atributos privados

		private bool timeReset = false;
		private bool distanceReset = false;
		private bool angleReset = false;
		private bool totalDistanceReset = false;

		#endregion

		#region Constructores y destructores

		public PropResetMoveInfo()
		{
		}

		public PropResetMoveInfo( bool timeReset , bool distanceReset , bool angleReset , bool totalDistanceReset )
		{
			this.timeReset = timeReset;
			this.distanceReset = distanceReset;
			this.angleReset = angleReset;
			this.totalDistanceReset = totalDistanceReset;
		}

		public PropResetMoveInfo( string propertyData )
		{
			// Expects the four comma-separated values written by GetPropertiesLine; fewer than
			// four tokens throws IndexOutOfRangeException.
			string[] tokens = propertyData.Split( ',' );

			// Only the exact text "False" clears a flag; any other token, including "false" or an
			// empty string, sets it.
			if( tokens[0] == "False" )
				timeReset = false;
			else
				timeReset = true;

			if( tokens[1] == "False" )
				distanceReset = false;
			else  
				distanceReset = true;

			if( tokens[2] == "False" )  
				angleReset = false;
			else    
				angleReset = true;

			if( tokens[3] == "False" )
				totalDistanceReset = false;
			else
				totalDistanceReset = true;
		}

		#endregion
    
		#region iPropModule Members

		/// <summary>
		/// Actualiza todos los atributos con nuevos datos
		/// </summary>
		/// <param name="timeReset"> Reset de tiempo de movimiento </param>
		/// <param name="distanceReset"> Reset de distancia de movimiento </param>
		/// <param name="angleReset"> Reset de angulo de movimiento </param>
		/// <param name="totalDistanceReset"> Reset de distancia total de movimiento </param>
		public void Update( bool timeReset , bool distanceReset , bool angleReset , bool totalDistanceReset )
		{
			this.timeReset = timeReset;
			this.distanceReset = distanceReset;
			this.angleReset = angleReset;
			this.totalDistanceReset = totalDistanceReset;
		}

		/// <summary>
		/// Devuelve la imagen a ser mostrada en el espacio de trabajo del programa
		/// </summary>
		/// <returns> Surface con la imagen a mostrar </returns>
		public SdlDotNet.Surface GetImage()
		{
			System.Resources.ResourceManager images = new System.Resources.ResourceManager ("Properties.Icons", typeof(PropResetMoveInfo).Assembly);
			Surface image = new Surface( new System.Drawing.Bitmap( (System.Drawing.Image)images.GetObject ("ResetMoveInfo")) );
			return image;
		}

		/// <summary>
		/// Obtiene la cadena de texto a mostrar ubicado dentro de la imagen.
		/// </summary>
		/// <returns> Array con las lineas de texto a mostrar centradas dentro de la imagen</returns>
		public string[] DataShown()
		{
			// Line one holds the time and total distance resets, line two the distance reset;
			// angleReset is never shown.
			string showTimeReset = "";
			string showDistanceReset = "";

			if( timeReset )
				showTimeReset += "RST_T";

			// With only totalDistanceReset set the line reads " RST_KM" with a leading space,
			// which shifts the centred text slightly.
			if( totalDistanceReset )
				showTimeReset += " RST_KM";

			if( distanceReset )
				showDistanceReset += "RST_D";

			return ( new string[]{showTimeReset ,showDistanceReset } );
		}

		/// <summary>
		/// Obtiene la linea de configuración del módulo del tipo tipo;datos
		/// </summary>
		/// <returns> Devuelve la linea con las propiedades del módulo para ser guardadas</returns>
		public string GetPropertiesLine()
		{
			// Bool.ToString gives "True"/"False", which is the form the string constructor reads
			// back.
			return Type.ToString() + ";" + timeReset.ToString() + "," + distanceReset.ToString() + "," + angleReset.ToString() + "," + totalDistanceReset.ToString();
		}

		/// <summary>
		/// Obtiene las lineas de código del módulo a ser compilado
		/// </summary>
		/// <returns> Devuelve la linea de código del módulo</returns>
		public ArrayList GetCode()
		{
			ArrayList code = new ArrayList();

			// Header and footer comment lines are emitted even when no flag is set, giving an
			// empty module body.
			code.Add(";************Module ResetMoveInformation********************************");
			code.Add("");
			code.Add(";***********************************************************************");
			code.Add("");

			// Each reset loads its selector into W, stores it in MOT_RST_COM and calls MOT_RST;
			// the three resets run in the order time, total distance, distance, each as a separate
			// call.
			if( timeReset )
			{
				code.Add("  movlw   RST_T");
				code.Add("  movwf   MOT_RST_COM");
				code.Add("  call    MOT_RST");
			}

			if( totalDistanceReset )
			{
				code.Add("  movlw   RST_KM");
				code.Add("  movwf   MOT_RST_COM");
				code.Add("  call    MOT_RST");
			}

			if( distanceReset )
			{
				code.Add("  movlw   RST_D");
				code.Add("  movwf   MOT_RST_COM");
				code.Add("  call    MOT_RST");
			}

			code.Add(";***********************************************************************");

			return code;
		}

		/// <summary>
		/// Devuelve si se usa o no la variable enviada
		/// </summary>
		/// <param name="variables"> ArrayList de variables a chequear si son usadas</param>
		/// <returns> bool de si se usa alguna de las variable o no </returns>
		public bool VariablesUsed(ArrayList variables)
		{
			// This module reads and writes no user variables, so it never reports a variable as
			// used.
			return false;
		}

		/// <summary>
		/// Obtiene el tipo de propiedad
		/// </summary>
		public PropertyType Type
		{
			get{ return PropertyType.ResetMoveInfo; }
		}

		/// <summary>
		/// Obtiene un nuevo módulo con los mismos valores para el clonado de módulos
		/// </summary>
		/// <returns> IPropModule con los datos del módulo actual</returns>
		public iPropModule GetClone()
		{
			// Booleans are value types, so the clone shares no state with this module.
			return new PropResetMoveInfo( timeReset , distanceReset , angleReset , totalDistanceReset );
		}

		#endregion	

		#region Properties

		public bool TimeReset
		{
			get{ return timeReset; }
		}

		public bool DistanceReset
		{
			get{ return distanceReset; }
		}

		public bool AngleReset
		{
			get{ return angleReset; }
		}

		public bool TotalDistanceReset
		{
			get{ return totalDistanceReset; }
		}

		#endregion
	}
}
