namespace Sylenix
{
    namespace Dental
    {
        /// <summary>Saves a part (a nested part's, or a part of its own) as a part file (see PartFile).</summary>
        public partial class PartSaver
        {
            private readonly Part mPart;
            private readonly string mFile;

            public PartSaver(NestedPart part, string file)
                : this(part != null ? part.Part : null, file)
            {
            }

            public PartSaver(Part part, string file)
            {
                mPart = part;
                mFile = file;
            }

            public void DoSave()
            {
                if (mPart == null)
                    throw new System.ArgumentNullException("part");
                PartFile.Save(mPart, mFile);
            }
        }
    }
}
