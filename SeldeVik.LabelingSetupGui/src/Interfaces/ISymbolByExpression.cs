/*
 * One entry of expression-driven symbology: an expression paired with a symbol and a text color
 * held as an int.
 */
namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("BAF460A9-3781-45de-82D4-36C6E5C62316")]
    public interface ISymbolByExpression
    {
        string         Expression { get; set; }
        ISymbol        Symbol { get; set; }
        int            TextColor { get; set; }
        /// <summary>
        /// CopyFrom takes the entry's values from another ISymbolByExpression.
        /// </summary>
        void           CopyFrom(ISymbolByExpression inputSymbolByExpression);
    }

}
