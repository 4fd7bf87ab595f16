using System;
using System.Drawing.Printing;

using Sylenix.Dental;
using valneVex;
using valneVex.AppLogic;

namespace qualaRen
{
    /// <summary>
    /// Property grid of the parameters of a milling strategy, grouped by category (the category
    /// list on the left, the parameters of the chosen category on the right). It is opened for a
    /// strategy of a part type, of a material or of a nested part; only the last one can be
    /// printed, with the page and printer settings of the project.
    /// </summary>
    public class PropertyGridPanelMillStrategy : PropertyGridPanelFMDentalProp
    {
        private IPartType mPartType;
        private Material mMaterial;
        private NestedPart mNestedPart;

        public PropertyGridPanelMillStrategy(MillStrategy millStrategy, IPartType partType, DomainModel model,
            valneVex.Graphics.ModelView3D view3d, bool readOnly)
            : base(millStrategy, model, readOnly, CategoryMode.CategoriesSplit, null, default(PropertyGridBasePanel.CategoryFilter), null)
        {
            mPartType = partType;
        }

        public PropertyGridPanelMillStrategy(MillStrategy millStrategy, Material mat, DomainModel model, bool readOnly)
            : base(millStrategy, model, readOnly, CategoryMode.CategoriesSplit, null, default(PropertyGridBasePanel.CategoryFilter), null)
        {
            mMaterial = mat;
        }

        public PropertyGridPanelMillStrategy(NestedPart nestedPart, DomainModel model, valneVex.Graphics.ModelView3D view3d,
            bool readOnly, PageSettings printPageSettings, PrinterSettings printerSettings)
            : base(nestedPart != null ? nestedPart.MillStrategy : null, model, readOnly, CategoryMode.CategoriesSplit, null, default(PropertyGridBasePanel.CategoryFilter), null)
        {
            mNestedPart = nestedPart;
            mPrintPageSettings = printPageSettings;
            mPrinterSettings = printerSettings;
        }

        /// <summary>
        /// The printout is titled with the strategy and the part it belongs to.
        /// </summary>
        protected override string GetPrintTitle()
        {
            string title = MultiLanguageUtil.TranslateStringID("Form_Dialog_MillStrategy", "Milling strategy");
            if (mNestedPart != null && mNestedPart.Part != null)
                title += " - " + mNestedPart.Part.Name;
            else if (mPartType != null)
                title += " - " + mPartType.DisplayString;
            else if (mMaterial != null)
                title += " - " + mMaterial.Name;
            return title;
        }
    }
}
