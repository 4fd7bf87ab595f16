namespace CodeMeterTools
{
    /// <summary>
    /// Names one licence of a CmContainer by product code and product item reference.
    /// </summary>
    public class LicenseIdentifier
    {
        public LicenseIdentifier()
        {
        }

        public LicenseIdentifier(uint productCode, ushort productItemReference)
        {
            ProductCode = productCode;
            ProductItemReference = productItemReference;
        }

        public uint ProductCode { get; set; }

        public ushort ProductItemReference { get; set; }
    }
}
