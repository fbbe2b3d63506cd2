using System;

namespace SeldeVik.Components
{
	/// <summary>
	/// This exception is thrown by the SymbolPicker control when a given point symbol
	/// is not found in the library
	/// </summary>
	public class SymbolNotFoundException : ApplicationException
	{
		public SymbolNotFoundException()
		{
		}

		public SymbolNotFoundException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// While creating the font that is needed to render a given TrueType point symbol,
	/// the font erturned by .Net is different then the one we requested. The
	/// thrown exception is can be caught so that a replacement symbol can be used
	/// in the point symbol selection process.
	/// </summary>
	public class SymbolFontNotFoundException : ApplicationException
	{
		public SymbolFontNotFoundException()
		{
		}

		public SymbolFontNotFoundException(string message) : base(message)
		{
		}
	}
}
