/*
 * Display record for a licencer found either locally or on the network: the serial doubles as the
 * display name, and ImageSrc supplies a network icon only for entries that are not local, and null
 * for local ones.
 */
using System.Windows.Media;

using zalviNor.Converter;


namespace renveDor.DataHandling
{
    public class DongleInfo
  {
    public string Serial { get { return mSerial; } }
    public bool IsLocal { get { return mIsLocal; } }
    public ImageSource ImageSrc
    { 
      get
      {
        if (IsLocal)
        {
          // return null if this licencer is located locally
          return null;
        }

        // Network licencer
        return ImageConverter.ConvertImage("network.png");
      }
    }

    public string DisplayName { get { return Serial; } }

    public DongleInfo(string serial, bool isLocal)
    {
      mSerial = serial;
      mIsLocal = isLocal;
    }

    private string mSerial = string.Empty;
    private bool mIsLocal = true;
  }
}
