/*
 * Works out where chosen model parts should go inside the blank, then moves them there. Initialize
 * records the model and which of its parts to nest. Nest reads the gap and the start corner from
 * the shared NestInitConditionProperties, fills mMoves with one displacement for each part that
 * fits, and reports through the three events. Transform applies those displacements and empties
 * mMoves, and Unload forgets everything. Status always holds the last value passed to SetStatus.
 */
using System;
using System.Collections.Generic;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Utils;

namespace Sylenix.GeoGL
{
    /// <summary>
    /// Stands in for the automatic nesting library (not in the tree): it places the boxes of the
    /// parts in rows in the blank (the widest first, "partdistance" apart and from the blank's
    /// edge), keeping clear of the other parts of the model; on a disc or cylinder a box must lie
    /// within the circle. GLOBAL nests from the blank's corner, LOCAL from the corner of the
    /// parts' current boxes. A part that finds no place stays where it is. Nest computes the
    /// places; Transform moves the parts there in one undo step. The licence of the automatic
    /// nesting is checked by the commands that call it.
    /// </summary>
    public class AutonestingModule
    {
        /// <summary>
        /// LoadAutoNesting returns a module only for this name, matched without regard to case.
        /// </summary>
        public const string LibraryName = "autoNestAPI";

        private DomainModel mModel;
        /// <summary>
        /// The parts to be nested; every other part of the model that has a box is an obstacle in
        /// Nest. Never null, because Initialize turns a null array into an empty one.
        /// </summary>
        private NestedPart[] mParts = new NestedPart[0];
        /// <summary>
        /// The displacement Nest found for each part that got a place; a part missing here is not
        /// moved by Transform.
        /// </summary>
        private readonly Dictionary<NestedPart, Vector3d> mMoves = new Dictionary<NestedPart, Vector3d>();
        private NestingStatus mStatus = NestingStatus.NotInitialized;

        public event NestingMessageOutputHandler NestingMessageOutput;
        public event NestingStatusChangedHandler NestingStatusChanged;
        public event NestingResultOutputHandler NestingResultOutput;

        private AutonestingModule()
        {
        }

        /// <summary>The nesting library of that name, or null when there is none.</summary>
        public static AutonestingModule LoadAutoNesting(string library)
        {
            return string.Equals(library, LibraryName, StringComparison.OrdinalIgnoreCase) ? new AutonestingModule() : null;
        }

        public NestingStatus Status
        {
            get { return mStatus; }
        }

        public void Initialize(DomainModel model, NestedPart[] parts)
        {
            mModel = model;
            mParts = parts ?? new NestedPart[0];
            // Moves from an earlier run are dropped so that Transform cannot apply them to the new
            // set of parts.
            mMoves.Clear();
            SetStatus(NestingStatus.Initialized);
        }

        public void Nest()
        {
            // Cleared first, so a failed or partial run leaves only the moves it found itself.
            mMoves.Clear();
            Blank blank = mModel != null ? mModel.GetBlank() : null;
            BoundingBox3d area = EngineGeometry.BlankBox(blank);
            if (area == null)
            {
                Message(new LocString("Nest_NoBlank", "No blank to nest in.").GetString());
                // Failed is set without passing through Running, and no result event is raised.
                SetStatus(NestingStatus.Failed);
                return;
            }
            SetStatus(NestingStatus.Running);
            BlankGeometryType type = blank.Type.Geom.Type;
            // A disc or cylinder is treated as a circle whose diameter is the blank box's X
            // extent, both in the fit test and in the sheet area.
            bool round = type == BlankGeometryType.Disc || type == BlankGeometryType.Cylinder;
            // Read on every run, so changes to the shared properties take effect on the next Nest.
            // Only a location equal to LOCAL's value (0) starts from the parts; any other value
            // starts from the blank's corner.
            double gap = Convert.ToDouble(NestInitConditionProperties.Instance().GetValue("partdistance"));
            bool local = Convert.ToInt32(NestInitConditionProperties.Instance().GetValue("location")) == (int)NestingLocation.LOCAL;

            List<NestedPart> parts = new List<NestedPart>();
            List<BoundingBox3d> placed = new List<BoundingBox3d>();
            // A part without a box is ignored completely; a part in mParts is nested, and any
            // other part becomes a fixed obstacle.
            foreach (NestedPart np in mModel.GetParts() ?? new NestedPart[0])
            {
                BoundingBox3d box = EngineGeometry.PartBox(np);
                if (box == null)
                    continue;
                if (Array.IndexOf(mParts, np) >= 0)
                    parts.Add(np);
                else
                    placed.Add(box);
            }
            // Comparing b with a sorts by descending width, e.g. widths 5, 12, 8 are nested as 12,
            // 8, 5.
            parts.Sort((a, b) => Width(b.BoundingBox).CompareTo(Width(a.BoundingBox)));

            double startX = area.Minimum.X + gap, startY = area.Minimum.Y + gap;
            // LOCAL moves the start to the lowest X and lowest Y of the parts' boxes, but never
            // closer to the blank's edge than the gap, e.g. a blank from 0 with gap 1 and parts
            // from X 30 start at X 30.
            if (local && parts.Count > 0)
            {
                startX = Math.Max(startX, MinOf(parts, true));
                startY = Math.Max(startY, MinOf(parts, false));
            }
            // x and y are the corner of the next box; rowDepth is the deepest box in the current
            // row and decides where the next row begins.
            double x = startX, y = startY, rowDepth = 0, cut = 0;
            foreach (NestedPart np in parts)
            {
                BoundingBox3d box = np.BoundingBox;
                double w = Width(box), d = box.Maximum.Y - box.Minimum.Y;
                bool found = false;
                // The search ends once the box no longer fits before the blank's far Y edge minus
                // the gap; each pass either raises x or starts a new row, so the loop ends.
                while (!found && y + d <= area.Maximum.Y - gap)
                {
                    // Past the right edge: a new row begins one row depth plus the gap further
                    // along Y.
                    if (x + w > area.Maximum.X - gap)
                    {
                        x = startX;
                        y += rowDepth + gap;
                        rowDepth = 0;
                        continue;
                    }
                    BoundingBox3d at = new BoundingBox3d(new Point3d(x, y, box.Minimum.Z), new Point3d(x + w, y + d, box.Maximum.Z));
                    BoundingBox3d blocking = placed.Find(p => Overlap(p, at, gap));
                    // Jumping to the blocker's right edge plus the gap clears it in one step,
                    // because Overlap holds only while x is below that value.
                    if (blocking != null)
                        x = blocking.Maximum.X + gap;
                    else if (round && !InCircle(at, (area.Maximum.X - area.Minimum.X) / 2 - gap))
                        x += Math.Max(gap, 0.5);
                    else
                        found = true;
                }
                if (!found)
                {
                    LocString msg = new LocString("Nest_NoPlace", "No place for part [Part].");
                    msg.InsertParameter("Part", np.Part != null ? np.Part.Name : string.Empty);
                    Message(msg.GetString());
                    continue;
                }
                // Centres the part on the blank in Z, e.g. blank Z 0 to 20 and part Z 2 to 8 give
                // z = 10 - 5 = 5.
                double z = (area.Minimum.Z + area.Maximum.Z) / 2 - (box.Minimum.Z + box.Maximum.Z) / 2;
                // Example: a part box starting at (3, 4) and placed at x = 1, y = 1 moves by (-2,
                // -3, z).
                mMoves[np] = new Vector3d(x - box.Minimum.X, y - box.Minimum.Y, z);
                // The placed box joins the obstacles, so later parts keep the gap from it.
                placed.Add(new BoundingBox3d(new Point3d(x, y, box.Minimum.Z + z), new Point3d(x + w, y + d, box.Maximum.Z + z)));
                // cut adds up the X-by-Y box areas of the placed parts, not their outlines.
                cut += w * d;
                x += w + gap;
                rowDepth = Math.Max(rowDepth, d);
            }

            // For a round blank, half the X extent is the radius, e.g. X 0 to 100 gives pi times
            // 2500, about 7854.
            double sheet = round ? Math.PI * Math.Pow((area.Maximum.X - area.Minimum.X) / 2, 2)
                                 : (area.Maximum.X - area.Minimum.X) * (area.Maximum.Y - area.Minimum.Y);
            NestingResultOutputHandler result = NestingResultOutput;
            if (result != null)
                result(this, sheet, cut, mMoves.Count);
            SetStatus(NestingStatus.Completed);
        }

