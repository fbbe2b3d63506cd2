using System.ComponentModel;
using System.Windows.Forms;

namespace SeldeVik.Common
{
    /// <summary>
    /// The error provider the dialogs use.
    /// </summary>
    public class ErrorProviderFixed : ErrorProvider
    {
        /// <summary>
        /// Creates a new error provider attached to a container.
        /// </summary>
        /// <param name="container">The container</param>
        public ErrorProviderFixed(IContainer container)
            : base(container)
        {
        }
    }
}
