using System;
using Sylenix.Dental;
using Sylenix.Geo;

namespace fmHDCalcMerge
{
    /// <summary>
    /// The machine tool a calculation was made for (element "machinetool": name attribute and
    /// text).
    /// </summary>
    public class MachinetoolCalcInfo
    {
        public MachinetoolCalcInfo(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    /// <summary>
    /// The fixture of a calculation (element "fixture").
    /// </summary>
    public class FixtureCalcInfo
    {
        public FixtureCalcInfo(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// The blank of a calculation (element "blank"); the list shows the values kept here.
    /// </summary>
    public class BlankCalcInfo
    {
        public BlankCalcInfo(string name, string charge, string externalID, string typeName, string geoTypeName,
            string materialName, double height, double toolpathLengthFactor)
        {
            Name = name;
            Charge = charge;
            ExternalID = externalID;
            TypeName = typeName;
            MaterialName = materialName;
            Height = height;
        }

        public string Name { get; private set; }
        public string Charge { get; private set; }
        public string ExternalID { get; private set; }
        public string TypeName { get; private set; }
        public string MaterialName { get; private set; }
        public double Height { get; private set; }
    }

    /// <summary>
    /// A part of a calculation (element "parts/*"). IndexMerge is its index in a merged
    /// calculation (CalculationMerger.GetMergedParts).
    /// </summary>
    public class PartCalcInfo
    {
        public PartCalcInfo(int index, string name, UserPartType type, bool calcSuccess)
        {
            Index = index;
            Name = name;
            Type = type;
            CalcSuccess = calcSuccess;
        }

        public int Index { get; private set; }
        public string Name { get; private set; }
        public UserPartType Type { get; private set; }
        public bool CalcSuccess { get; private set; }
        public int IndexMerge { get; set; }
    }

    /// <summary>
    /// A tool of a calculation (element "tools/*"); ID is the tool number shown in the lists,
    /// Type selects its icon.
    /// </summary>
    public class ToolCalcInfo
    {
        public ToolCalcInfo(int index, int id, int type, string name, double radius)
        {
            Index = index;
            ID = id;
            Type = type;
            Name = name;
        }

        public int Index { get; private set; }
        public int ID { get; private set; }
        public int Type { get; private set; }
        public string Name { get; private set; }
        public int IndexMerge { get; set; }
    }

    /// <summary>
    /// A numerical control coordinate system of a calculation (element "ncss/*"): origin and
    /// axes. Two calculations can be merged only when their first ones are equal.
    /// </summary>
    public class NCSCalcInfo
    {
        private const double Tolerance = 1e-6;

        private Point3d mO;
        private Vector3d mX, mY, mZ;

        public NCSCalcInfo(int index, Point3d o, Vector3d x, Vector3d y, Vector3d z)
        {
            mO = o;
            mX = x;
            mY = y;
            mZ = z;
        }

        /// <summary>
        /// Equal origin and axes (the index is not compared).
        /// </summary>
        public override bool Equals(object obj)
        {
            NCSCalcInfo other = obj as NCSCalcInfo;
            return other != null && SameCoordinates(mO, other.mO) && SameCoordinates(mX, other.mX) &&
                   SameCoordinates(mY, other.mY) && SameCoordinates(mZ, other.mZ);
        }

        public override int GetHashCode()
        {
            return 0;
        }

        private static bool SameCoordinates(Coordinates3d a, Coordinates3d b)
        {
            if (a == null || b == null)
                return a == b;
            return Math.Abs(a.X - b.X) < Tolerance && Math.Abs(a.Y - b.Y) < Tolerance && Math.Abs(a.Z - b.Z) < Tolerance;
        }
    }

    /// <summary>
    /// A toolpath of a calculation (element "toolpaths/*"; its text is the toolpath's Value),
    /// with what the ordering of merged toolpaths uses. PartMergeIndex and ToolMergeIndex are
    /// the indices of its part and tool in a merged calculation (CalculationMerger).
    /// </summary>
    public class ToolpathCalcInfo
    {
        public ToolpathCalcInfo(int partIndex, int toolIndex, int ncsIndex, int frameID,
            Point3d frameO, Vector3d frameX, Vector3d frameY, Vector3d frameZ,
            double g0Length, double g1Length, TimeSpan g0Time, TimeSpan g1Time, string value)
        {
            PartIndex = partIndex;
            ToolIndex = toolIndex;
            FrameID = frameID;
            Value = value;
        }

        public int PartIndex { get; private set; }
        public int ToolIndex { get; private set; }
        public int FrameID { get; private set; }
        public string Value { get; private set; }
        public int PartMergeIndex { get; set; }
        public int ToolMergeIndex { get; set; }
    }
}
