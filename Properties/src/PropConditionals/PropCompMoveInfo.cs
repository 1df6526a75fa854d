/*
 * Describes a condition that compares one motion reading (time, a wheel's speed or distance, angle
 * or total distance) against a constant or a named variable, and turns that condition into PIC
 * assembly lines that jump to a caller-given label when it does not hold. Its settings come from
 * the six-argument constructor, Update, or a comma-separated text that GetPropertiesLine writes
 * back out in the same field order. DataShown gives the short text for display, and GetImage loads
 * its icon. For TotalDistance, GetCode also compares a high byte, held in the H operand, before
 * the low byte.
 */
using System;
using System.Collections;


namespace Properties.PropConditionals
{
	public class PropCompMoveInfo : iPropConditional
	{
		private MoveInfo moveInfo = MoveInfo.Time;
		private Comparative comparative = Comparative.Bigger;
		/// <summary>
		/// The literal "constant" means the operand is the number in operValueL; any other text is
		/// used as a variable name in the generated code.
		/// </summary>
		private string operVariableL = "constant";
		private Int32 operValueL = 0;
		/// <summary>
		/// Same rule as the low operand; only TotalDistance reads this pair, in DataShown and
		/// GetCode.
		/// </summary>
		private string operVariableH = "constant";
		private Int32 operValueH = 0;

		#region iPropConditional
		
		public PropertyType Type{
			get{
				return PropertyType.CompMoveInfo;
			}
		}
		
		public MoveInfo MoveInfo{
			get{
				return moveInfo;
			}
		}		
		
		public Comparative Comparative{
			get{
				return comparative;
			}
		}
		
		public string OperVariableL{
			get{
				 return operVariableL;
			}	
		}	
		
		public Int32 OperValueL{
			get{
				return operValueL; 
			}
		}
		
		public string OperVariableH{
			get{
				 return operVariableH;
			}	
		}	
		
		public Int32 OperValueH{
			get{
				return operValueH; 
			}
		}
		#endregion
		
		#region iProperty
		public PropCompMoveInfo()
		{
		}
		

		public PropCompMoveInfo(MoveInfo moveInfo, Comparative comparative, string operVariableL, int operValueL, string operVariableH, int operValueH)
		{
			this.moveInfo = moveInfo;
			this.comparative = comparative;
			this.operVariableL = operVariableL;
			this.operValueL = operValueL;
			this.operVariableH = operVariableH;
			this.operValueH = operValueH;
		}
		
		/// <summary>
		/// Reads six comma-separated fields in order: reading, comparison, low variable, low value,
		/// high variable, high value. Unknown names in the first two leave the defaults Time and
		/// Bigger; fewer than six fields throws IndexOutOfRangeException, and non-numeric values
		/// make Convert.ToInt32 throw FormatException.
		/// </summary>
		public PropCompMoveInfo(string propertyData)
		{

			string[] fragments = propertyData.Split(',');
			
			switch (fragments[0])
			{
					case "Time": moveInfo = MoveInfo.Time;
						break;
					case "LeftSpeed": moveInfo = MoveInfo.LeftSpeed;
						break;
					case "RightSpeed":  moveInfo = MoveInfo.RightSpeed;
						break;
					case "LeftDistance":   moveInfo = MoveInfo.LeftDistance;
						break;
					case "RightDistance":   moveInfo = MoveInfo.RightDistance;
						break;
					case "Angle":   moveInfo = MoveInfo.Angle;
						break;
					case "TotalDistance":  moveInfo = MoveInfo.TotalDistance;
						break;
			}
			
			switch (fragments[1])
			{
					case "Bigger": comparative = Comparative.Bigger;
						break;
					case "BiggerEqual": comparative = Comparative.BiggerEqual;
						break;
					case "Distinct":  comparative = Comparative.Distinct;
						break;
					case "Equal":   comparative = Comparative.Equal;
						break;
					case "Smaller":   comparative = Comparative.Smaller;
						break;
					case "SmallerEqual":    comparative = Comparative.SmallerEqual;
						break;
			}	
				
			operVariableL = fragments[2];			
			operValueL = Convert.ToInt32(fragments[3]);
			operVariableH = fragments[4];			
			operValueH = Convert.ToInt32(fragments[5]);
		}
		
		
		public void Update(MoveInfo moveInfo, Comparative comparative, string operVariableL, int operValueL, string operVariableH, int operValueH)
		{
			this.moveInfo = moveInfo;
			this.comparative = comparative;
			this.operVariableL = operVariableL;
			this.operValueL = operValueL;
			this.operVariableH = operVariableH;
			this.operValueH = operValueH;
		}
		
		
		public string GetPropertiesLine()
		{
			// The part after ';' holds the six fields in the order the string constructor reads
			// them, e.g. "Angle,Smaller,constant,90,constant,0".
			return Type.ToString() + ";" + moveInfo.ToString() + "," + comparative.ToString() 
				+ "," + operVariableL + "," + operValueL 
				+ "," + operVariableH + "," + operValueH ;
		}
		
