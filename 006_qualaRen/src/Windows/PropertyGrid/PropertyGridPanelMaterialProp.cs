/*
 * Shows the properties of a material object in a property grid panel, adding no behavior of its
 * own to PropertyGridPanelFMDentalProp. Both constructors pass every argument unchanged to the
 * matching base constructor and differ only in taking a CategoryMode or a bool for ignoring
 * categories. The FieldChanged override only hands the change to the base handler.
 */
using System.Collections.Generic;
using Sylenix.Dental;

using static valneVex.PropertyGridBasePanel;
using landaRex;

namespace qualaRen.Windows.PropertyGrid
{
	/// <summary>
	/// PropertyGrid class for visualizing and changing values of material objects at run time
	/// </summary>
	public class PropertyGridPanelMaterialProp : PropertyGridPanelFMDentalProp
	{
		/// ################################################################

		public PropertyGridPanelMaterialProp(IProperties properties, DomainModel model, bool readOnly, CategoryMode categoryMode, List<string> catNameList, CategoryFilter catFilter,
				Dictionary<string,string> extProps)
			: base(properties, model, readOnly, categoryMode, catNameList, catFilter, extProps)
		{
		}

		/// ----------------------------------------------------------------

		public PropertyGridPanelMaterialProp(IProperties properties, DomainModel model, bool readOnly, bool ignoreCategories, List<string> catNameList, CategoryFilter catFilter,
											Dictionary<string,string> extProps)
			: base(properties, model, readOnly, ignoreCategories, catNameList, catFilter, extProps)
		{
		}

		/// ----------------------------------------------------------------

		protected override void FieldChanged(object sender, string propName)
		{
			// The whole change handling comes from the base class; code placed before or after
			// this call would run around it for each changed property.
			base.FieldChanged(sender, propName);
		}
	}
}
