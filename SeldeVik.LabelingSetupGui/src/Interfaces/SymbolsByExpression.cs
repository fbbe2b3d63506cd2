using System;
using System.Runtime.InteropServices;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
	/// <summary>
	/// Overrides exist only to expose the concrete collection's members through the COM interface.
	/// </summary>
	[ComVisible(true),
	Guid("C46A61E5-3D97-4e7c-BBC7-9546A8DD5FAC"),
	ProgId("SeldeVik.LabelingSetupGui.Interfaces.SymbolsByExpression3"),
	ClassInterface(ClassInterfaceType.None)]
	public class SymbolsByExpression : InterfaceCollection<SymbolByExpression, ISymbolByExpression>, ISymbolsByExpression
	{
		/// <summary>
		/// Creates a new item and adds it to the collection.
		/// </summary>
		/// <returns>The new item.</returns>
		public override ISymbolByExpression Add()
		{
			return base.Add();
		}

		/// <summary>
		/// Gets by index.
		/// </summary>
		/// <param name="index">The index of the element in the collection.</param>
		/// <returns>The element if it exists, otherwise null.</returns>
		public override ISymbolByExpression GetByIndex(int index)
		{
			return base.GetByIndex(index);
		}
    }
}