		public SdlDotNet.Surface GetImage()
		{
			System.Resources.ResourceManager manager = new System.Resources.ResourceManager("Properties.Icons", typeof(PropCompMoveInfo).Assembly);
			SdlDotNet.Surface image = new SdlDotNet.Surface(
				new System.Drawing.Bitmap(
                                	(System.Drawing.Image) manager.GetObject("CompMoveInfo")
					     ));
			return image;
		}

		/// <summary>
		/// Returns two display strings: the reading's name, the operator and (TotalDistance only)
		/// the high operand, then the low operand. A variable name is cut to its first three
		/// characters plus "...", so "counter" becomes "cou...".
		/// </summary>
		public string[] DataShown()
		{
			string slVar = "";
			string srOperL = "";
			string srOperH = "";
			string slComp = "";
			
			switch (comparative)
			{
					case Comparative.Bigger: slComp = ">"; 
						break;
					case Comparative.BiggerEqual: slComp = ">=";
						break;
					case Comparative.Distinct:  slComp = "!=";
						break;
					case Comparative.Equal:   slComp = "==";
						break;
					case Comparative.Smaller:   slComp = "<";
						break;
					case Comparative.SmallerEqual:    slComp = "<=";
						break;					
			}
			
			switch (moveInfo)
			{
				case MoveInfo.Time: slVar = "Tiempo"; break;
				case MoveInfo.TotalDistance: 	
					slVar = "Km"; 
					// Only TotalDistance shows the high operand.
					if(operVariableH == "constant")
						srOperH = " " + Convert.ToString(operValueH) + ",";
					else srOperH = " " + operVariableH.Substring(0,Math.Min(3,operVariableH.Length)) + "...,";
					break;
				case MoveInfo.LeftDistance: slVar = "Dist_Izq"; break;
				case MoveInfo.LeftSpeed: slVar = "Vel_Izq"; break;
				case MoveInfo.RightDistance: slVar = "Dist_Dch"; break;
				case MoveInfo.RightSpeed: slVar = "Vel_Dch"; break;
				case MoveInfo.Angle: slVar = "Ángulo"; break;
				
			}
			
			if(operVariableL == "constant")
				srOperL = Convert.ToString(operValueL);
			else srOperL = operVariableL.Substring(0,Math.Min(3,operVariableL.Length)) + "...";

			return new string[] {slVar + slComp + srOperH, srOperL};
		}
		
