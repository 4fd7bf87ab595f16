using System;

namespace Sylenix.Dental
{
    /// <summary>
    /// A milling machine the strategies and fixtures are made for; the machines come with the
    /// configuration database (file Machinetools.xml) and are not edited in the programs.
    /// </summary>
    public class Machinetool : CatalogItem
    {
        private const string General = "Form_Settings_Machine_cat_general|General";

        public Machinetool()
        {
            Define("axes", "int", 5, General, "Form_Settings_Machine_axes", "Number of axes");
            Define("postprocessor", "string", String.Empty, General, "Form_Settings_Machine_postprocessor", "Post processor");
        }
    }

    public static class MachinetoolSet
    {
        internal static readonly CatalogStore<Machinetool> sStore = new CatalogStore<Machinetool>("Machinetools", () => new Machinetool());

        public static Machinetool[] GetMachinetools()
        {
            return sStore.ToArray();
        }
    }

    /// <summary>
    /// The user's settings of a machine tool (file MachinetoolProperties.xml).
    /// </summary>
    public class MachinetoolProperties : OwnedProperties
    {
        private const string Output = "Form_Settings_Machine_cat_output|Output";

        public MachinetoolProperties()
        {
            DefineValues();
        }

        public MachinetoolProperties(Machinetool machinetool) : base(machinetool)
        {
            DefineValues();
        }

        private void DefineValues()
        {
            Define("ncoutputpath", "directory", String.Empty, Output, "Form_Settings_Machine_ncoutputpath", "NC output directory");
        }
    }

    public class MachinetoolPropertiesSet : OwnedPropertiesSet<MachinetoolProperties>
    {
        internal static readonly CatalogStore<MachinetoolProperties> sStore = new CatalogStore<MachinetoolProperties>("MachinetoolProperties", () => new MachinetoolProperties());

        internal override CatalogStore<MachinetoolProperties> Store
        {
            get { return sStore; }
        }

        /// <summary>
        /// The settings of the machine tool; null when it has none yet.
        /// </summary>
        public MachinetoolProperties GetMachinetoolProperties(Machinetool machinetool)
        {
            return Of(machinetool);
        }
    }
}
