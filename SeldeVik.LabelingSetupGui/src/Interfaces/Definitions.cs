/*
 * Declares three COM-visible enums for the labeling model: how symbology is chosen, how it is
 * sized, and how multiline text is justified.
 */
using System;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
    #region SymbologyType

    /// <summary>
    /// None of these enums numbers its values, so they run 0, 1, 2 and so on in declaration order,
    /// and reordering them changes the numbers COM callers see.
    /// </summary>
    [System.Runtime.InteropServices.Guid("AF2652E0-BE27-4436-8123-6153D788CAC6")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum SymbologyType
    {
        Fixed,
        ByExpression
    }

    #endregion

    #region SymbologySizing

    [System.Runtime.InteropServices.Guid("64B53C2A-46A1-4913-9A2A-4ECA55A72AC5")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum SymbologySizing
    {
        Fixed,
        ScaleToText
    }

    #endregion

    #region Justification

    [System.Runtime.InteropServices.Guid("468C09FF-65DE-4ebc-A2DE-ECD47584D139")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum Justification
    {
        /// <summary>
        /// Feature is the first value, 0, so a zero-initialized Justification reads as Feature.
        /// </summary>
        Feature,
        Left,
        Center,
        Right
    }

    #endregion
}
