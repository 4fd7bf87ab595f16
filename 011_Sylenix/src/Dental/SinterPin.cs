/*
 * Wraps three native dental objects as domain objects: sinter pins, connectors and sinter frames.
 * Each one binds to its native object in its set method by adding kPtrOffsetTouchableObj to a
 * nonzero touch object ID. Each value is then exposed as a property that passes straight through
 * to the matching native getter and setter, with no range checks on the managed side.
 */
using System;
using Sylenix.Geo;
using Sylenix.Graphics;

namespace Sylenix.Dental
{
    public partial class SinterPin : DomainObject, IDeleteable
    {
        private unsafe void setPin(fm.sinterPin* pPin)
        {
            UInt32 tchObjID = (UInt32)pPin->get_touchObjID();
            // A zero touch object ID leaves the wrapper unbound.
            if (tchObjID != 0)
            {
                Int32 relPtrVal = (Int32)tchObjID + kPtrOffsetTouchableObj;		// calculate absolute ptr
                SetUnmanaged(relPtrVal);
            }
        }

        /// <summary>
        /// Values go to the native pin unchanged, without managed-side checks.
        /// </summary>
        public unsafe double Diameter
        {
            get
            {
                return pin()->get_pinDiameter();
            }

            set
            {
                pin()->set_pinDiameter(value);
            }
        }
    }

    public partial class Connector : DomainObject, IDeleteable
    {
        private unsafe void setConnector(fm.connector* pPin)
        {
            UInt32 tchObjID = (UInt32)pPin->get_touchObjID();
            if (tchObjID != 0)
            {
                Int32 relPtrVal = (Int32)tchObjID + kPtrOffsetTouchableObj;		// calculate absolute ptr
                SetUnmanaged(relPtrVal);
            }
        }

        /// <summary>
        /// Connector diameter is separate from SinterPin.Diameter; each reads its own native
        /// object.
        /// </summary>
        public unsafe double Diameter
        {
            get { return connector()->get_diameter(); }
            set { connector()->set_diameter(value); }
        }

        /// <summary>
        /// MillingCutPercentage and MillingCutObjectDist are stored separately; this code does not
        /// convert one into the other.
        /// </summary>
        public unsafe double MillingCutPercentage
        {
            get { return connector()->get_millingCutPerc(); }
            set { connector()->set_millingCutPerc(value); }
        }

        public unsafe double MillingCutObjectDist
        {
            get { return connector()->get_millingCutObjDist(); }
            set { connector()->set_millingCutObjDist(value); }
        }

        /// <summary>
        /// Reads and writes the native blank-dependent flag of the connector.
        /// </summary>
        public unsafe bool BlankDependent
        {
            get { return connector()->get_blankDependent(); }
            set { connector()->set_blankDependent(value); }
        }
    }

    public partial class SinterFrame : DomainObject, IDeleteable
    {
        private unsafe void setSinterFrame(fm.sinterFrame* pFrame)
        {
            UInt32 tchObjID = (UInt32)pFrame->get_touchObjID();
            if (tchObjID != 0)
            {
                Int32 relPtrVal = (Int32)tchObjID + kPtrOffsetTouchableObj;		// calculate absolute ptr
                SetUnmanaged(relPtrVal);
            }
        }

        /// <summary>
        /// Frame dimensions are all read and written through the native frame with no managed
        /// validation.
        /// </summary>
        public unsafe double WallThickness
        {
            get { return frame()->get_wallThickness(); }
            set { frame()->set_wallThickness(value); }
        }

        public unsafe double BaseHeight
        {
            get { return frame()->get_baseHeight(); }
            set { frame()->set_baseHeight(value); }
        }

        public unsafe double BaseExtendedWidth
        {
            get { return frame()->get_baseExtendedWidth(); }
            set { frame()->set_baseExtendedWidth(value); }
        }

        public unsafe double SupportPlateThickness
        {
            get { return frame()->get_supportPlateThickness(); }
            set { frame()->set_supportPlateThickness(value); }
        }

        public unsafe double SupportPlateCenterOffset
        {
            get { return frame()->get_supportPlateCenterOffset(); }
            set { frame()->set_supportPlateCenterOffset(value); }
        }

        public unsafe bool UsesSupportPlate
        {
            get { return frame()->get_usesSupportPlate(); }
			set { }
        }

        /// <summary>
        /// Casts the native construction code straight to frameConstrInfo, so the two numberings
        /// must match; this property is read-only.
        /// </summary>
        public unsafe frameConstrInfo ConstructionInfo
        {
            get { return (frameConstrInfo)frame()->get_uiConstructedFrom(); }
        }
    }
}
