/*
 * Attaches a Blank to native data through setBlank, which passes SetUnmanaged the touch object ID
 * plus kPtrOffsetTouchableObj unless the ID is zero.
 */
using System;
using Sylenix.Geo;
using Sylenix.Graphics;

namespace Sylenix.Dental
{
    public partial class Blank : DomainObject
    {
        private unsafe void setBlank(fm.blank* p)
        {
            UInt32 tchObjID = (UInt32)p->get_touchObjID();
            if (tchObjID != 0)
            {
                Int32 relPtrVal = (Int32)tchObjID + kPtrOffsetTouchableObj;		// calculate absolute ptr
                SetUnmanaged(relPtrVal);
            }
        }

	}
}
