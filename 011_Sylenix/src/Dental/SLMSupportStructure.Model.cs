using System.Collections.Generic;
using Sylenix.Geo;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// A support structure of a laser-sintered part, with the parameters it was generated from
    /// and the points where its pins hold the part (nested-part coordinates).
    /// </summary>
    public partial class SLMSupportStructure
    {
        private readonly List<Point3d> mPins = new List<Point3d>();

        internal unsafe SLMSupportStructure(NestedPart part, SupportStructureConfig config, IEnumerable<Point3d> pins)
        {
            setSLMSupportStructure(fm.xv.Create());
            NestedPart = part;
            Config = config;
            mPins.AddRange(pins);
        }

        public NestedPart NestedPart { get; private set; }

        internal SupportStructureConfig Config { get; private set; }

        public double PinDiameter
        {
            get { return Config != null ? Config.PinDiameter : 0; }
        }

        public Point3d[] GetPins()
        {
            return mPins.ToArray();
        }

        /// <summary>
        /// Moves the pin at the index to the point, or removes it for a null point (the change is
        /// recorded by an open UndoManager transaction).
        /// </summary>
        internal void SetPin(int index, Point3d point)
        {
            if (index < 0 || index >= mPins.Count)
                return;
            Point3d old = mPins[index];
            if (point != null)
            {
                UndoManager.Change(old, point, v => { mPins[index] = v; raise_FieldChanged(this, "pins"); });
                return;
            }
            mPins.RemoveAt(index);
            raise_FieldChanged(this, "pins");
            UndoManager.Record(() => { mPins.Insert(index, old); raise_FieldChanged(this, "pins"); },
                () => { mPins.RemoveAt(index); raise_FieldChanged(this, "pins"); });
        }
    }
}
