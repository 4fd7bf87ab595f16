/*
 * Opens the feature detection panel and adds the prep line, pontic and interface geometry commands
 * to those valid while it is open. Execute takes one of two paths: built without a panel, it
 * inserts a new one; built with an existing panel, it switches back to that panel as a
 * child-to-parent change. GetStatusIcon reports whether the selected part has valid feature lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Sylenix.Dental;
using System.Windows.Forms;
using Sylenix.Utils;
using valneVex.AppLogic;
using valneVex.Commands;
using landaRex;
using valneVex;
using valneVex.Components;

namespace qualaRen.Commands
{
	#region ShowOperationFeatureDetectionPanel

	/// <summary>
	/// Command class to show the feature detection panel
	/// </summary>
	public class ShowOperationFeatureDetection : ShowOperation
	{
		/// <summary>
		/// Panel to return to; it stays null when the parameterless constructor is used, which
		/// sends Execute down the insert path.
		/// </summary>
		private OperationFeatureDetectionPanel mPanel = null;

		public ShowOperationFeatureDetection() : base()
		{
			mCanBeInterrupted = true;
			mCancelOnInterrupt = false;
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so the interrupt flags are set before the
		/// panel is stored.
		/// </summary>
		public ShowOperationFeatureDetection(OperationFeatureDetectionPanel panel) : this()
		{
			mPanel = panel;
		}

		public static String GetLabel(CommandContext cc)
		{
			return MultiLanguageUtil.TranslateStringID("Form_Operation_FeatureDetect", "Identify object parts");
		}

		public override List<Type> GetValidCommandsInContext(CommandContext cc)
		{
			List<Type> al = base.GetValidCommandsInContext(cc);
			al.Add(typeof(FindPrepLine_Automatic));
			al.Add(typeof(FindPrepLine_Manual));
			al.Add(typeof(ClickPontic));
			al.Add(typeof(FindInterfaceGeo));
			al.Add(typeof(FindInterfaceGeo_ScrewChannel));
			al.Add(typeof(FindInterfaceGeo_Plane));
			al.Add(typeof(FindInterfaceGeo_Corner));

			return al;
		}

		public static Bitmap GetStatusIcon(CommandContext cc)
		{
			Bitmap status = null;

			NestedPart np = StatusUtil.ExactlyOneFreeObjectSelected<NestedPart>(cc);
			// No icon unless exactly one free NestedPart is selected and its ProcessStatus is not
			// none; otherwise the badge follows np.Part.HasValidFeatureLines(), with invalid lines
			// giving the not-set image.
			if (np != null && np.ProcessStatus != ProcessStatus.none)
			{
				if (!np.Part.HasValidFeatureLines())
				{
					status = PathUtil.GetBitmap(@"..\..\config\Images\", Globals.imageButtonStatusNotSet, true);
				}
				else
				{
					status = PathUtil.GetBitmap(@"..\..\config\Images\", Globals.imageButtonStatusSet, true);
				}
			}
			return status;
		}

		public override bool Execute(CommandContext cc)
		{
			if (mPanel != null)
			{
				ChangePanel(mPanel, true, OperPanelHierarchy.ChildToParent);
			}
			else
			{
				InsertPanel(new OperationFeatureDetectionPanel(), true);
			}
			return true;
		}
	}

	#endregion
}
