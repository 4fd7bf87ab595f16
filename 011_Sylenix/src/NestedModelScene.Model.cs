/*
 * Collects what can be picked in a model's scene and caches one presentation for each shown
 * object. CollectPickables lists each part and its sub-objects with filter masks and ranks, then
 * the blank, then each drawable of the cached presentations. A presentation stays in
 * mPresentations until the model changes, ClearAll runs, or Regenerate finds its object gone from
 * the model, and it is disposed when dropped.
 */
using System.Collections.Generic;
using Sylenix.Geo;
using Sylenix.Graphics;

namespace Sylenix
{
    namespace Dental
    {
        /// <summary>
        /// The scene of a model (a plain stand-in, see Scene): its objects are the blank and the
        /// model's parts with their prep lines, screw channels, connectors, sinter pins and frames; each
        /// object gets a presentation on first request, whose drawables cover the object's box.
        /// </summary>
        public partial class ModelScene
        {
            private DomainModel mModel;
            /// <summary>
            /// Keyed by the shown object; each value is disposed when its key is dropped.
            /// </summary>
            private readonly Dictionary<object, Presentation> mPresentations = new Dictionary<object, Presentation>();

            public DomainModel Model
            {
                get { return mModel; }
                set
                {
                    // Setting the same model keeps the cache and raises no invalidation.
                    if (mModel == value)
                        return;
                    mModel = value;
                    // Presentations of the old model are disposed before the scene is marked
                    // invalid.
                    DropPresentations();
                    raise_SceneInvalid();
                }
            }

            public ObjectSelection Selection { get; set; }

            protected internal override void CollectPickables(List<Pickable> list)
            {
                // Pickables from the base come first in the list.
                base.CollectPickables(list);
                if (mModel == null)
                    return;
                // A part can be picked under the part, prep line and screw channel filters; its
                // prep lines and its frame under the prep line and screw channel filters.
                const uint part = (uint)(PickFilterEnum.PART | PickFilterEnum.PREPLINE | PickFilterEnum.SCREWCHANNEL);
                const uint line = (uint)(PickFilterEnum.PREPLINE | PickFilterEnum.SCREWCHANNEL);
                NestedPart[] parts = mModel.GetParts();
                if (parts != null)
                    foreach (NestedPart np in parts)
                    {
                        // A null or deleted part adds nothing, not even its connectors, pins or
                        // frame.
                        if (np == null || np.IsDeleted())
                            continue;
                        // The last argument is the rank: 1 for a part, shared with its frame
                        // below, and 2 for the blank.
                        list.Add(new Pickable(np, part, EngineGeometry.PartBox(np), 1));
                        if (np.Part != null)
                        {
                            foreach (PrepLine pl in np.Part.GetPrepLines())
                                list.Add(new Pickable(pl, line, EngineGeometry.PrepLineBox(np, pl)));
                            foreach (ScrewChannel sc in np.Part.GetAllScrewChannels())
                                list.Add(new Pickable(sc, (uint)PickFilterEnum.SCREWCHANNEL, EngineGeometry.ScrewChannelBox(np, sc)));
                        }
                        // Connectors and sinter pins can be picked only under the prep line
                        // filter, and only while they are not deleted.
                        foreach (Connector c in np.GetConnectors())
                            if (!c.IsDeleted())
                                list.Add(new Pickable(c, (uint)PickFilterEnum.PREPLINE, EngineGeometry.ConnectorBox(c)));
                        foreach (SinterPin pin in np.GetSinterPins())
                            if (!pin.IsDeleted())
                                list.Add(new Pickable(pin, (uint)PickFilterEnum.PREPLINE, EngineGeometry.PiecesOf(pin)[3]()));
                        // Ranked with the part: the part wins where both are hit at the same depth.
                        if (np.SFrame != null)
                            list.Add(new Pickable(np.SFrame, line, EngineGeometry.FrameBox(np), 1));
                    }
                Blank blank = mModel.GetBlank();
                if (blank != null)
                    list.Add(new Pickable(blank, (uint)PickFilterEnum.PART, EngineGeometry.BlankBox(blank), 2));
                // Only presentations made so far add drawables, so an object never requested
                // through GetPresentation adds none here.
                foreach (Presentation p in mPresentations.Values)
                    foreach (Drawable d in p.Contained)
                        list.Add(new Pickable(d, (uint)PickFilterEnum.DRAWABLE, d.GetBounds(0)));
            }

            protected override bool IsSelected(object obj)
            {
                ObjectSelection sel = Selection;
                // Without a selection nothing counts as selected.
                return sel != null && obj != null && sel.IsSelected(obj);
            }

            /// <summary>The presentation of an object of the scene (made on first request).</summary>
            public Presentation GetPresentation(object obj)
            {
                if (obj == null)
                    return null;
                Presentation p;
                // A null from Presentation.For is not cached, so the next request tries again.
                if (!mPresentations.TryGetValue(obj, out p))
                {
                    p = Presentation.For(obj);
                    if (p != null)
                        mPresentations[obj] = p;
                }
                return p;
            }

            public void SetModifyEnabled(Presentation presentation, bool enabled)
            {
                if (presentation != null)
                    presentation.ModifyEnabled = enabled;
            }

            /// <summary>
            /// Builds the scene again; the parts and the blank still in the model keep how they
            /// are shown (e.g. their result mesh).
            /// </summary>
            public override void Regenerate()
            {
                // Keys are collected first because removing entries while iterating the
                // dictionary's keys would throw.
                List<object> gone = new List<object>();
                foreach (object obj in mPresentations.Keys)
                    if (!KeepsPresentation(obj))
                        gone.Add(obj);
                foreach (object obj in gone)
                {
                    mPresentations[obj].Dispose();
                    mPresentations.Remove(obj);
                }
                // Stale presentations are disposed before the base rebuild.
                base.Regenerate();
            }

            private bool KeepsPresentation(object obj)
            {
                NestedPart np = obj as NestedPart;
                // With no model, nothing is kept.
                if (mModel == null)
                    return false;
                if (np != null)
                    return !np.IsDeleted() && System.Array.IndexOf(mModel.GetParts(), np) >= 0;
                // The blank is kept only if it is the model's current blank; any other object is
                // dropped.
                return obj is Blank && obj == mModel.GetBlank();
            }

            public override void ClearAll()
            {
                // Cached presentations are disposed before the base scene is cleared.
                DropPresentations();
                base.ClearAll();
            }

            private void DropPresentations()
            {
                foreach (Presentation p in mPresentations.Values)
                    p.Dispose();
                mPresentations.Clear();
            }
        }
    }
}
