/*
 * Enumerations for the editor's size modes, tools and tool states, and for each element's status,
 * kind and the side on which a linked neighbour lies.
 */
using System.Resources;
using System.Reflection;

using System.Windows.Forms;

using SdlDotNet;
using SdlDotNet.Sprites;

//Diagrams
using Diagrams.Elements;

namespace Diagrams
{
	public enum SizeMode
	{
		Small,
		Normal,
		Big
	}

	public enum Tool
	{
		Cursor,
		Module,
		Conditional,
		Loop,
		LoopFor,
		Arrow,
		End
	}

	public enum ToolStatus
	{
		Select,
		Insert,
		Union
	}
}

namespace Diagrams.Elements
{
	public enum ElementStatus
	{
		Normal,
		Selected,
		Enabled,
		Disabled
	}

	public enum ElementType
	{
		Start,
		Module,
		Conditional,
		End,
		Arrow
	}

	public enum Side
	{
		Left,
		Right,
		Top,
		Bottom
	}
}
