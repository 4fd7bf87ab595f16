/*
 * Plain license record whose DisplayProductCode splits ProductCode into 16-bit halves: 131077
 * gives high 2 and low 5, shown as "2_5"; a zero high half shows just the low part.
 */
namespace renveDor.DataHandling
{
  public class LicenseInfo
  {
    public long ProductCode { get; set; }

    public string DisplayProductCode
    {
      get
      {
        int hi = (ushort)(ProductCode >> 16);
        int low = (ushort)(ProductCode);
        if (hi > 0)
        {
          return hi.ToString() + "_" + low.ToString();
        }
        return low.ToString();
      }
    }

    public string ProductName { get; set; }
    public string TicketID { get; set; }
    public string DongleNo { get; set; }
    public string ExpirationDate { get; set; }
    public string ActivationDate { get; set; }
  }
}