		/// <summary>
		/// Emits a header, loads the chosen status code into MOT_STATUS_COM, calls MOT_FDBCK and
		/// reads the low byte MOT_STATUS_DATA_0 into W. Each comparison then ends in a goto lFalse
		/// taken when the test fails; when it passes, execution falls through past the closing
		/// separator line.
		/// </summary>
		public ArrayList GetCode(string lFalse)
		{
			ArrayList rsCode = new ArrayList();
		
			rsCode.Add(";************Module MoveStatus*****************************************");
			rsCode.Add("");
			rsCode.Add(";**********************************************************************");
			rsCode.Add("");
			
			switch(moveInfo)
			{
				case MoveInfo.Time: rsCode.Add("  movlw   STATUS_T"); break;
				case MoveInfo.TotalDistance:
					rsCode.Add("");
					rsCode.Add(";**********************Delay para STATUS_KM*****************************");
					// AUX_00 starts at 2: the first decfsz leaves 1, so goto $+2 reaches the
					// Delay_50ms call and goto $-4 returns to decfsz, which then hits zero and
					// skips to goto $+3, past the loop; Delay_50ms runs once.
					rsCode.Add("  movlw   .2");
					rsCode.Add("  movwf   AUX_00");
					rsCode.Add("  decfsz  AUX_00,F");
					rsCode.Add("  goto    $+2");
					rsCode.Add("  goto    $+3");
					rsCode.Add("  call    Delay_50ms");
					rsCode.Add("  goto    $-4");
					rsCode.Add(";***********************************************************************");
					rsCode.Add("  movlw   STATUS_KM"); break;
				case MoveInfo.LeftDistance: rsCode.Add("  movlw   STATUS_D_L"); break;
				case MoveInfo.LeftSpeed: rsCode.Add("  movlw   STATUS_V_L"); break;
				case MoveInfo.RightDistance: rsCode.Add("  movlw   STATUS_D_R"); break;
				case MoveInfo.RightSpeed: rsCode.Add("  movlw   STATUS_V_R"); break;
				case MoveInfo.Angle: rsCode.Add("  movlw   STATUS_A"); break;
			}
			rsCode.Add("  movwf   MOT_STATUS_COM");
			rsCode.Add("  call    MOT_FDBCK");
			rsCode.Add("  movfw   MOT_STATUS_DATA_0");
			
			switch(comparative)
			{
				case Comparative.Bigger:
					if(operVariableL == "constant"){
						// Adding 255-k carries only when the value is k+1 or more; for k=10, a
						// value of 11 gives 256 and sets C, so btfss skips the jump.
						rsCode.Add("  addlw   ." + (255-operValueL));
						rsCode.Add("  btfss   STATUS,C");
						rsCode.Add("  goto    " + lFalse);
					}else{
						// subwf leaves the variable minus the value; C is set when the variable is
						// at least the value, which sends control to lFalse.
						rsCode.Add("  subwf   " + operVariableL + ",W");
						rsCode.Add("  btfsc   STATUS,C");
						rsCode.Add("  goto    " + lFalse);
					}
					break;
				case Comparative.BiggerEqual:
					if(operVariableL == "constant"){
						// sublw computes k minus the value: a clear C means the value is above k
						// and goto $+3 jumps past the goto lFalse; otherwise only Z, set when they
						// are equal, avoids it.
						rsCode.Add("  sublw   ." + operValueL);
						rsCode.Add("  btfss   STATUS,C");
						rsCode.Add("  goto    $+3");
						rsCode.Add("  btfss   STATUS,Z");
						rsCode.Add("  goto    " + lFalse);
					}else{
						rsCode.Add("  subwf     " + operVariableL + ",W");
						rsCode.Add("  btfss   STATUS,C");
						rsCode.Add("  goto    $+3");
						rsCode.Add("  btfss   STATUS,Z");
						rsCode.Add("  goto    " + lFalse);
					}

					break;
				case Comparative.Distinct:
					if(operVariableL == "constant"){
						// k minus the value is zero exactly when they match, so a set Z goes to
						// lFalse.
						rsCode.Add("  sublw   ." + operValueL);
						rsCode.Add("  btfsc   STATUS,Z");
						rsCode.Add("  goto    " + lFalse);
					}else{
						rsCode.Add("  subwf   " + operVariableL + ",W");
						rsCode.Add("  btfsc   STATUS,Z");
						rsCode.Add("  goto    " + lFalse);
					}
					break;
				case Comparative.Equal:
					if(operVariableL == "constant"){
						rsCode.Add("  sublw   ." + operValueL);
						rsCode.Add("  btfss   STATUS,Z");
						rsCode.Add("  goto    " + lFalse);
					}else{
						rsCode.Add("  subwf   " + operVariableL + ",W");
						rsCode.Add("  btfss   STATUS,Z");
						rsCode.Add("  goto    " + lFalse);
					}
					break;
				case Comparative.Smaller:
					if(operVariableL == "constant"){
						// Adding 256-k carries when the value is k or more, so a set carry jumps
						// to lFalse; for k=10, a value of 10 gives 256. No value is below 0, so 0 goes to lFalse.
						rsCode.Add(operValueL == 0 ? "  goto    " + lFalse : "  addlw   ." + (255-operValueL+1));
						rsCode.Add("  btfsc   STATUS,C");
						rsCode.Add("  goto    " + lFalse);
					}else{
						// A clear C (variable below value) or a set Z (equal) each reach goto
						// lFalse, so only a variable above the value falls through.
						rsCode.Add("  subwf   " + operVariableL + ",W");
						rsCode.Add("  btfss   STATUS,C");
						rsCode.Add("  goto    " + lFalse);
						rsCode.Add("  btfsc   STATUS,Z");
						rsCode.Add("  goto    " + lFalse);
					}
					break;
				case Comparative.SmallerEqual:
					if(operVariableL == "constant"){
						// k minus the value leaves C set when the value is at most k, and btfss
						// then skips the jump.
						rsCode.Add("  sublw   ." + operValueL);
						rsCode.Add("  btfss   STATUS,C");
						rsCode.Add("  goto    " + lFalse);
					}else{
						rsCode.Add("  subwf   " + operVariableL + ",W");
						rsCode.Add("  btfsc   STATUS,C");
						rsCode.Add("  goto    $+3");
						rsCode.Add("  btfss   STATUS,Z");
						rsCode.Add("  goto    " + lFalse);
					}
					break;
				default: rsCode.Add("; Comparativa no permitida"); break;
			}
			
			// For TotalDistance a test of the high bytes goes in before the low bytes' one above and
			// decides when they differ: H minus MOT_STATUS_DATA_1 leaves C set when the value's byte
			// is the smaller. When Z shows them equal, $+4 goes on to the low bytes; the last goto
			// skips their lines, which are all single instructions.
			if(moveInfo == MoveInfo.TotalDistance){
				string test = "  btfsc   STATUS,C";
				switch(comparative)
				{
					case Comparative.Smaller:
					case Comparative.SmallerEqual: test = "  btfss   STATUS,C"; break;
					// Z is clear here, so Equal always goes to lFalse and Distinct never does.
					case Comparative.Equal: test = "  btfss   STATUS,Z"; break;
					case Comparative.Distinct: test = "  btfsc   STATUS,Z"; break;
				}
				// The list holds one copy of this line, so the high-byte block is placed right
				// before the low-byte load. rsCode.Count is read before InsertRange runs, so the
				// skip counts only the low-byte lines, not the separator added after.
				int low = rsCode.IndexOf("  movfw   MOT_STATUS_DATA_0");
				rsCode.InsertRange(low, new string[] {"  movfw   MOT_STATUS_DATA_1",
					operVariableH == "constant" ? "  sublw   ." + operValueH : "  subwf   " + operVariableH + ",W",
					"  btfsc   STATUS,Z", "  goto    $+4", test, "  goto    " + lFalse, "  goto    $+" + (rsCode.Count - low + 1)});
			}	
			rsCode.Add(";***********************************************************************");
			return rsCode;
		}
		
		public iPropConditional GetClone()
		{
			// The new instance gets the same six values, so Update on the copy leaves this one
			// unchanged.
			return new PropCompMoveInfo(this.moveInfo, this.comparative, this.operVariableL, this.operValueL, this.operVariableH, this.operValueH);
		}
		
		/// <summary>
		/// Returns true when either operand name equals any entry in the list; an empty list gives
		/// false.
		/// </summary>
		public bool VariablesUsed(ArrayList variables)
		{
			foreach(string str in variables)
			{
				if(operVariableL == str)	return true;
				if(operVariableH == str)	return true;
			}
			return false;		
		}

		#endregion

	}
}
