using System;

namespace Properties
{
	/// <summary>
	/// Raised when the settings of a properties panel are incomplete.
	/// </summary>
	public class PropertiesException : Exception
	{
		public PropertiesException(string message) : base (message)
		{
		}
	}
}
