// Stand-in for the CodeMeter .NET API: the records the runtime reports about boxes and their
// entries (see Api.cs: the stand-in reports none).
namespace CodeMeter
{
    using System;
    using CodeMeter.Managing;

    public enum CmGetInfoOption : uint
    {
        BoxInfo,
        EntryInfo,
        InternalEntryInfo,
        EntryData,
        BoxControl
    }

    public enum CmGetBoxesOption : uint
    {
        AllPorts = 0
    }

    public enum CmGetBoxContentsOption : uint
    {
        CBC_GBC_BoxEntries2,
        CBC_GBC_BoxEntries2Only
    }

    /// <summary>
    /// A box, named by mask and serial number ("mask-serial" in CodeMeterTools).
    /// </summary>
    public class CmBoxInfo
    {
        public ushort BoxMask;
        public uint SerialNumber;
    }

    public class CmBoxEntry
    {
    }

    /// <summary>
    /// Point in time as the runtime stores it: seconds since 1 January 2000, UTC.
    /// </summary>
    public class CmTime
    {
        public uint Seconds;

        public DateTime GetDateTime()
        {
            return new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(Seconds);
        }
    }

    /// <summary>
    /// One licence (product item) of a box.
    /// </summary>
    public class CmBoxEntry2
    {
        public uint ProductCode;
        public ushort ProductItemRef;
        public uint FeatureMap;
        public uint UnitCounter;
        public uint LicenseQuantity;
        public CmTime ActivationTime = new CmTime();
        public CmTime ExpirationTime = new CmTime();
        public CmTime MaintenancePeriodStart = new CmTime();
        public CmTime MaintenancePeriodEnd = new CmTime();
    }

    public class CmInternalEntryInfo
    {
        public uint FirmItemReference;
        public ushort ProductItemReference;
        public ushort FirmItemType;
        public uint FirmUpdateCounter;
    }

    /// <summary>
    /// One product item option of an entry; the low 16 bits of Ctrl give its type.
    /// </summary>
    public class CmEntryData
    {
        public uint Ctrl;
        public uint DataLen;
        public byte[] Data = new byte[0];
    }

    /// <summary>
    /// LED and other indicator flags of a box.
    /// </summary>
    public class CmBoxControl
    {
        public ushort IndicatorFlags;
        public ushort Reserve;

        /// <summary>
        /// Size of the record in bytes as Serializer writes it.
        /// </summary>
        public int GetSize()
        {
            return Serializer.ToByteArray(this).Length;
        }
    }
}
