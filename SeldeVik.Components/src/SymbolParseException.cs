using System;

namespace SeldeVik.Components
{
	/// <summary>
	/// This exception is thrown by the PointSymbolParserApi if any errors are encountered in the 
	/// parsing of the symbol files.
	/// </summary>
	public class SymbolParseException : ApplicationException
	{
		/// <summary>
		/// The parameterless form carries no message.
		/// </summary>
		public SymbolParseException()
		{
		}

		public SymbolParseException(string message) : base(message)
		{
		}
	}
}
