namespace Sylenix.Dental
{
    public partial class PartType
    {
        /// <summary>
        /// The built-in part type of the identifier (StringID); an invalid one for an unknown
        /// identifier.
        /// </summary>
        public static PartType FromPartTypeString(string identifier)
        {
            int index = System.Array.IndexOf(sStringIDs, identifier);
            return new PartType(index);
        }
    }

    public partial class PartTypeSet
    {
        /// <summary>
        /// Every built-in part type, in the order of their values.
        /// </summary>
        public static PartType[] AllPartTypes()
        {
            PartType[] all = new PartType[sCount];
            for (int i = 0; i < all.Length; i++)
                all[i] = PartType.FromPartTypeValue(i);
            return all;
        }

        private static readonly int sCount = CountBuiltIn();

        private static int CountBuiltIn()
        {
            int n = 0;
            while (PartType.FromPartTypeValue(n).IsValid)
                n++;
            return n;
        }
    }
}
