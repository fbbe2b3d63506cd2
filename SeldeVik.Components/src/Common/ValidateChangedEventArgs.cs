using System;

namespace SeldeVik.Common
{
    /// <summary>
    /// Arguments of <code>MtForm.ValidationChanged</code>
    /// </summary>
    public class ValidateChangedEventArgs : EventArgs
    {
    }
}
