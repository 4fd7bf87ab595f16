/*
 * Base command and three subclasses that change the placement of one selected nested part.
 * PartTrafo's PreExecute admits only a single selected free nested part that is not released, and
 * remembers that part and the model; its own Execute does nothing. MinimizeHeight, ResetTilting
 * and Rotate180 each make their change inside one undo transaction. If the change fails, they roll
 * the transaction back and show the exception text, and they report Success or Error through the
 * message type.
 */
using System;
using System.Windows.Forms;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Components;
using Sylenix.Dental;
using Sylenix.GeoGL;
using Sylenix.Utils;
using Sylenix.Geo;


namespace qualaRen.Commands
{
  /// <summary>
  /// class to handle part trafo
  /// </summary>
  public class PartTrafo : Command
  {
    /// <summary>
    /// current part
    /// </summary>
    protected NestedPart mPart;

    protected DomainModel mModel;

    public static bool CanBeExecuted(CommandContext cc)
    {
      // Exactly one selected free nested part is required; zero, or two or more, make the command
      // unavailable.
      return StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc).Count == 1;
    }

    public override bool PreExecute(CommandContext cc)
    {
      if (!(CanBeExecuted(cc)))
      {
        return false;
      }

      // Index 0 is the only element, because CanBeExecuted has just required a count of one.
      mPart = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc)[0];

      if (mPart == null)
      {
        this.commandMessage.MessageType = CommandMessage.MessageTypeEnum.Neutral;
        return false;
      }

      // Released parts are refused with the Lock message, which each subclass sets to ask for
      // unlocking.
      if (mPart.ProcessStatus == ProcessStatus.Released)
      {
        commandMessage.MessageType = CommandMessage.MessageTypeEnum.Lock;
        return false;
      }

