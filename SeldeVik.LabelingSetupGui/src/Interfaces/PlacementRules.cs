using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
	/// <summary>
	/// Collection of placement rules exposed to COM. Rule names are unique per Shared value,
	/// compared case-insensitively.
	/// </summary>
	[ComVisible(true),
	Guid("32E583BE-835D-472a-88E9-72593457EFCC"),
	ProgId("SeldeVik.LabelingSetupGui.Interfaces.PlacementRules3"),
	ClassInterface(ClassInterfaceType.None)]
	public class PlacementRules : InterfaceCollection<PlacementRule, IPlacementRule>, IPlacementRules
	{
		/// <summary>
		/// Gets a placement rule by GUID.
		/// </summary>
		/// <param name="guid">The GUID to use to find the placement rule.</param>
		/// <returns>The placement rule if found in the collection - otherwise null.</returns>
		public IPlacementRule GetByGuid(string guid)
		{
			if (guid == null)
				return null;

			foreach(IPlacementRule pr in m_list)
			{
				// Stored GUIDs are already upper-case, so only the argument needs converting.
				if (pr.Guid.Equals(guid.ToUpper()))
					return pr;
			}
			return null;
		}

		/// <summary>
		/// Gets a placement rule by name.
		/// </summary>
		/// <param name="name">The name to use to find the placement rule.</param>
		/// <param name="shared">Whether this needs to be a shared rule.</param>
		/// <returns>The placement rule if found in the collection - otherwise null.</returns>
		public IPlacementRule GetByName(string name, bool shared)
		{
			if (name == null)
				return null;

			foreach (IPlacementRule pr in m_list)
			{
				// A name may exist once as shared and once as not shared. A stored rule with a
				// null Name makes this throw.
				if (pr.Name.ToUpper().Equals(name.ToUpper()) && pr.Shared == shared)
					return pr;
			}
			return null;
		}

		/// <summary>
		/// Adds a new placement rule.
		/// </summary>
		/// <param name="name">The name of the new placement rule.</param>
		/// <param name="featureType">The feature type.</param>
		/// <param name="shared">Whether the placement rule is shared.</param>
		/// <returns>The new placement rule.</returns>
		public IPlacementRule Add(string name, FeatureType featureType, bool shared)
		{
			if (name == null)
				throw new ArgumentException("Name cannot be null.", "name");

			PlacementRule item = null;

			switch (featureType)
			{
				case FeatureType.Area:
					item = new AreaPlacementRule();
					break;
				case FeatureType.Line:
					item = new LinePlacementRule();
					break;
				case FeatureType.Point:
					item = new PointPlacementRule();
					break;
				default:
					throw new ArgumentException("This feature type is not supported", "featureType");
			}
			
			// On a name clash, " copy" is appended until the name is free. For example, "Road"
			// becomes "Road copy", then "Road copy copy".
			if(GetByName(name, shared) != null)
			{
				string newName = name;
				do { newName = newName + " copy"; } while (GetByName(newName, shared) != null);
				
				// Shows a modal warning from inside a model method, so this needs a UI thread.
				MessageBox.Show(null, String.Format(Properties.Resources.PlacementRule_RuleNotUnique, name, shared.ToString(), newName), Properties.Resources.WarningTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				name = newName;
			}
			item.Name = name;
			item.Shared = shared;
			m_list.Add(item);
			return item;
		}

		/// <summary>
		/// Gets by index.
		/// </summary>
		/// <param name="index">The index of the element in the collection.</param>
		/// <returns>The element if it exists, otherwise null.</returns>
		public override IPlacementRule GetByIndex(int index)
		{
			return base.GetByIndex(index);
		}
	}
}
