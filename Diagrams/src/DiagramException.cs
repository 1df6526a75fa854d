/*
 * Declares an assembly-internal exception whose only constructor takes a message and hands it to
 * the base Exception.
 */
using System;

namespace Diagrams
{
	internal class DiagramException : Exception
	{
		public DiagramException(string message) : base (message)
		{
		}
	}
}
