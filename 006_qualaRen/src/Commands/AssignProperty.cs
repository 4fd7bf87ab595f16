/*
 * Writes a set of key/value pairs into the user properties of every selected free nested part's
 * Part. Callers fill the pairs with AddProperty before the command runs; Execute copies all of
 * them in one pass, marks success only when at least one part was selected, and ends the command
 * in every case.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Sylenix.Utils;
using Sylenix.Dental;

using valneVex.Commands;
using valneVex;
using valneVex.AppLogic;

using landaRex;

namespace qualaRen.Commands
{
      public class AssignProperty : Command
      {
            /// <summary>
            /// Pairs collected by AddProperty and written to each selected part in Execute; Execute
            /// does not clear them.
            /// </summary>
            private Dictionary<string, string> mProperties = new Dictionary<string,string>();

            /// <summary>
            /// The message type starts as None, so nothing is reported as success until Execute
            /// sets it.
            /// </summary>
            public AssignProperty()
            {
                  commandMessage.UpdateImmediately = false;
                  commandMessage.LockMessage = MultiLanguageUtil.TranslateStringID("Command_General_Locked", "Part is locked - please unlock.");
                  commandMessage.ErrorMessage =
                      MultiLanguageUtil.TranslateStringID("Command_AssignProperty_ErrorMessage", "Could not assign properties.");
                  commandMessage.SuccessMessage =
                      MultiLanguageUtil.TranslateStringID("Command_AssignProperty_MainMessage", "Properties assigned.");
                  commandMessage.MessageType = CommandMessage.MessageTypeEnum.None;
            }

            public static string GetLabel(CommandContext cc)
            {
                  return MultiLanguageUtil.TranslateStringID("Menu_MacroInterpreter_AssignProperty", "Assign property");
            }

            /// <summary>
            /// Refused while an operation window is open; otherwise needs at least one free
            /// NestedPart in the selection.
            /// </summary>
            public static bool CanBeExecuted(CommandContext cc)
            {
                  if (StatusUtil.OperationWindowShowing())
                        return false;

                  return StatusUtil.IsAtLeastOneFreeObjectSelected<NestedPart>(cc);
            }

            /// <summary>
            /// Dictionary.Add throws an ArgumentException for a key already added, so each key may
            /// be added only once.
            /// </summary>
            public void AddProperty(string key, string value)
            {
                  mProperties.Add(key, value);
            }

            public override bool PreExecute(CommandContext cc)
            {
                  if (CanBeExecuted(cc) == false) return false;

                  return true;
            }

            public override void PostExecute(CommandContext cc)
            {
                  // no-op
            }
            /// <summary>
            /// Any exception is shown in an error message box instead of propagating, and
            /// FireCommandEnded runs on both paths.
            /// </summary>
            public override bool Execute(CommandContext cc)
            {
                  try
                  {
                        List<NestedPart> nPartList = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc);

                        foreach( NestedPart nPart in nPartList )
                        {
                              Part part = nPart.Part;
                              // Parts with no Part or no UserProperties are skipped without any
                              // message.
                              if( part != null )
                              {
                                    Sylenix.Dental.Properties properties = part.UserProperties;
                                    if( properties != null )
                                    {
                                          foreach( KeyValuePair<string, string> property in mProperties )
                                          {
                                                properties.SetValue( property.Key, property.Value );
                                          }
                                    }
                              }
                        }
                        // An empty selection leaves the message type at None.
                        if( nPartList.Count > 0 )
                        {
                              commandMessage.MessageType = CommandMessage.MessageTypeEnum.Success;
                        }					
                  }
                  catch( Exception ex )
                  {
                        LocString error = new LocString( "Msg_Title_Error", "Error" );
		                   valneVex.Globals.ShowMessageBox( ex.Message, error.GetString(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error );
                        commandMessage.MessageType = CommandMessage.MessageTypeEnum.Success;
                  }

                  base.FireCommandEnded();

                  return true;
            }
      }
}
