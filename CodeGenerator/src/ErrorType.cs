/*
 * Severity of a diagram check result: error or warning.
 */
namespace CodeGenerator
{
	public enum ErrorType
	{
		Error = 0,
		Warning = 1
	}
}