        /// <summary>Moves the nested parts to their places, as one undo step.</summary>
        public void Transform()
        {
            // Nothing happens without a model, or before a Nest that found places.
            if (mModel == null || mMoves.Count == 0)
                return;
            UndoManager undo = mModel.GetUndoManager();
            if (undo != null)
                undo.StartTransaction();
            try
            {
                foreach (KeyValuePair<NestedPart, Vector3d> move in mMoves)
                    move.Key.NestingTransformation = Matrix3d.CreateMoveMatrix(move.Value) * move.Key.NestingTransformation;
                if (undo != null)
                    undo.CommitTransaction();
            }
            catch
            {
                // On any failure the undo step is rolled back and the exception is rethrown;
                // mMoves is kept, so Transform can be called again.
                if (undo != null)
                    undo.RollbackTransaction();
                throw;
            }
            // Cleared only after a commit, so a second Transform without a new Nest does nothing.
            mMoves.Clear();
        }

        public void Unload()
        {
            mMoves.Clear();
            mParts = new NestedPart[0];
            mModel = null;
            SetStatus(NestingStatus.NotInitialized);
        }

        private static double Width(BoundingBox3d b)
        {
            return b.Maximum.X - b.Minimum.X;
        }

        private static double MinOf(List<NestedPart> parts, bool x)
        {
            double min = double.MaxValue;
            foreach (NestedPart np in parts)
                min = Math.Min(min, x ? np.BoundingBox.Minimum.X : np.BoundingBox.Minimum.Y);
            return min;
        }

        /// <summary>
        /// True when the boxes come closer than gap in both X and Y, e.g. with gap 1, a box ending
        /// at X 10 and one starting at X 10.5 overlap.
        /// </summary>
        private static bool Overlap(BoundingBox3d a, BoundingBox3d b, double gap)
        {
            return a.Minimum.X < b.Maximum.X + gap && b.Minimum.X < a.Maximum.X + gap &&
                   a.Minimum.Y < b.Maximum.Y + gap && b.Minimum.Y < a.Maximum.Y + gap;
        }

        /// <summary>
        /// Each of the four corners must lie within r of the point (0, 0) in X and Y; Z plays no
        /// part.
        /// </summary>
        private static bool InCircle(BoundingBox3d b, double r)
        {
            foreach (double cx in new[] { b.Minimum.X, b.Maximum.X })
                foreach (double cy in new[] { b.Minimum.Y, b.Maximum.Y })
                    if (cx * cx + cy * cy > r * r)
                        return false;
            return true;
        }

        private void Message(string msg)
        {
            NestingMessageOutputHandler h = NestingMessageOutput;
            if (h != null)
                h(this, msg);
        }

        /// <summary>
        /// The status is stored before handlers run, so Status already shows it inside them.
        /// </summary>
        private void SetStatus(NestingStatus status)
        {
            mStatus = status;
            NestingStatusChangedHandler h = NestingStatusChanged;
            if (h != null)
                h(this, status);
        }
    }
}
