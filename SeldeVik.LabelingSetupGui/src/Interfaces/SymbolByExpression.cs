/*
 * Pairs an expression string with a symbol and an integer text color, and copies all three from
 * another instance. CopyFrom writes into the owned Symbol through that Symbol's own CopyFrom
 * instead of replacing it, so anything already holding this Symbol sees the new values.
 */
using System;
using System.Runtime.InteropServices;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
	[ComVisible(true),
	Guid("878B26D7-2908-4f9d-B920-3BD896639F30"),
	ProgId("SeldeVik.LabelingSetupGui.Interfaces.SymbolByExpression3"),
	ClassInterface(ClassInterfaceType.None)]
	public class SymbolByExpression : ISymbolByExpression
	{
		private string m_expression = "";
		private Symbol m_symbol = new Symbol();
		private int m_textColor;

		/// <summary>
		/// Gets or sets the expression.
		/// </summary>
		public string Expression
		{
			get { return m_expression; }
			set { m_expression = value; }
		}

		/// <summary>
		/// Gets the symbol.
		/// </summary>
		public ISymbol Symbol
		{
			get { return m_symbol; }
			// Only the concrete Symbol class is accepted here; any other ISymbol fails the cast.
			set { m_symbol = (Symbol)value; }
		}

		/// <summary>
		/// Gets or sets the text color.
		/// </summary>
		public int TextColor
		{
			get { return m_textColor; }
			set { m_textColor = value; }
		}

		public void CopyFrom(ISymbolByExpression inputSymbolByExpression)
		{
			if (Equals(inputSymbolByExpression))
				return;

			Expression = inputSymbolByExpression.Expression;
			Symbol.CopyFrom(inputSymbolByExpression.Symbol);
			TextColor = inputSymbolByExpression.TextColor;
		}
	}
}
