using System;
using System.Collections.Generic;
using Sylenix.Geo;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// A planar surface of a screw channel's interface geometry that bounds the milling: the
    /// boundary curve in part coordinates, what kind of boundary it is, its category and the
    /// allowance the tool keeps in XY.
    /// </summary>
    public class MillBoundary : DomainObject, IDeleteable
    {
        private static int sNextKey = 1;

        private Polyline3d mCurve;
        private int mCategory;
        private double mXYOffset;
        private string mBoundaryType;

        internal MillBoundary(Polyline3d curve, string boundaryType, int category)
        {
            Key = sNextKey++;
            mCurve = curve ?? new Polyline3d();
            mBoundaryType = boundaryType ?? string.Empty;
            mCategory = category;
        }

        internal int Key { get; private set; }

        internal ScrewChannel Owner { get; set; }

        public Polyline3d Curve
        {
            get { return mCurve; }
        }

        public string BoundaryType
        {
            get { return mBoundaryType; }
            set { change(mBoundaryType, value ?? string.Empty, v => mBoundaryType = v, "boundarytype"); }
        }

        public int Category
        {
            get { return mCategory; }
            set { change(mCategory, value, v => mCategory = v, "category"); }
        }

        public double XYOffset
        {
            get { return mXYOffset; }
            set { change(mXYOffset, value, v => mXYOffset = v, "xyoffset"); }
        }

        protected override void OnDeletedChanged()
        {
            if (Owner != null)
                Owner.syncNative();
        }

        private void change<T>(T oldValue, T newValue, Action<T> set, string field)
        {
            UndoManager.Change(oldValue, newValue, v => { set(v); raise_FieldChanged(this, field); });
        }
    }
}
