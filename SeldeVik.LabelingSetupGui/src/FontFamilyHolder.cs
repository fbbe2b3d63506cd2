using System;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// <para>
    /// This class is intended to store the family name of a FontFamily object. It
    /// is used for Combobox data binding where just the names of font families are needed.
    /// </para>
    /// </summary>
    class FontFamilyHolder
    {
        public string m_familyName;

        /// <summary>
        /// Only the name is kept, so no FontFamily object stays referenced by the combo box item.
        /// </summary>
        public FontFamilyHolder(System.Drawing.FontFamily ff)
        {
            m_familyName = ff.Name;
        }

        public FontFamilyHolder(string familyName)
        {
            m_familyName = familyName;
        }

        public string FamilyName
        {
            get { return m_familyName; }
        }

        public override string ToString()
        {
            return m_familyName;
        }

        /// <summary>
        /// The hash comes from the name, as Equals compares names.
        /// </summary>
        public override int GetHashCode()
        {
            return m_familyName == null ? 0 : m_familyName.GetHashCode();
        }

        /// <summary>
        /// Any object whose ToString gives the same text counts as equal, including a plain string
        /// holding the family name.
        /// </summary>
        public override bool Equals(Object obj)
        {
            return obj != null && obj.ToString() == ToString();
        }
    }
}
