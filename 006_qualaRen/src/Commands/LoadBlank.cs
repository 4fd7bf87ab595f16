/*
 * Command that creates a blank from a stored blank type, applies the per-axis scale factors,
 * external ID and charge, and installs it as the model's blank inside one undo transaction. The
 * constructors only fill fields. PreExecute must run before Execute because it supplies the model
 * that Execute changes, and PostExecute drops that reference again. Only instances built with a
 * BlankType do any work: the path, file-name and default constructors leave the type unset, so
 * Execute just ends the command. On failure the transaction is rolled back and the exception text
 * is shown in a message box.
 */
using System;
using System.Windows.Forms;
using System.Text;
using Sylenix.Utils;
using Sylenix.Geo;
using Sylenix.GeoGL;
using Sylenix.Dental;
using Sylenix.Graphics;
using valneVex.AppLogic;
using valneVex.Commands;

namespace qualaRen.Commands
{
  /// <summary>
  /// Command load blank
  /// </summary>
  public class LoadBlank : Command
  {
    /// <summary>
    /// Captured in PreExecute and cleared in PostExecute; Execute uses it only when mType is set,
    /// so it must be valid between those two calls.
    /// </summary>
    Sylenix.Dental.DomainModel mModel;

    ///<summary>The Hyperdent BlankType that will be inserted.</summary>
    private BlankType mType;

    /// <summary>
    /// default path
    /// </summary>
    string mDefaultPath;

    /// <summary>
    /// file name of blank with path
    /// </summary>
    string mFileName;

    /// <summary>
    /// blank name
    /// </summary>
    string mBlankName;

    /// <summary>
    /// Copied onto the created blank. The default constructor sets it to an empty string and the
    /// seven-argument constructor to extID; the other constructors leave it null.
    /// </summary>
    string mExternalID;

    string mCharge;

    /// <summary>
    /// scaling factors
    /// </summary>
    double mScalingX;

    double mScalingY;

    double mScalingZ;
    /// <summary>
    /// Constructor
    /// </summary>
    public LoadBlank(string defaultPath, double scalingX, double scalingY, double scalingZ)
    {
      mDefaultPath = defaultPath;
      mFileName = "";
      mBlankName = "";

      mScalingX = scalingX;
      mScalingY = scalingY;
      mScalingZ = scalingZ;

      SetInformationMessages();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public LoadBlank(double scalingX, double scalingY, double scalingZ, string fileName, string name)
    {
      mFileName = fileName;

      mScalingX = scalingX;
      mScalingY = scalingY;
      mScalingZ = scalingZ;
      mBlankName = name;

      SetInformationMessages();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public LoadBlank(double scalingX, double scalingY, double scalingZ, BlankType type, string name)
    {
      mType = type;
      mFileName = null;
      mScalingX = scalingX;
      mScalingY = scalingY;
      mScalingZ = scalingZ;
      mBlankName = name;

      SetInformationMessages();
    }

    public LoadBlank(double scalingX, double scalingY, double scalingZ,
      BlankType type, string name, string extID, string charge)
    {
      mType = type;
      mFileName = null;
      mScalingX = scalingX;
      mScalingY = scalingY;
      mScalingZ = scalingZ;
      mBlankName = name;
      mExternalID = extID;
      mCharge = charge;
      SetInformationMessages();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public LoadBlank()
    {
      mDefaultPath = "";
      mFileName = "";

      mScalingX = 1.0;
      mScalingY = 1.0;
      mScalingZ = 1.0;

      mBlankName = "";

      mExternalID = "";
      mCharge = "";

      SetInformationMessages();
    }

    /// <summary>
    /// Called by every constructor. The message type starts as Neutral; Execute switches it to
    /// Error before trying and to Success only after the blank is set.
    /// </summary>
    private void SetInformationMessages()
    {
      commandMessage.UpdateImmediately = false;
      commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_LoadBlank_ErrorMessage", "Blank could not be created.");
      commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_LoadBlank_MainMessage", "Blank created.");
      this.commandMessage.MessageType = CommandMessage.MessageTypeEnum.Neutral;
    }

    /// <summary>
    /// Returns the label of the menu item.
    /// </summary>
    public static string GetLabel(CommandContext cc)
    {
      return MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank", "Load blank");
    }

    public static bool CanBeExecuted(CommandContext cc)
    {
      // The command is refused while an operation window is open, and this check comes before the
      // null test on the context.
      if (StatusUtil.OperationWindowShowing() == true)
      {
        return false;
      }

      if (cc == null)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Executed right before main execution
    /// </summary>
    /// <param name="cc"></param>
    public override bool PreExecute(CommandContext cc)
    {
      mModel = cc.Model;
      return true;
    }

    public override void PostExecute(CommandContext cc)
    {
      mModel = null;
    }

    public override bool Execute(CommandContext cc)
    {
      // Failure is assumed up front, so every path other than a committed blank reports Error.
      // That includes the exception path and an unset mType.
      commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;

      if (mType != null)
      {
        //---- Open Undo transaction
        mModel.GetUndoManager().StartTransaction();

        try
        {
          using (
            valneVex.Components.WaitCursor mWaitCursor =
              valneVex.Components.WaitCursor.Show())
          {
            Blank loadedBlank = new Blank( mType, mBlankName );

            if (loadedBlank != null)
            {
              // The scale factors come from the constructor; the default constructor uses 1.0 on
              // each axis.
              loadedBlank.SetScaleFactors(mScalingX, mScalingY, mScalingZ);
              loadedBlank.ExternalID = mExternalID;
              loadedBlank.Charge = mCharge;
              mModel.SetBlank(loadedBlank);

              // The zoom runs after the blank is set, so the view fits the new blank.
              cc.Scene.ZoomAll();

              commandMessage.MessageType = CommandMessage.MessageTypeEnum.Success;

              //---- Close Undo transaction
              mModel.GetUndoManager().CommitTransaction();
            }
            else
            {
              // Rollback
              mModel.GetUndoManager().RollbackTransaction();
            }
          }
        }
        catch (System.Exception ex)
        {
          //---- Rollback operation (Undo)
          mModel.GetUndoManager().RollbackTransaction();

          // The rollback happens before the modal error box opens, so the transaction is already
          // closed while the user reads the message.
          LocString locTitleError = new LocString("Msg_Title_Error", "Error");
          Globals.ShowMessageBox(ex.Message, new Object[] { locTitleError.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Hand });
        }
      }

      // Every path ends the command and returns true, so the result has to be read from the
      // message type, not from the return value.
      base.FireCommandEnded();
      return true;
    }
  } // class LoadBlank
} // namespace fmHyperDent.Commands
