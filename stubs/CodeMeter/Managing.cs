// Stand-in for the CodeMeter .NET API: the records and options used to program a box (product
// item options, update sequences, box control) and the serializer that turns them into bytes.
// The stand-in's Api never programs anything (see Api.cs).
namespace CodeMeter.Managing
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    [Flags]
    public enum CmCreateProductItemOptionOption : uint
    {
        None = 0,
        Wrap = 0x0001,
        Sign = 0x0002,
        Encrypt = 0x0004,
        FmChecksum = 0x0008
    }

    [Flags]
    public enum GlobalProgrammingOption : uint
    {
        None = 0,
        FmChecksum = 0x0001,
        BoxBlink = 0x0002
    }

    public class CmCreatePioText
    {
    }

    public class CmCreatePioUserData
    {
        public byte[] Data;
        public ushort DataLen;
    }

    public class CmCreatePioProtectedData
    {
    }

    public class CmCreatePioExtendedProtectedData
    {
    }

    public class CmCreatePioSecretData
    {
    }

    public class CmCreatePioHiddenData
    {
    }

    public class CmCreatePioProductCode
    {
        public uint TvbCtrl;
        public uint FirmItemReference;
        public ushort ProductItemReference;
        public uint ProductCode;
    }

    public class CmProgramUpdateProductItem
    {
        public uint FirmItemReference;
        public ushort ProductItemReference;
    }

    public class CmCreateItem
    {
        public uint FirmCode;
        public ushort FirmItemType;
        public uint FirmUpdateCounter;
        public CodeMeter.CmBoxInfo BoxInfoUser;
        public uint ProductCode;
    }

    public class CmProgramBoxControl
    {
        public enum Option : uint
        {
            None = 0
        }

        public Option Ctrl;
        public ushort IndicatorFlags;
        public ushort Reserve;
    }

    /// <summary>
    /// Writes the public fields of a record in declaration order, little-endian: integers and enums
    /// at their size, byte arrays as they are, nested records field by field; null writes nothing.
    /// </summary>
    public static class Serializer
    {
        public static byte[] ToByteArray(object record)
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                Write(writer, record);
                writer.Flush();
                return stream.ToArray();
            }
        }

        private static void Write(BinaryWriter writer, object value)
        {
            if (value == null)
                return;

            Type type = value.GetType();
            if (type.IsEnum)
                value = Convert.ChangeType(value, Enum.GetUnderlyingType(type));

            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Byte: writer.Write((byte)value); return;
                case TypeCode.SByte: writer.Write((sbyte)value); return;
                case TypeCode.Int16: writer.Write((short)value); return;
                case TypeCode.UInt16: writer.Write((ushort)value); return;
                case TypeCode.Int32: writer.Write((int)value); return;
                case TypeCode.UInt32: writer.Write((uint)value); return;
                case TypeCode.Int64: writer.Write((long)value); return;
                case TypeCode.UInt64: writer.Write((ulong)value); return;
            }

            byte[] bytes = value as byte[];
            if (bytes != null)
            {
                writer.Write(bytes);
                return;
            }

            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance).OrderBy(f => f.MetadataToken))
            {
                Write(writer, field.GetValue(value));
            }
        }
    }
}
