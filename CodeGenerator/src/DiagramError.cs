/*
 * Holds one problem found while checking a diagram: whether it is an error or a warning, its
 * message, the diagram's name and the grid point of the element concerned. The constructor sets
 * all four values, which are only read afterwards.
 */
#region Using directives

using System.Drawing;

#endregion

namespace CodeGenerator
{
	/// <summary>
	/// Summary description for DiagramError.
	/// </summary>
	public class DiagramError
	{
		private ErrorType type;
		private string description;
		private string diagram;
		private Point location;

		public ErrorType ErrorType { get {return this.type;} }
		public string Description { get {return this.description;} }
		public string DiagramName { get {return this.diagram;} }
		public Point Location { get {return this.location;} }

		public DiagramError(ErrorType type, string description, string diagram, Point location)
		{
			this.type = type;
			this.description = description;
			this.diagram = diagram;
			this.location = location;
		}
	}
}
