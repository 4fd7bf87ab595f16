using System;
using System.Linq;
using Sylenix.Geo;
using Sylenix.Graphics;
using Sylenix.Utils;

namespace Sylenix.Dental
{
	/*
	 * ScrewChannel supports the following properties:
	 * 
	 *  -MaxRadius, MinRadius [get-only]:		Maximum and minimum radius (will vary in case of non-cylindrical channel forms).
	 *  -PlaneCount [get-only]:					Number of new planes that were automatically created for external channel geometry (to prevent undercuts).
	 *  -CornerCount [get-only]:				Number of edge corners that were automatically added to the outside geometry.
	 * 
	 *  -MoveMode [enum], move:					Move at an angle around the ScrewPosition point.
	 *  
	 *  -ThreadStartOffset/ThreadEndOffset:		Offsets the ends of the visual thread.
	 *  
	 *  -ExternalGeometryXYOffset:				Offsets the external geometry at its Z-extents along XY to extend/reduce the radius.
	 *  -RepositionExternalGeometry [method]:	Updates external geometry to the current MaxRadius setting.
	 */
	public partial class ScrewChannel : DomainObject, IDeleteable
	{
		// move mode to use for move_screw_channel.
		// e.g. screwChannel.move((int)MoveMode.eRotateCcw, 1);
		public enum MoveMode
		{
			eMoveUp,
			eMoveDown,
			eRotateCcw,
			eRotateCw,
			eMoveZpos = eMoveUp,
			eMoveZneg = eMoveDown,
			eRotaZccw = eRotateCcw,
			eRotaZcw = eRotateCw
		};

		/// <summary>
		/// A zero touch-object ID leaves the wrapper unbound; otherwise the ID plus
		/// kPtrOffsetTouchableObj gives the absolute native address.
		/// </summary>
		private unsafe void setScrewChannel(fmdental.screw_channel* pChan)
		{
			UInt32 tchObjID = (UInt32) pChan->get_touchObjID();
			if (tchObjID != 0)
			{
				// The sum is computed in 32-bit signed arithmetic, so this only holds an address
				// while native pointers fit in an Int32.
				Int32 relPtrVal = (Int32)tchObjID + WrappedUnmanaged.kPtrOffsetTouchableObj;		// calculate absolute ptr
				SetUnmanaged(relPtrVal);
			}
		}

		public unsafe double MaxRadius
		{ 
			get
			{
				return screwChannel()->get_max_radius();
			} 
		}

		public unsafe double MinRadius
		{
			get
			{
				return screwChannel()->get_min_radius(true);
			}
		}

		public unsafe int PlaneCount
		{
			get
			{
				// Reads the native vector at a fixed byte offset into the screw channel object;
				// the offset must match the native class layout exactly.
				std.vector<fmGraphics.eclipsedChannelPlane>* veclist = (std.vector<fmGraphics.eclipsedChannelPlane>*) ((byte*)screwChannel() + 148);		// m_extraPlanes
				// Element count is the byte span divided by an 8-byte element size, e.g. a span of
				// 24 bytes gives 3 planes.
				return (int) (((byte*)veclist->_Mylast) - ((byte*)veclist->_Myfirst)) / (4 + 4);
			}
		}

		public unsafe int CornerCount
		{

			get
			{
				// Same fixed-offset vector read as PlaneCount, at byte offset 164, also counted in
				// 8-byte elements.
				std.vector<Geo.geometricShapes.fm_horn2Shape>* veclist = (std.vector<Geo.geometricShapes.fm_horn2Shape>*) ((byte*)screwChannel() + 164);		// m_extraErosionParts
				return (int) (((byte*)veclist->_Mylast) - ((byte*)veclist->_Myfirst)) / (4 + 4);
			}
		}

		public unsafe double ThreadStartOffset     // the distance to move the rendered thread away from the tool end
		{
			get { return screwChannel()->get_thread_start_offset(); }
			set { screwChannel()->set_thread_start_offset(value); }
		}

		public unsafe double ThreadEndOffset     // the distance to move the rendered thread away from the 12-o-clock position
		{
			get { return screwChannel()->get_thread_end_offset(); }
			set { screwChannel()->set_thread_end_offset(value); }
		}
		
		public unsafe double ExternalGeometryXYOffset  // not only nice to display screw channel prosthesis mode, but also required for CUT construction
		{
			get 
			{ 
				// Unlike the other members, this one tolerates an unbound channel: the getter
				// returns 0 and the setter does nothing.
				if (screwChannel() != null) 
				{
					return screwChannel()->get_xy_shift_extern_geom();
				}
				return 0;  
			}
			set 
			{ 
				if (screwChannel() != null) 
				{
					screwChannel()->set_xy_shift_extern_geom(value);
				}
			}
		}

		/// <summary>
		/// Call after changing the channel radius so the external geometry follows MaxRadius.
		/// </summary>
		public unsafe void RepositionExternalGeometry()	// updates screw channel's external geometry in case channel geometry changes (radius)
		{
			if (screwChannel() != null) 
			{
				screwChannel()->update_extern_geom_to_changed_radius();
			}
		}

	}
}
