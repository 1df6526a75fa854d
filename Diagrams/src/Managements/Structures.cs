using System.Drawing;
using System.Collections;

using Diagrams.Elements;

namespace Diagrams.Managements
{
	/// <summary>
	/// This class is used for prepared structures more utilizated.
	/// </summary>
	internal abstract class Structures
	{
		/// <summary>
		/// Generates a Module element.
		/// </summary>
		/// <returns>Module element.</returns>
		public static ArrayList GetModule()
		{
			ArrayList result = new ArrayList();
			result.Add(new Module(new Point(0, 0), true));

			return result;
		}

		/// <summary>
		/// Generates a Conditional element.
		/// </summary>
		/// <returns>Conditional element.</returns>
		public static ArrayList GetConditional()
		{
			ArrayList result = new ArrayList();
			result.Add(new Conditional(new Point(0, 0), true));

			return result;
		}

		/// <summary>
		/// Generates a Loop structure.
		/// Its list of elements will cause this effect:
        /// 
		/// .A.    
		/// ---
        ///  <_|
        /// |_>				
        /// .B.
		/// </summary>
		/// <returns>Loop structure.</returns>
		public static ArrayList GetLoop()
		{
			ArrayList result = new ArrayList();

			// Grid positions are relative to the spot where the structure is inserted. The true
			// branch goes down column 1, turns left, and comes back up column 0 to the decision.
			Conditional conditional = new Conditional(new Point(1, 0), true);
			Arrow arrow1 = new Arrow(new Point(1, 1), true);
			Arrow arrow2 = new Arrow(new Point(1, 2), true);
			Arrow arrow3 = new Arrow(new Point(0, 2), true);
			Arrow arrow4 = new Arrow(new Point(0, 1), true);
			Arrow arrow5 = new Arrow(new Point(0, 0), true);

			conditional.NextTrue = arrow1;
			arrow1.Next = arrow2;
			arrow2.Next = arrow3;
			arrow3.Next = arrow4;
			arrow4.Next = arrow5;
			// The links in both directions are set by hand: each Next has a matching AddPrev, so
			// the structure is consistent before it is inserted.
			arrow5.Next = conditional;

			conditional.AddPrev(arrow5);
			arrow5.AddPrev(arrow4);
			arrow4.AddPrev(arrow3);
			arrow3.AddPrev(arrow2);
			arrow2.AddPrev(arrow1);
			arrow1.AddPrev(conditional);

			result.Add(conditional);
			result.Add(arrow1);
			result.Add(arrow2);
			result.Add(arrow3);
			result.Add(arrow4);
			result.Add(arrow5);
        
			return result;
		}

		/// <summary>
		/// Generates a Loop=For structure.
		/// Its list of elements will cause this effect:
        /// 
		/// .A.    
		/// ---
		/// .B. <_|
        /// |   |
        /// |___|
        ///  _|_
        /// 
		/// </summary>
		/// <returns>Loop=For structure.</returns>
		public static ArrayList GetLoopFor()
		{
			ArrayList result = new ArrayList();

			Module module1 = new Module(new Point(1, 0), true);
			Conditional conditional = new Conditional(new Point(1, 1), true);
			Arrow arrow1 = new Arrow(new Point(1, 2), true);
			Arrow arrow2 = new Arrow(new Point(1, 3), true);
			Arrow arrow3 = new Arrow(new Point(0, 3), true);
			Arrow arrow4 = new Arrow(new Point(0, 2), true);
			Module module2 = new Module(new Point(0, 1), true);

			// The decision's false branch is left unset, so it stays as the exit of the loop.
			module1.Next = conditional;
			conditional.NextTrue = arrow1;
			arrow1.Next = arrow2;
			arrow2.Next = arrow3;
			arrow3.Next = arrow4;
			arrow4.Next = module2;
			module2.Next = conditional;

			conditional.AddPrev(module1);
			// The decision has two predecessors: the entry block, and the loop body coming back.
			conditional.AddPrev(module2);
			module2.AddPrev(arrow4);
			arrow4.AddPrev(arrow3);
			arrow3.AddPrev(arrow2);
			arrow2.AddPrev(arrow1);
			arrow1.AddPrev(conditional);

			result.Add(module1);
			result.Add(conditional);
			result.Add(arrow1);
			result.Add(arrow2);
			result.Add(arrow3);
			result.Add(arrow4);
			result.Add(module2);

			return result;
		}

		/// <summary>
		/// Generates a End element.
		/// </summary>
		/// <returns>End element.</returns>
		public static ArrayList GetEnd()
		{
			ArrayList result = new ArrayList();
			result.Add(new End(new Point(0, 0), true));

			return result;
		}
	}
}
