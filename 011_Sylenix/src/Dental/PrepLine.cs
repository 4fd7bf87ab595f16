using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Sylenix.Geo;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// A prep line (feature line) of a part: a curve in part coordinates with its type, the
    /// direction the restoration is inserted in, whether it has undercuts, and a category (for
    /// user-defined areas). Changes are announced through FieldChanged and recorded by an open
    /// UndoManager transaction.
    /// </summary>
    public class PrepLine : DomainObject, IDeleteable
    {
        private static int sNextKey = 1;

        private PrepLineType mType = PrepLineType.Preparation;
        private Polyline3d mCurve = new Polyline3d();
        private Vector3d mInsertionDirection = new Vector3d();
        private bool mUndercut;
        private int mCategory = 1;

        public PrepLine()
        {
            Key = sNextKey++;
        }

        public PrepLine(Polyline3d curve, PrepLineType type) : this()
        {
            mCurve = curve ?? new Polyline3d();
            mType = type;
        }

        /// <summary>
        /// The key of the line in the native part's prepLines vector.
        /// </summary>
        internal int Key { get; private set; }

        /// <summary>
        /// The part the line belongs to, once added to one.
        /// </summary>
        internal Part Owner { get; set; }

        public PrepLineType Type
        {
            get { return mType; }
            set { change(mType, value, v => mType = v, "type"); }
        }

        public Polyline3d Curve
        {
            get { return mCurve; }
            set { change(mCurve, value ?? new Polyline3d(), v => mCurve = v, "curve"); }
        }

        /// <summary>
        /// In part coordinates; zero when none was set.
        /// </summary>
        public Vector3d InsertionDirection
        {
            get { return mInsertionDirection; }
            set { change(mInsertionDirection, value ?? new Vector3d(), v => mInsertionDirection = v, "insertiondirection"); }
        }

        public bool Undercut
        {
            get { return mUndercut; }
            set { change(mUndercut, value, v => mUndercut = v, "undercut"); }
        }

        public int Category
        {
            get { return mCategory; }
            set { change(mCategory, value, v => mCategory = v, "category"); }
        }

        public BoundingBox3d BoundingBox
        {
            get
            {
                List<Point3d> pts = new List<Point3d>();
                for (uint i = 0; i < mCurve.Count; i++)
                    pts.Add(mCurve.Point(i));
                return PartGeometry.Box(pts);
            }
        }

        /// <summary>
        /// A line of a crown element (a margin of some kind), not an area.
        /// </summary>
        internal bool IsElementLine
        {
            get { return mType != PrepLineType.Surface && mType != PrepLineType.UserDefArea && mType != PrepLineType.Toothpocket; }
        }

        /// <summary>
        /// A closed curve of three points or more, usable by the core building process.
        /// </summary>
        internal bool IsValidFeatureLine
        {
            get
            {
                if (mCurve.Count < 3)
                    return false;
                Point3d a = mCurve.Point(0), b = mCurve.Point((uint)mCurve.Count - 1);
                BoundingBox3d box = BoundingBox;
                double size = Math.Max(box.Width, box.Depth);
                return (a - b).Length <= Math.Max(size * 0.25, 1e-6);
            }
        }

        protected override void OnDeletedChanged()
        {
            if (Owner != null)
                Owner.syncNative();
        }

        private void change<T>(T oldValue, T newValue, Action<T> set, string field)
        {
            UndoManager.Change(oldValue, newValue, v =>
            {
                set(v);
                if (Owner != null)
                    Owner.syncNative();
                raise_FieldChanged(this, field);
            });
        }

        /// <summary>
        /// The curves of a file: IGES (.igs, .iges: the copious-data and line entities) or a text
        /// file of points, one "x y z" a line, a line without three numbers ending a curve.
        /// </summary>
        public static PrepLine[] LoadPrepLines(string fileName)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            List<Polyline3d> curves = (ext == ".igs" || ext == ".iges") ? readIges(fileName) : readPoints(fileName);
            List<PrepLine> lines = new List<PrepLine>();
            foreach (Polyline3d c in curves)
                if (c.Count > 1)
                    lines.Add(new PrepLine(c, PrepLineType.Preparation));
            return lines.ToArray();
        }

        private static List<Polyline3d> readPoints(string fileName)
        {
            List<Polyline3d> curves = new List<Polyline3d>();
            Polyline3d current = new Polyline3d();
            foreach (string line in File.ReadAllLines(fileName))
            {
                double[] v = numbers(line.Replace(',', ' ').Replace(';', ' '), ' ', '\t');
                if (v != null && v.Length == 3)
                {
                    current.AddPoint(new Point3d(v[0], v[1], v[2]));
                    continue;
                }
                if (current.Count > 0)
                    curves.Add(current);
                current = new Polyline3d();
            }
            if (current.Count > 0)
                curves.Add(current);
            return curves;
        }

        /// <summary>
        /// IGES: the parameter section (columns 1-64 of the lines marked P) holds one record per
        /// entity, ended by ';'. Entity 106 (copious data, forms 1 and 2 with 2 or 3 coordinates)
        /// and 110 (line) become curves; consecutive lines that meet are joined.
        /// </summary>
        private static List<Polyline3d> readIges(string fileName)
        {
            List<Polyline3d> curves = new List<Polyline3d>();
            System.Text.StringBuilder record = new System.Text.StringBuilder();
            foreach (string line in File.ReadAllLines(fileName))
            {
                if (line.Length < 73 || line[72] != 'P')
                    continue;
                record.Append(line.Substring(0, 64));
                string text = record.ToString();
                int end = text.IndexOf(';');
                if (end < 0)
                    continue;
                record.Clear();
                double[] v = numbers(text.Substring(0, end), ',');
                if (v == null || v.Length == 0)
                    continue;
                if (v[0] == 106 && v.Length > 3)
                {
                    int form = (int)v[1], n = (int)v[2], dim = form == 1 ? 2 : 3, start = form == 1 ? 4 : 3;
                    Polyline3d c = new Polyline3d();
                    for (int i = 0; i < n && start + dim * (i + 1) <= v.Length; i++)
                        c.AddPoint(new Point3d(v[start + dim * i], v[start + dim * i + 1], dim == 3 ? v[start + dim * i + 2] : (form == 1 ? v[3] : 0)));
                    curves.Add(c);
                }
                else if (v[0] == 110 && v.Length >= 7)
                {
                    Point3d a = new Point3d(v[1], v[2], v[3]), b = new Point3d(v[4], v[5], v[6]);
                    Polyline3d last = curves.Count > 0 ? curves[curves.Count - 1] : null;
                    if (last != null && last.Count > 0 && (last.Point((uint)last.Count - 1) - a).Length < 1e-6)
                    {
                        last.AddPoint(b);
                        continue;
                    }
                    Polyline3d c = new Polyline3d();
                    c.AddPoint(a);
                    c.AddPoint(b);
                    curves.Add(c);
                }
            }
            return curves;
        }

        private static double[] numbers(string text, params char[] separators)
        {
            string[] parts = text.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            double[] v = new double[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                if (!double.TryParse(parts[i].Trim().Replace('D', 'E'), NumberStyles.Float, CultureInfo.InvariantCulture, out v[i]))
                    return null;
            return v;
        }
    }
}
