/*
 * Holds support structure settings as eleven independent doubles: Pin, Con and Bar values plus
 * FltMaxAngle, DxyGridRes and DhhGradient. Every value starts at 0 and can be set freely, with no
 * range checks or links between the fields.
 */
namespace Sylenix.Dental
{
  /// <summary>
  /// A plain holder whose properties only store and return their backing fields, so units and
  /// limits rest with whoever reads them.
  /// </summary>
  public class SupportStructureConfig
  {
    double mPinDiameter;
    public double PinDiameter { get { return mPinDiameter; } set { mPinDiameter = value; } }
    double mPinDistance;
    public double PinDistance { get { return mPinDistance; } set { mPinDistance = value; } }
    double mConDiameter;
    public double ConDiameter { get { return mConDiameter; } set { mConDiameter = value; } }
    double mConHighness;
    public double ConHighness { get { return mConHighness; } set { mConHighness = value; } }
    double mConGoInside;
    public double ConGoInside { get { return mConGoInside; } set { mConGoInside = value; } }
    double mBarDiameter;
    public double BarDiameter { get { return mBarDiameter; } set { mBarDiameter = value; } }
    double mBarDistance;
    public double BarDistance { get { return mBarDistance; } set { mBarDistance = value; } }
    double mBarZOffset;
    public double BarZOffset { get { return mBarZOffset; } set { mBarZOffset = value; } }
    double mFltMaxAngle;
    public double FltMaxAngle { get { return mFltMaxAngle; } set { mFltMaxAngle = value; } }
    double mDxyGridRes;
    public double DxyGridRes { get { return mDxyGridRes; } set { mDxyGridRes = value; } }
    double mDhhGradient;
    public double DhhGradient { get { return mDhhGradient; } set { mDhhGradient = value; } }
  }

    public partial class SupportStructures
    {
    }
}
