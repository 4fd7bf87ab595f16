/*
 * Generates bite splint parameters for each selected free nested part. Each part can be guided by
 * a selected prep line that belongs to it. CanBeExecuted requires that no operation window is
 * showing and that at least one free part is selected. PreExecute repeats that check and stores
 * the context, and Execute then runs once and ends the command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;
using Sylenix.Dental;
using valneVex.Windows.Dialogs;
using qualaRen.Dialogs.Object;
using Sylenix.Utils;

namespace qualaRen.Commands
{
	public class SetBiteSplintParams : Command
	{
		public SetBiteSplintParams()
			: base( )
		{
			// The command may be interrupted by another command, and mCancelOnInterrupt is false.
			mCanBeInterrupted = true;
			mCancelOnInterrupt = false;
		}

		public static string GetLabel( CommandContext cc )
		{
			return MultiLanguageUtil.TranslateStringID( "...", "Set bite splint parameters" );
		}

		public static bool CanBeExecuted( CommandContext cc )
		{
			if( StatusUtil.OperationWindowShowing( ) )
				return false;

			if( cc == null )
				return false;

            if( !StatusUtil.IsAtLeastOneFreeObjectSelected<NestedPart>( cc ) )
				return false;

			return true;
		}



		public override bool PreExecute( CommandContext cc )
		{
			if( !CanBeExecuted( cc ) )
				return false;
			mCc = cc;
			return true;
		}

        public override bool Execute(CommandContext cc)
		{
			bool executed = false;

            try
            {
				List<NestedPart> parts = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>( cc );

				if( parts != null )
				{
					foreach( NestedPart p in parts )
					{
						if( p != null && p.Part != null )
						{
							PrepLine prepLine = null;
							
							// For each part, the selected prep lines are matched by ID against the
							// part's own prep lines, and the first match wins. If none match, null
							// is passed and generation runs without a prep line.
							List<PrepLine> prepLines = StatusUtil.AtLeastOneFreeObjectSelected<PrepLine>( cc );
							if( prepLines != null )
								foreach( PrepLine pl in prepLines )
									if( pl != null )
									{
										List<PrepLine> plList = new List<PrepLine>( p.Part.GetPrepLines( ) );

										if( plList != null )
											foreach( PrepLine pll in plList )
											{
												if( pll != null && pll.ID == pl.ID )
												{
													prepLine = pll;
													break;
												}
											}

										if( prepLine != null )
											break;
									}

							// executed is overwritten for each part, so the result is that of the
							// last part handled; for example, parts returning true then false give
							// false.
							executed = p.GenerateBiteSplintParameters( prepLine );
						}
					}
				}
            }
            catch (Exception exc)
            {
                // The error is shown and the command still ends. executed keeps the value it had
                // when the exception was thrown.
                LocString LS_ERROR = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(exc.Message, LS_ERROR.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

			FireCommandEnded( );
            
            return executed;
		}

		public override void PostExecute( CommandContext cc )
		{
		}
	}

}