      mModel = cc.Model;
      return true;
    }

    public override bool Execute(CommandContext cc)
    {
      // Base behaviour: nothing is changed and the command is not ended here; each subclass
      // supplies the real work.
      return true;
    }

    /// <summary>
    /// Only the part is cleared. mModel keeps its value until the next PreExecute, and the
    /// subclasses' catch blocks rely on it.
    /// </summary>
    public override void PostExecute(CommandContext cc)
    {
      mPart = null;
    }
  } // class PartTrafo

  public class MinimizeHeight : PartTrafo
  {
    /// <summary>
    /// Range and step passed to MinimizeRequiredHeight; the constructor replaces both initial
    /// values.
    /// </summary>
    private double mAngleLimits = 20;

    private double mAngleStep = 1;

    private ERotAxis mRotAxis;

    private bool mLockAxis;

    private bool mTiltAroundRotAxisOnly;

    public MinimizeHeight(double angleLimits, double angleStep, ERotAxis rotAxis, bool tiltAroundRotAxisOnly, bool lockAxis)
    {
      mAngleLimits = angleLimits;
      mAngleStep = angleStep;
      mRotAxis = rotAxis;
      mLockAxis = lockAxis;
      mTiltAroundRotAxisOnly = tiltAroundRotAxisOnly;

      commandMessage.UpdateImmediately = false;
      commandMessage.LockMessage = MultiLanguageUtil.TranslateStringID("Command_General_Locked", "Part is locked - please unlock.");
      commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_MinimizeHeight_ErrorMessage", "Part height could not be minimized.");
      commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_MinimizeHeight_MainMessage", "Part height minimized.");
    }

    public static new string GetLabel(CommandContext cc)
    {
      return MultiLanguageUtil.TranslateStringID("Menu_MacroInterpreter_MinimizeHeight", "Mimimize part height in blank");
    }

    public override bool Execute(CommandContext cc)
    {
      try
      {
        using (valneVex.Components.WaitCursor.Show())
        {
          cc.Model.GetUndoManager().StartTransaction();
          try
          {
            // Only X or Y is chosen. AxisX gives (1,0,0); any other value, including None, gives
            // (0,1,0).
            Vector3d rotAxis = new Vector3d(0, 0, 0);
            if (mRotAxis == ERotAxis.AxisX)
              rotAxis.X = 1;
            else
              rotAxis.Y = 1;

            // Tilting around a single axis needs an axis, so with None the search falls back to
            // the free form. The field is changed on the instance, so later runs of the same
            // object also use the free form.
            if (mTiltAroundRotAxisOnly && mRotAxis == ERotAxis.None)
              mTiltAroundRotAxisOnly = false;

            // For example, AxisX with tilt-only set calls MinimizeRequiredHeight((1,0,0), limits,
            // step); without tilt-only, only the limits and step are passed.
            if (mTiltAroundRotAxisOnly)
              mPart.MinimizeRequiredHeight(rotAxis, mAngleLimits, mAngleStep);
            else
              mPart.MinimizeRequiredHeight(mAngleLimits, mAngleStep);

            // Aligning is skipped for None, but the locking below is not, so with None and lock
            // set the Y axis gets locked.
            if (mRotAxis != ERotAxis.None)
              mPart.AlignTiltAxis(rotAxis);

            if (mLockAxis)
              mPart.LockTiltAxis(rotAxis);

            cc.Model.GetUndoManager().CommitTransaction();
          }
          catch (System.Exception)
          {
            // The error is passed on after the rollback, so Error is reported below.
            cc.Model.GetUndoManager().RollbackTransaction();
            // Control then goes to the outer handler, which also makes Execute return false.
            throw;
          }
        }
        // The wait cursor has already been disposed when the message type is set and the command
        // ends.
        this.commandMessage.MessageType = CommandMessage.MessageTypeEnum.Success;
        FireCommandEnded();
        return true;
      }
      catch (System.Exception ex)
      {
        LocString locTitleError = new LocString("Msg_Title_Error", "Error");
        Globals.ShowMessageBox(ex.Message, new Object[] { locTitleError.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Hand });
        this.commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
      }

      FireCommandEnded();
      return false;
    }
  } // class MinimizeHeight

  public class ResetTilting : PartTrafo
  {
    public ResetTilting()
    {
      commandMessage.UpdateImmediately = false;
      commandMessage.LockMessage = MultiLanguageUtil.TranslateStringID("Command_General_Locked", "Part is locked - please unlock.");
      commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_ResetTilting_ErrorMessage", "Part tilting could not be reseted.");
      commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_ResetTilting_MainMessage", "Part tilting reseted.");
    }

    public static new string GetLabel(CommandContext cc)
    {
      return MultiLanguageUtil.TranslateStringID("Form_Operation_TiltPart_Reset", "Reset tilting");
    }

    public override bool Execute(CommandContext cc)
    {
      try
      {
        using (valneVex.Components.WaitCursor.Show())
        {
          // The reset is one undoable step. On failure, the catch rolls back through mModel, the
          // model stored by PreExecute.
          cc.Model.GetUndoManager().StartTransaction();
          mPart.ResetTilting();
          cc.Model.GetUndoManager().CommitTransaction();
        }
        commandMessage.MessageType = CommandMessage.MessageTypeEnum.Success;
        FireCommandEnded();
        return true;
      }
      catch (System.Exception ex)
      {
        mModel.GetUndoManager().RollbackTransaction();

        LocString locTitleError = new LocString("Msg_Title_Error", "Error");
        Globals.ShowMessageBox(ex.Message, new Object[] { locTitleError.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Hand });
        commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
      }

      FireCommandEnded();
      // Returns true even after an error, unlike MinimizeHeight; the Error message type signals
      // the failure.
      return true;
    }
  } // class ResetTilting

  public class Rotate180 : PartTrafo
  {
    public Rotate180()
    {
      commandMessage.UpdateImmediately = false;
      commandMessage.LockMessage = MultiLanguageUtil.TranslateStringID("Command_General_Locked", "Part is locked - please unlock.");
      commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_Rotate180_ErrorMessage", "Part could not be rotated 180 degrees around Z.");
      commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_Rotate180_MainMessage", "Part rotated 180 degrees around Z.");
    }

    public static new string GetLabel(CommandContext cc)
    {
      return MultiLanguageUtil.TranslateStringID("Form_Operation_TiltPart_Rotate_180_Z", "Rotate 180 degrees around Z");
    }

    public override bool Execute(CommandContext cc)
    {
      try
      {
        using (valneVex.Components.WaitCursor.Show())
        {
          // The rotation is committed as one undo step; on failure, the catch rolls back through
          // mModel.
          cc.Model.GetUndoManager().StartTransaction();
          mPart.Rotate180Deg();
          cc.Model.GetUndoManager().CommitTransaction();
        }
        commandMessage.MessageType = CommandMessage.MessageTypeEnum.Success;
        FireCommandEnded();
        return true;
      }
      catch (System.Exception ex)
      {
        mModel.GetUndoManager().RollbackTransaction();

        LocString locTitleError = new LocString("Msg_Title_Error", "Error");
        Globals.ShowMessageBox(ex.Message, new Object[] { locTitleError.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Hand });
        commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
      }

      FireCommandEnded();
      // As in ResetTilting, true is also returned after a failure, and the message type carries
      // the outcome.
      return true;
    }
	}// class Rotate180
}
