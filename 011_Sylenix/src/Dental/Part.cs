using System;
using Sylenix.Geo;
using Sylenix.Graphics;

namespace Sylenix.Dental
{
    public partial class Part : DomainObject, IDeleteable
    {
        private unsafe void setPart(fm.part* pPart)
        {
            UInt32 tchObjID = (UInt32)pPart->get_touchObjID();
            if (tchObjID != 0)
            {
                Int32 relPtrVal = (Int32)tchObjID + kPtrOffsetTouchableObj;		// calculate absolute ptr
                SetUnmanaged(relPtrVal);
            }
        }

        // there are code licensed stuff in here
        public unsafe bool IsLicensed(SByte key)
        {
            // A null native part counts as licensed for any key.
            fmdental.part* p = part();
            return p == null || p->isLicensed(key);
        }

		
		public unsafe UInt32 Code()
		{
			return (UInt32) part()->m_taperCode;
		}

        public unsafe void DeletePrepLineAt(Int32 index)
        {
            part()->deletePrepLineAt(index);
        }

        public unsafe void DeleteScrewChannelAt(Int32 index)
        {
            part()->deleteScrewChannelAt(index);
        }

        public unsafe UInt32 CountPrepLines()
        {
            // Counts vector elements of 8 bytes each (byte span / 8); the same pattern is used for
            // pontic positions and channels.
            return (UInt32)((((byte*)part()->prepLines._Mylast) - ((byte*)part()->prepLines._Myfirst)) / 8);	//pointer
        }

        public unsafe UInt32 CountElementPrepLines()
        {
            return part()->numElementPrepLines();
        }

        // Calculates the number of pontic positions we have, if any
        public unsafe UInt32 CountPonticPositions()
        {
            return (UInt32)((((byte*)part()->ponticPositionPoints2._Mylast) - ((byte*)part()->ponticPositionPoints2._Myfirst)) / 8);	//pointer
        }

        // count of screw channels.
        public unsafe UInt32 CountScrewChannels()
        {
            return (UInt32)((((byte*)part()->channels._Mylast) - ((byte*)part()->channels._Myfirst)) / 8);	//pointer
        }

        // in addition to checking whether there's any feature lines at all, this is includes a more strict check for each of them
        // so that *core errors are not applied to lines which will never be used by the core building process.
        unsafe public bool HasValidFeatureLines()
        {
            return part()->hasValidFeatureLines();
        }
    }
}
