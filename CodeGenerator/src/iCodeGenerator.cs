/*
 * Declares the two generator operations: checking a diagram for problems and producing the
 * program's assembly lines.
 */
#region Using directives

using System.Collections;
using Diagrams;
using Diagrams.Elements;

#endregion

namespace CodeGenerator
{
	interface iCodeGenerator
	{
		ArrayList CheckDiagram(Diagram diagram, bool subrutine);
		ArrayList GenerateCode(ArrayList variables, Diagram mainDiagram, ArrayList subrutines);
	}
}
