using System;
using System.Runtime.InteropServices;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
	/// <summary>
	/// A symbol is identified by its file name and a symbol number within that file.
	/// </summary>
	[ComVisible(true),
	Guid("6C28D077-9F3B-4666-85A9-8A9368D8AD5C"),
	ProgId("SeldeVik.LabelingSetupGui.Interfaces.Symbol3"),
	ClassInterface(ClassInterfaceType.None)]
	public class Symbol : ISymbol
	{
		private string m_fileName;
		private int m_symbolNumber;

		/// <summary>
		/// Gets or sets the FileName.
		/// </summary>
		public string FileName
		{
			get { return m_fileName; }
			set { m_fileName = value; }
		}

		/// <summary>
		/// Gets or sets the symbol number.
		/// </summary>
		public int SymbolNumber
		{
			get { return m_symbolNumber; }
			set { m_symbolNumber = value; }
		}

		/// <summary>
		/// Copies from a symbol.
		/// </summary>
		/// <param name="inputSymbol">The symbol to copy.</param>
		public void CopyFrom(ISymbol inputSymbol)
		{
			// Equals here is reference equality by default, so copying onto itself is skipped. A
			// null input throws at the next line.
			if (Equals(inputSymbol))
				return;

			FileName = inputSymbol.FileName;
			SymbolNumber = inputSymbol.SymbolNumber;
        }
	}
}
