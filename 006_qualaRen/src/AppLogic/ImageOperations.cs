/*
 * Builds WinForms ImageLists of part-type icons and picks icons for tools. GetPartTypeIcons
 * resizes each built-in part-type bitmap from Globals to one uniform size and stores it under that
 * part type's identifier string. GetAllPartTypeIcons starts from that list and adds user-defined
 * part types, either with their own icon or with a copy of their base type's icon, which it finds
 * by key. The two GetToolIcon overloads map a tool's integer "type" value to a cached bitmap and
 * return null when no mapping applies.
 */
using System.Windows.Forms;
using System.Drawing;

namespace qualaRen.AppLogic
{
	/// <summary>
	/// Contains straight-forward methods for Image-related tasks
	/// </summary>
	public class ImageOperations
	{
		/// <summary>
		/// Returns an ImageList for the icons of the pre-defined part types
		/// </summary>
		public static ImageList GetPartTypeIcons(Size uniformSize)
		{
			// The list's ImageSize is set to the requested size, and each bitmap in this method is
			// also resized to it before being added, so the stored images match the list's size.
			ImageList imageList = new ImageList();
			imageList.ImageSize = uniformSize;

			// Each entry is keyed by the part type's IdentifierString. GetAllPartTypeIcons looks
			// up a user type's base icon by these keys, so a built-in type only has an icon to
			// copy if it has a line here with a bitmap from Globals.
			imageList.Images.Add(Sylenix.Dental.PartType.Coping().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconCoping, uniformSize.Width, uniformSize.Height));
			imageList.Images.Add(Sylenix.Dental.PartType.CopingFine().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconCopingFine, uniformSize.Width, uniformSize.Height));
			imageList.Images.Add(Sylenix.Dental.PartType.Crown().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconCrown, uniformSize.Width, uniformSize.Height));
			imageList.Images.Add(Sylenix.Dental.PartType.Telescope().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconTelescope, uniformSize.Width, uniformSize.Height));
			imageList.Images.Add(Sylenix.Dental.PartType.Abutment().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconAbutment, uniformSize.Width, uniformSize.Height));
			imageList.Images.Add(Sylenix.Dental.PartType.AbutmentCrown().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconAbutmentCrown, uniformSize.Width, uniformSize.Height));
			imageList.Images.Add(Sylenix.Dental.PartType.CopingBridge().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconCopingBridge, uniformSize.Width, uniformSize.Height));
			imageList.Images.Add(Sylenix.Dental.PartType.CrownBridge().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconCrownBridge, uniformSize.Width, uniformSize.Height));
			imageList.Images.Add(Sylenix.Dental.PartType.AbutmentBridge().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconAbutmentBridge, uniformSize.Width, uniformSize.Height));
			imageList.Images.Add(Sylenix.Dental.PartType.AbutmentCrownBridge().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconAbutmentCrownBridge, uniformSize.Width, uniformSize.Height));
			imageList.Images.Add(Sylenix.Dental.PartType.Overpress().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconOverpress, uniformSize.Width, uniformSize.Height));
			imageList.Images.Add(Sylenix.Dental.PartType.Onlay().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconOnlay, uniformSize.Width, uniformSize.Height));
			imageList.Images.Add(Sylenix.Dental.PartType.OnlayCrown().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconOnlayCrown, uniformSize.Width, uniformSize.Height));
			imageList.Images.Add(Sylenix.Dental.PartType.OnlayBridge().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconOnlayBridge, uniformSize.Width, uniformSize.Height));
			imageList.Images.Add(Sylenix.Dental.PartType.OnlayCrownBridge().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconOnlayCrownBridge, uniformSize.Width, uniformSize.Height));
			imageList.Images.Add(Sylenix.Dental.PartType.Bitesplint().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconBitesplint, uniformSize.Width, uniformSize.Height));
			imageList.Images.Add(Sylenix.Dental.PartType.Test().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconTest, uniformSize.Width, uniformSize.Height));
            imageList.Images.Add(Sylenix.Dental.PartType.Model().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconModel, uniformSize.Width, uniformSize.Height));
            imageList.Images.Add(Sylenix.Dental.PartType.ModelStump().IdentifierString, landaRex.GraphicsUtil.ResizeImage(Globals.imBmpPartIconModelStump, uniformSize.Width, uniformSize.Height));
			
			return imageList;
		}

		/// <summary>
		/// Returns an ImageList for the icons of all part types (pre-defined and user defined)
		/// </summary>
		public static ImageList GetAllPartTypeIcons(Size uniformSize)
		{
			// Starting from the built-in list means user types are appended after the built-in
			// entries and share the same image size.
			ImageList imageList = GetPartTypeIcons(uniformSize);
			if (imageList == null)
				return imageList;

			// Now add the icons for user part  types that have their
			// own icons to the image list.
			Sylenix.Dental.UserPartTypeSet userPartTypeSet = new Sylenix.Dental.UserPartTypeSet();
			Sylenix.Dental.UserPartType [] userPartTypes = userPartTypeSet.GetAll();
			foreach (Sylenix.Dental.UserPartType userPartType in userPartTypes)
			{
				// Null entries in the array returned by the set are skipped.
				if (userPartType == null)
					continue;

				// A user type without its own icon reuses the image stored under its
				// BaseIdentifierString. If no entry has that key, the user type gets no image at
				// all, and a lookup by its identifier finds nothing.
				if (userPartType.Icon == null) // If it has no icon...
				{
					// ...clone the base icon
					if (imageList.Images.ContainsKey(userPartType.BaseIdentifierString))
					{
						// The base image is fetched by index from the list and passed through
						// ObjectCache.GetResizedBitmap at the uniform size. It is then added under
						// the user type's own key, so base and user type each have their own
						// entry.
						imageList.Images.Add(userPartType.IdentifierString, landaRex.ObjectCache.GetResizedBitmap(
							imageList.Images[imageList.Images.IndexOfKey(userPartType.BaseIdentifierString)],
							uniformSize.Width,
							uniformSize.Height));
					}
				}
				else
				{
					// Add its own icon, but resize to the uniform size
					imageList.Images.Add(userPartType.IdentifierString, landaRex.GraphicsUtil.ResizeImage(userPartType.Icon, uniformSize.Width, uniformSize.Height));
				}
			}

			return imageList;
		}

		/// <summary>
		/// Supplies an icon for the given Tool.
		/// </summary>
		/// <param name="tool">The current Tool.</param>
		public static Image GetToolIcon(Sylenix.Dental.Tool tool)
		{
			// A null tool yields no icon.
			if (tool == null)
			{
				return null;
			}

			// Only an int stored under "type" is forwarded to the integer overload; a value of any
			// other type returns null.
			object obj = tool.GetValue("type");
			if (obj.GetType() == typeof(int))
			{
				return GetToolIcon((int) obj);
			}

			return null;
		}

		/// <summary>
		/// Supplies an icon for the given type of a Tool.
		/// </summary>
		/// <param name="type">The type of a Tool.</param>
		public static Image GetToolIcon(int type)
		{
			// Types 1, 2, 3, 5 and 12 load a bitmap through ObjectCache from the relative config
			// Images folder; type 4 and every unlisted value leave image null. For example,
			// GetToolIcon(5) loads Globals.imagePicToolTypeDrill, while GetToolIcon(7) returns
			// null.
			Image image = null;
			switch (type)
			{
				case 1:
					{
						image = landaRex.ObjectCache.GetBitmap("..\\..\\config\\Images\\", Globals.imagePicToolTypeBall, false);
						break;
					}
				case 2:
					{
						image = landaRex.ObjectCache.GetBitmap("..\\..\\config\\Images\\", Globals.imagePicToolTypeEnd, false);
						break;
					}
				case 3:
					{
						image = landaRex.ObjectCache.GetBitmap("..\\..\\config\\Images\\", Globals.imagePicToolTypeBullEnd, false);
						break;
					}
				case 4:
					{
						break;
					}
				case 5:
					{
						image = landaRex.ObjectCache.GetBitmap("..\\..\\config\\Images\\", Globals.imagePicToolTypeDrill, false);
						break;
					}
				case 12:
					{
						image = landaRex.ObjectCache.GetBitmap("..\\..\\config\\Images\\", Globals.imagePicToolTypeLollipop, false);
						break;
					}
			}
			return image;
		}
	}
}
