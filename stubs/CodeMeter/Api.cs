// Stand-in for the CodeMeter .NET API (the client of the CodeMeter runtime, its CmContainers and
// licence servers). It has no runtime behind it and always refuses: no box, no licence, no
// access. Every call records ErrorCodes.BoxNotFound; lists come back as empty arrays, never null;
// null handles are accepted; nothing here throws. No key, setting or date changes that.
namespace CodeMeter
{
    using CodeMeter.Managing;

    /// <summary>
    /// Error codes of the last call. The stand-in only ever reports BoxNotFound.
    /// </summary>
    public enum ErrorCodes : uint
    {
        NoError = 0,
        BoxNotFound = 200
    }

    /// <summary>
    /// Handle of an opened entry; the stand-in never hands one out.
    /// </summary>
    public class HCMSysEntry
    {
    }

    /// <summary>
    /// The runtime calls used by CodeMeterTools. Each one fails and leaves BoxNotFound as the last
    /// error.
    /// </summary>
    public class Api
    {
        private const string RefusalText = "No CmContainer found: this CodeMeter stand-in has no runtime, boxes or licences.";

        private ErrorCodes lastError = ErrorCodes.BoxNotFound;

        private void Refuse()
        {
            lastError = ErrorCodes.BoxNotFound;
        }

        public ErrorCodes CmGetLastErrorCode()
        {
            return lastError;
        }

        public string CmGetLastErrorText()
        {
            return lastError == ErrorCodes.NoError ? string.Empty : RefusalText;
        }

        /// <summary>
        /// Opens nothing: returns null for every option and access description, null included.
        /// </summary>
        public HCMSysEntry CmAccess2(CmAccessOption option, CmAccess2 access)
        {
            Refuse();
            return null;
        }

        public bool CmRelease(HCMSysEntry hcmse)
        {
            Refuse();
            return false;
        }

        /// <summary>
        /// Returns an empty CmBoxInfo[].
        /// </summary>
        public object CmGetBoxes(HCMSysEntry hcmse, CmGetBoxesOption option)
        {
            Refuse();
            return new CmBoxInfo[0];
        }

        /// <summary>
        /// Returns an empty CmBoxEntry2[].
        /// </summary>
        public object CmGetBoxContents2(HCMSysEntry hcmse, CmGetBoxContentsOption option, uint firmCode, CmBoxInfo box)
        {
            Refuse();
            return new CmBoxEntry2[0];
        }

        /// <summary>
        /// Returns an empty array for the list options (InternalEntryInfo, EntryData) and null for
        /// the single records (BoxInfo, EntryInfo, BoxControl).
        /// </summary>
        public object CmGetInfo(HCMSysEntry hcmse, CmGetInfoOption option)
        {
            Refuse();
            switch (option)
            {
                case CmGetInfoOption.InternalEntryInfo:
                    return new CmInternalEntryInfo[0];
                case CmGetInfoOption.EntryData:
                    return new CmEntryData[0];
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the remote context of the firm item as bytes; empty here.
        /// </summary>
        public byte[] CmGetRemoteContextBuffer(HCMSysEntry hcmse, uint firmCode)
        {
            Refuse();
            return new byte[0];
        }

        public bool CmSetRemoteUpdateBuffer(HCMSysEntry hcmse, byte[] update)
        {
            Refuse();
            return false;
        }

        public bool CmCreateProductItemOption(HCMSysEntry hcmse, CmCreateProductItemOptionOption option, object createPio)
        {
            Refuse();
            return false;
        }

        /// <summary>
        /// Returns the programming sequence; empty here.
        /// </summary>
        public byte[] CmCreateSequence(HCMSysEntry hcmse, GlobalProgrammingOption option, ref CmCreateItem createItem, CmProgramUpdateProductItem update)
        {
            Refuse();
            return new byte[0];
        }

        public bool CmProgram(HCMSysEntry hcmse, GlobalProgrammingOption option, byte[] sequence)
        {
            Refuse();
            return false;
        }
    }
}
