/*
 * Exercises the managed wrappers over native objects in four areas. The part and screw channel
 * wrappers must read containers that the test fills through native pointers, and the selection
 * must raise its events and honour its two switches. Object messages must be enumerated through
 * the native iterator, and disposing the last wrapper must free the native object. The part test
 * writes native memory directly, so it needs unsafe code.
 */
using System;
using System.Collections.Generic;
using Sylenix.Dental;
using Sylenix.Utils;
using Xunit;

namespace Sylenix.Native.Tests
{
    public class BindingTests
    {
        [Fact]
        public unsafe void TouchableObjects_BindThroughTouchIdAndOffset_InThisProcess()
        {
            // The wrappers add kPtrOffsetTouchableObj to a 32-bit touch id; in a 64-bit process
            // that sum must still reach the native object.
            Part part = new Part();
            fmdental.part* p = part.part();
            Assert.True(p != null);
            // Two prep lines of different kinds and one screw channel are pushed. The counts below
            // must tell the element line apart from the valid feature line.
            p->prepLines.push_back(new fm.elementRef(1, fm.elementRef.kElementLine));
            p->prepLines.push_back(new fm.elementRef(2, fm.elementRef.kValidFeatureLine));
            p->channels.push_back(new fm.elementRef(3, 0));
            Assert.Equal(2u, part.CountPrepLines());
            Assert.Equal(1u, part.CountElementPrepLines());
            Assert.Equal(1u, part.CountScrewChannels());
            Assert.True(part.HasValidFeatureLines());
            // Index 1 is the valid feature line pushed second, so removing it leaves no valid
            // feature line.
            part.DeletePrepLineAt(1);
            Assert.False(part.HasValidFeatureLines());

            // The screw channel's vectors are read at fixed byte offsets.
            ScrewChannel channel = new ScrewChannel();
            for (int i = 0; i < 3; i++)
                channel.screwChannel()->m_extraPlanes.push_back(new fmGraphics.eclipsedChannelPlane());
            // Three planes pushed natively must show as PlaneCount 3, and since no corners were
            // pushed, CornerCount is 0.
            Assert.Equal(3, channel.PlaneCount);
            Assert.Equal(0, channel.CornerCount);

            // The last holder's Dispose frees the native object.
            int id = p->get_touchObjID();
            part.Dispose();
            // The id is read before Dispose because afterwards part() returns null and the handle
            // table no longer resolves the sum.
            Assert.True(fmUtils.HandleTable.Resolve(id + WrappedUnmanaged.kPtrOffsetTouchableObj) == null);
            Assert.True(part.part() == null);
        }

        [Fact]
        public void Selection_RaisesItsEvents_AndItsSwitchesHoldThemBack()
        {
            ObjectSelection sel = new ObjectSelection();
            List<string> events = new List<string>();
            sel.ObjectAdded += (s, o) => events.Add("added " + o);
            sel.Changed += s => events.Add("changed");
            sel.Cleared += s => events.Add("cleared");

            sel.Add("a");
            sel.Add("b");
            // Adding "a" a second time raises no event and adds no entry.
            sel.Add("a");
            Assert.Equal(new[] { "added a", "changed", "added b", "changed" }, events);
            Assert.Equal(new object[] { "a", "b" }, sel.GetObjects());

            events.Clear();
            sel.EnableSelectionChangedEvent = false;
            // While the changed event is off, Remove raises nothing, and switching it back on
            // raises one pending changed event.
            sel.Remove("a");
            Assert.Empty(events);
            Assert.False(sel.IsSelected("a"));
            sel.EnableSelectionChangedEvent = true;
            Assert.Equal(new[] { "changed" }, events);
            events.Clear();

            // With DisableChanges set, both Add and Clear are ignored, so only "b" remains, Size
            // is 1 and no event is raised.
            sel.DisableChanges = true;
            sel.Add("c");
            sel.Clear();
            Assert.Equal(1u, sel.Size);
            sel.DisableChanges = false;
            sel.Clear();
            // A Clear that takes effect raises cleared before changed.
            Assert.Equal(new[] { "cleared", "changed" }, events);
            Assert.Empty(sel.GetObjects());
            sel.Dispose();
        }

        [Fact]
        public void Messages_AreEnumeratedThroughTheNativeIterator_AndAnnounced()
        {
            ObjectMessages messages = new ObjectMessages();
            int changes = 0;
            messages.MessagesChanged += s => changes++;
            messages.Add(MessageSeverity.Warning, new LocString("Msg_Distance", "Hexes too close"));
            messages.Add(MessageSeverity.Error, new LocString("Msg_Build", "Cannot build"));
            // MessagesChanged fires once for each Add.
            Assert.Equal(2, changes);

            // Enumerating twice checks that each foreach starts a fresh pass over the native
            // iterator and keeps insertion order.
            for (int pass = 0; pass < 2; pass++)
            {
                List<string> seen = new List<string>();
                foreach (ObjectMessageItem item in messages)
                    seen.Add(item.Severtiy + ":" + item.Message.GetString());
                Assert.Equal(new[] { "Warning:Hexes too close", "Error:Cannot build" }, seen);
            }
            messages.Dispose();
        }
    }
}
