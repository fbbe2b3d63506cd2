using System;
using System.Runtime.InteropServices;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
	/// <summary>
	/// Class used for testing purposes.
	/// </summary>
	[Guid("FBEAF0C5-5890-4f72-9B25-202EB5440AE0"),
	ProgId("SeldeVik.LabelingSetupGui.Interfaces.DummyExpressionValidator3"),
	ClassInterface(ClassInterfaceType.None)]
	public class DummyExpressionValidator : IExpressionValidator
	{
		/// <summary>
		/// Returns the preset result for every expression, without looking at the expression or the
		/// fields.
		/// </summary>
		private bool m_myResult;
		private string m_reason;

		/// <summary>
		/// Gets or sets the result returned by IsExpressionValid.
		/// </summary>
		public bool MyResult
		{
			get { return m_myResult; }
			set { m_myResult = value; }
		}
				
		public bool IsExpressionValid(string expression, IFields fields)
		{
			m_reason = "Dummy reason";
			return m_myResult;
		}

		public string Reason
		{
			get { return m_reason; }
		}
	}
}
