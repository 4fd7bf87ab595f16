/*
 * Command that lets the user pick one or more IGES or BND files and adds every preparation line
 * read from them to the inner part of a nested part. The part comes from the selection when
 * exactly one free nested part is selected; otherwise it comes from the Part property set
 * beforehand. PreExecute refuses to run without one, and all additions share one undo transaction.
 */
using System.Windows.Forms;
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
  /// Class LoadPrepLine
  /// </summary>
  public class LoadPrepLine : Command
  {
    private NestedPart mPart;

    private DomainModel mModel;

    /// <summary>
    /// Fallback used by PreExecute when the selection does not give exactly one part. PostExecute
    /// clears it, so it has to be set again before each run.
    /// </summary>
    public NestedPart Part
    {
      get { return mPart; }
      set { mPart = value; }
    }

    public LoadPrepLine()
    {
      commandMessage.UpdateImmediately = true;
      commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_LoadPrepLine_MainMessage", "Choose preparation curves to load.");
    }

    public static string GetLabel(CommandContext cc)
    {
      return MultiLanguageUtil.TranslateStringID("Menu_MacroInterpreter_LoadPrepLine", "Load preparation line");
    }

    public static bool CanBeExecuted(CommandContext cc)
    {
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
      // set part
      NestedPart part = StatusUtil.ExactlyOneFreeObjectSelected<NestedPart>(cc);

      // A single selected part overrides any value assigned through Part.
      if (part != null)
        mPart = part;

      if (mPart == null)
        return false;

      // The wrapper must carry an inner part, because Execute reads its model path and adds the
      // lines to it.
      if (mPart.Part == null)
        return false;

      mModel = cc.Model;
      return true;
    }

    public override void PostExecute(CommandContext cc)
    {
      mPart = null;
    }

    public override bool Execute(CommandContext cc)
    {
      // Create Open file dialog using the CommonDialog class.
      using (OpenFileDialog openFileDialog1 = new OpenFileDialog())
      {
        openFileDialog1.InitialDirectory = mPart.Part.ModelPath;
        // Filter index 1 selects the first entry, so IGES files are shown first.
        openFileDialog1.Filter = "iges files (*.igs)|*.igs|bnd files (*.bnd)|*.bnd";
        openFileDialog1.FilterIndex = 1;
        openFileDialog1.RestoreDirectory = true;
        openFileDialog1.Multiselect = true;

        if (valneVex.Windows.Dialogs.DialogUtil.ShowModalDialog(openFileDialog1, Globals.GetApplicationForm()) == DialogResult.OK)
        {
          string[] fileNames = openFileDialog1.FileNames;
          // One transaction covers every chosen file, so a single undo removes all the lines
          // loaded here.
          mModel.GetUndoManager().StartTransaction();
          try
          {
            foreach (string fileName in fileNames)
            {
              PrepLine[] prepLines = PrepLine.LoadPrepLines(fileName);

              foreach (PrepLine prepLine in prepLines)
                mPart.Part.AddPrepLine(prepLine);
            }
          }
          finally
          {
            // Committing in finally closes the transaction even if a file fails to load. Lines
            // added before the failure stay committed, and the exception then propagates out of
            // Execute.
            mModel.GetUndoManager().CommitTransaction();
          }

        }
      }

      // Also reached when the dialog is cancelled; in that case the model is not touched.
      base.FireCommandEnded();
      return true;
    }
  } // class LoadPrepLine
} // namespace fmHyperDent.Commands
