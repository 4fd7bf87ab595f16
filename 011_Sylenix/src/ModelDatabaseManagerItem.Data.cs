/*
 * Holds one project of the blank administration: its file path, the project information read from
 * that file on construction, and a native record filled from it. The native record receives the
 * archived flag, the blank height and one linked-model entry for each nested part name. The public
 * properties pass the values read from the file through unchanged.
 */
using fm;
using fmdental;
using fmUtils;

namespace Sylenix
{
    namespace Dental
    {
        /// <summary>A saved project of the blank administration and what it says about its blank.</summary>
        public partial class ModelDatabaseManagerItem
        {
            private readonly string mDatabaseFile;
            private readonly ModelDatabaseInfo mInfo;

            internal unsafe ModelDatabaseManagerItem(string databaseFile, bool archived)
            {
                mDatabaseFile = databaseFile;
                mInfo = new ModelDatabaseInfo(databaseFile);
                mpInfo = NativeAllocator.New<modelDatabaseManagerItem>();
                mpInfo->mArchived = archived;
                mpInfo->mBlankHeight = mInfo.BlankHeight;
                // Entries are numbered in the order of the nested part names, each with a second
                // value of 0; three names give (0,0), (1,0), (2,0).
                for (int i = 0; i < mInfo.NestedPartNames.Length; i++)
                    mpInfo->mLinkedModelPos.push_back(new elementRef(i, 0));
            }

            public string DatabaseFile { get { return mDatabaseFile; } }
            public string BlankName { get { return mInfo.BlankName; } }
            public string BlankExternalId { get { return mInfo.BlankExternalId; } }
            public string BlankCharge { get { return mInfo.BlankCharge; } }
            public string BlankTypeName { get { return mInfo.BlankTypeName; } }
            public string MaterialName { get { return mInfo.MaterialName; } }
            public string TopColorName { get { return mInfo.TopColorName; } }
            public string BottomColorName { get { return mInfo.BottomColorName; } }
            public string MachinetoolName { get { return mInfo.MachinetoolName; } }
            public string FixtureName { get { return mInfo.FixtureName; } }
            public string FixtureInstanceName { get { return mInfo.FixtureInstanceName; } }
        }
    }
}
