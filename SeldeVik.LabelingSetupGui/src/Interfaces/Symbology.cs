using System;
using System.Runtime.InteropServices;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
	/// <summary>
	/// Symbology holds a fixed symbol and an expression-based symbol list; Type selects between
	/// them. Size defaults to 6.
	/// </summary>
	[ComVisible(true),
	Guid("3709ABEA-C63A-4034-AFDB-52FF1D171C36"),
	ProgId("SeldeVik.LabelingSetupGui.Interfaces.Symbology3"),
	ClassInterface(ClassInterfaceType.None)]
	public class Symbology : ISymbology
	{
		private Symbol m_fixedDefinition;
		private double m_size = 6;
		private SymbologySizing m_sizing;
		private SymbolsByExpression m_symbolsByExpression;
		private SymbologyType m_type;

		public Symbology()
		{
			m_fixedDefinition = new Symbol();
			m_symbolsByExpression = new SymbolsByExpression();
		}

		/// <summary>
		/// Gets or sets the symbology type.
		/// </summary>
		public SymbologyType Type
		{
			get { return m_type; }
			set { m_type = value; }
		}

		/// <summary>
		/// Gets or sets the fixed definition.
		/// </summary>
		public ISymbol FixedDefinition
		{
			get { return m_fixedDefinition; }
			// The cast throws InvalidCastException for any ISymbol implementation other than
			// Symbol.
			set { m_fixedDefinition = (Symbol)value; }
		}

		/// <summary>
		/// Gets or sets the symbol expression.
		/// </summary>
		public ISymbolsByExpression SymbolsByExpression
		{
			get { return m_symbolsByExpression; }
			set { m_symbolsByExpression = (SymbolsByExpression)value; }
		}

		/// <summary>
		/// Gets or sets the symbol sizing.
		/// </summary>
		public SymbologySizing Sizing
		{
			get { return m_sizing; }
			set { m_sizing = value; }
		}

		public double Size
		{
			get { return m_size; }
			set { m_size = value; }
		}

		/// <summary>
		/// Copies from a symbology.
		/// </summary>
		/// <param name="inputSymbology">The source symbology to copy.</param>
		public void CopyFrom(ISymbology inputSymbology)
		{
			if (Equals(inputSymbology))
				return;

			//Copy fixed definition
			FixedDefinition.CopyFrom(inputSymbology.FixedDefinition);

			Size = inputSymbology.Size;

			//Copy sizing
			Sizing = inputSymbology.Sizing;

			//Copy expressions
			while (SymbolsByExpression.Count > 0)
			{
				// The list is emptied from the front until it is empty; the input's items are then
				// deep-copied one by one so no item is shared.
				SymbolsByExpression.RemoveAt(0);
			}
			for (int i = 0; i < inputSymbology.SymbolsByExpression.Count; i++)
			{
				SymbolsByExpression.Add().CopyFrom(inputSymbology.SymbolsByExpression.GetByIndex(i));
			}

			//Copy type
			Type = inputSymbology.Type;
		}
	}
}
