/*
 * Translates the visible text of Windows Forms controls and tool strip items through
 * Sylenix.Utils.LocString, and formats numbers for a culture. A SetLanguage call sets LocString's
 * static default folder, file and language, and stores one shared instance. TranslateCtrl hands a
 * control to that instance, which walks the control tree and passes each caption, with its Tag, to
 * the translation delegate. Only captions whose Tag is a non-empty string are changed: the Tag
 * becomes the string id and the current caption is passed as the default text. The
 * TranslateStringID helpers look strings up directly by id, and the FormatDecimalNumber helpers
 * need no setup at all.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Sylenix.Dental;
using Microsoft.Win32;
using landaRex;
using System.Globalization;
using CPF.GRV10;

namespace valneVex.AppLogic
{
    #region public class MultiLanguageUtil

    public class MultiLanguageUtil
    {
        /// <summary>
        /// Full path of the language file, built in SetupLocString by plain concatenation of the
        /// folder and the file name.
        /// </summary>
        private string mLanguageFile;
        private string mLanguageFolder;
        /// <summary>
        /// Encoding taken from the file's byte-order mark, or Unicode when the file does not exist
        /// yet; it is set once during setup.
        /// </summary>
        private Encoding mFileEncoding;
        /// <summary>
        /// Both constructors set this to null, and WriteToLanguageFile writes only while it is
        /// non-null.
        /// </summary>
        private StreamWriter mStreamWriter;		// creates a language file (only 'read' required by the application or the user (who also can 'edit') is created
        /// <summary>
        /// The one shared instance used by TranslateCtrl; each SetLanguage call replaces it, which
        /// switches all later control translations.
        /// </summary>
        private static MultiLanguageUtil mMultiLanguage;

        private delegate string DoStuffWithText(string text, object tag);
        /// <summary>
        /// Applied to every caption together with the owning element's Tag; both constructors bind
        /// it to TranslateWithLocString.
        /// </summary>
        private event DoStuffWithText DoStuffWithTextEvent;

        // **************************************************
        // public methods
        // **************************************************
        #region public static methods
        public static void SetLanguage(string languageFilePath, string languageFileName)
        {
            // Each call builds a fresh instance, which also resets LocString's static default
            // path, file and language.
            mMultiLanguage = new MultiLanguageUtil(languageFilePath, languageFileName);
        }

        public static void SetLanguage(string languageFilePath, string languageFileName, string languageId)
        {
            mMultiLanguage = new MultiLanguageUtil(languageFilePath, languageFileName, languageId);
        }

        public static void TranslateCtrl(System.Windows.Forms.Control ctrl)
        {
            // SetLanguage must have run first, because mMultiLanguage is only assigned there; a
            // null control is ignored, and a non-null one goes to the Control overload, which
            // recurses through its children.
            if (ctrl != null)
                mMultiLanguage.FindAllDisplayedText(ctrl);
            return;
        }

        public static string TranslateStringID(string stringID, string defaultText, object[] args)
        {
            // A null array returns an empty string instead of a translation; pass an empty array
            // to translate with no parameters.
            if (args == null)
                return String.Empty;

            string str;
            // The using block disposes the LocString once its string has been read.
            using (Sylenix.Utils.LocString locstr = new Sylenix.Utils.LocString(stringID, defaultText))
            {
                // Parameters are named p1, p2 and so on by position; a null entry is skipped but
                // still uses up its number, so {"a", null, 5} inserts p1="a" and p3="5".
                int i = 1;
                foreach (object param in args)
                {
                    if (param != null)
                        locstr.InsertParameter("p" + i, param.ToString());
                    i++;
                }
                str = locstr.GetString();
            }
            return str;
        }

        public static string TranslateStringID(string stringID, string defaultText)
        {
            using (Sylenix.Utils.LocString locstr = new Sylenix.Utils.LocString(stringID, defaultText))
            {
                return locstr.GetString();
            }
        }

        public static string TranslateStringID(string stringID)
        {
            using (Sylenix.Utils.LocString locstr = new Sylenix.Utils.LocString(stringID))
            {
                return locstr.GetString();
            }
        }

        #endregion public static methods

        // **************************************************
        // the private methods
        // **************************************************
        #region Private methods

        // called to create a language file for a new language
        // if no text could be found in currently loaded language file, the text is retrieved from the application (normal procedure) and written to the new language file
        private string WriteToLanguageFile(string text)
        {
            // Returns the text unchanged either way, and writes a line only when a writer is open
            // and the text is non-empty.
            if (this.mStreamWriter != null && text != "")
                this.mStreamWriter.WriteLine(text);

            return text;
        }

        private string TranslateWithLocString(string text, object tag)
        {
            // Only a non-empty string Tag counts as a string id; a null, numeric or other object
            // Tag leaves the caption as it is.
            if (tag != null && tag.GetType() == typeof(System.String) && tag.ToString() != "")
                using (Sylenix.Utils.LocString locstr = new Sylenix.Utils.LocString(tag.ToString(), text))
                {
                    return locstr.GetString();
                }

            return text;
        }


        private void SetupLocString(string languageFilePath, string languageFileName)
        {
            // LocString's defaults are static, so the path list is cleared first; otherwise
            // folders from an earlier SetLanguage call would stay in the search.
            Sylenix.Utils.LocString.ClearDefaultPath();
            Sylenix.Utils.LocString.AddDefaultPath(languageFilePath);
            Sylenix.Utils.LocString.SetDefaultFile(languageFileName);
            // This two-argument form always selects "English"; the languageId overload chooses
            // another language.
            Sylenix.Utils.LocString.SetDefaultLanguage("English");

            mLanguageFolder = languageFilePath;
            // No separator is added, so languageFilePath must already end with one, e.g.
            // "C:\\Lang\\" + "de.txt".
            mLanguageFile = languageFilePath + languageFileName;

            if (System.IO.File.Exists(mLanguageFile))
                mFileEncoding = GetFileEncoding(mLanguageFile);
            else
                mFileEncoding = System.Text.Encoding.Unicode;
        }

        private void SetupLocString(string languageFilePath, string languageFileName, string languageId)
        {
            Sylenix.Utils.LocString.ClearDefaultPath();
            Sylenix.Utils.LocString.AddDefaultPath(languageFilePath);
            Sylenix.Utils.LocString.SetDefaultFile(languageFileName);
            Sylenix.Utils.LocString.SetDefaultLanguage(languageId);

            mLanguageFolder = languageFilePath;
            mLanguageFile = languageFilePath + languageFileName;

            if (System.IO.File.Exists(mLanguageFile))
                mFileEncoding = GetFileEncoding(mLanguageFile);
            else
                mFileEncoding = System.Text.Encoding.Unicode;
        }

        #endregion

        #region Constructors

        public MultiLanguageUtil(string languageFilePath, string languageFileName)
        {
            SetupLocString(languageFilePath, languageFileName);

            DoStuffWithTextEvent = TranslateWithLocString;
            mStreamWriter = null;
        }

        public MultiLanguageUtil(string languageFilePath, string languageFileName, string languageId)
        {
            SetupLocString(languageFilePath, languageFileName, languageId);

            DoStuffWithTextEvent = TranslateWithLocString;
            mStreamWriter = null;
        }

        #endregion //Constructors

        /// <summary>
        /// Finds the encoding by comparing the first bytes of the file with each candidate's
        /// preamble, in this order: FE FF for big-endian UTF-16, FF FE for little-endian UTF-16, EF
        /// BB BF for UTF-8.
        /// </summary>
        private Encoding GetFileEncoding(string FileName)
		{
			System.Text.Encoding enc = null;
			System.IO.FileStream CurrentStream = null;
			System.IO.FileInfo AktFile = new System.IO.FileInfo(FileName);

			try
			{
				// An IOException while opening or reading is swallowed, which leaves enc null.
				try
				{
					CurrentStream = AktFile.OpenRead();
					System.Text.Encoding[] EncodingsToTest = { System.Text.Encoding.BigEndianUnicode, System.Text.Encoding.Unicode, System.Text.Encoding.UTF8 };
					
					for (int i = 0; enc == null && i < EncodingsToTest.Length; i++)
					{
						// Every candidate is compared from the start of the file, so the stream is
						// rewound before each attempt.
						CurrentStream.Position = 0;
						byte[] PreambleBytes = EncodingsToTest[i].GetPreamble();
						bool BytesEqual = true;

						for (int j = 0; BytesEqual && j < PreambleBytes.Length; j++)
							BytesEqual = (PreambleBytes[j] == CurrentStream.ReadByte());

						if (BytesEqual)
							enc = EncodingsToTest[i];
					}
				}

				catch (System.IO.IOException)
				{ }
			}
			finally
			{
				if (CurrentStream != null)
					CurrentStream.Close();
			}

			// If no mark matched, or reading failed, the result is Encoding.Default.
			if (enc == null)
				enc = System.Text.Encoding.Default;

			return enc;
		}

        #region private class functions

        /// <summary>
        /// Handles tool strip items. The Control overload reaches this one because ToolStripItem is
        /// not a Control, so those calls bind here. A type matches only exactly or one inheritance
        /// level down, and other items such as separators are left alone.
        /// </summary>
        private void FindAllDisplayedText(object obj)
        {
            if (obj == null) return;

            Type type = obj.GetType();
            if (type == typeof(ToolStripButton) || type.BaseType == typeof(ToolStripButton))
            {
                // A button with a caption gets only its caption translated; its tooltip text is
                // translated only when the caption is empty.
                if ((obj as ToolStripButton).Text != "")
                { (obj as ToolStripButton).Text = DoStuffWithTextEvent((obj as ToolStripButton).Text, (obj as ToolStripButton).Tag); return; }
                if ((obj as ToolStripButton).ToolTipText != "")
                { (obj as ToolStripButton).ToolTipText = DoStuffWithTextEvent((obj as ToolStripButton).ToolTipText, (obj as ToolStripButton).Tag); return; }
            }
            else if (type == typeof(ToolStripMenuItem) || type.BaseType == typeof(ToolStripMenuItem))
            {
                (obj as ToolStripMenuItem).Text = DoStuffWithTextEvent((obj as ToolStripMenuItem).Text, (obj as ToolStripMenuItem).Tag);
                (obj as ToolStripMenuItem).ToolTipText = "";

                // The caption has been translated and the tooltip cleared before the drop-down
                // items are visited recursively, so submenus of any depth are covered.
                foreach (ToolStripItem toolStripItem in (obj as ToolStripMenuItem).DropDownItems)
                    FindAllDisplayedText(toolStripItem);
            }
            else if (type == typeof(ToolStripStatusLabel) || type.BaseType == typeof(ToolStripStatusLabel))
            { (obj as ToolStripStatusLabel).Text = DoStuffWithTextEvent((obj as ToolStripStatusLabel).Text, (obj as ToolStripStatusLabel).Tag); return; }
            else if (type == typeof(ToolStripLabel))
            { (obj as ToolStripLabel).Text = DoStuffWithTextEvent((obj as ToolStripLabel).Text, (obj as ToolStripLabel).Tag); return; }
        }

        /// <summary>
        /// Translates a control's caption and then its descendants. The strip branches and the
        /// DataGridView branch do not visit ctrl.Controls, so children nested inside them stay
        /// untranslated.
        /// </summary>
        private void FindAllDisplayedText(System.Windows.Forms.Control ctrl)
        {
            if (ctrl == null) return;

            Type type = ctrl.GetType();

            if (CommonUtil.IsFromBaseType(typeof(ToolStrip), ctrl))
            {
                foreach (ToolStripItem toolStripItem in (ctrl as ToolStrip).Items)
                    FindAllDisplayedText(toolStripItem);
            }
            else
                if (CommonUtil.IsFromBaseType(typeof(MenuStrip), ctrl))
                {
                    foreach (ToolStripItem toolStripItem in (ctrl as MenuStrip).Items)
                        FindAllDisplayedText(toolStripItem);
                }
                else
                    if (CommonUtil.IsFromBaseType(typeof(StatusStrip), ctrl))
                    {
                        foreach (ToolStripItem toolStripItem in (ctrl as StatusStrip).Items)
                            FindAllDisplayedText(toolStripItem);
                    }
                    else
                        if (CommonUtil.IsFromBaseType(typeof(DataGridView), ctrl))
                        {
                            // Only columns with a non-null Tag are passed on, and
                            // TranslateWithLocString also requires that Tag to be a non-empty
                            // string.
                            foreach (DataGridViewColumn dataGridViewColumn in (ctrl as DataGridView).Columns)
                            {
								if (dataGridViewColumn.Tag != null)
									dataGridViewColumn.HeaderText = DoStuffWithTextEvent(dataGridViewColumn.HeaderText, dataGridViewColumn.Tag);
                            }
                        }
                        else
                        {
                            // Only the first matching type in this chain is translated, so each
                            // control gets at most one caption changed. DockContent derives from
                            // Form, so it is tested before Form so that its TabText is changed
                            // instead of its window title.
                            if (CommonUtil.IsFromBaseType(typeof(Button), ctrl))
                                (ctrl as Button).Text = DoStuffWithTextEvent((ctrl as Button).Text, (ctrl as Button).Tag);
                            else
                                if (CommonUtil.IsFromBaseType(typeof(RadioButton), ctrl))
                                    (ctrl as RadioButton).Text = DoStuffWithTextEvent((ctrl as RadioButton).Text, (ctrl as RadioButton).Tag);
                                else
                                    if (CommonUtil.IsFromBaseType(typeof(Label), ctrl))
                                        (ctrl as Label).Text = DoStuffWithTextEvent((ctrl as Label).Text, (ctrl as Label).Tag);
                                    else
                                        if (CommonUtil.IsFromBaseType(typeof(CheckBox), ctrl))
                                            (ctrl as CheckBox).Text = DoStuffWithTextEvent((ctrl as CheckBox).Text, (ctrl as CheckBox).Tag);
                                        else
                                            if (CommonUtil.IsFromBaseType(typeof(GroupBox), ctrl))
                                                (ctrl as GroupBox).Text = DoStuffWithTextEvent((ctrl as GroupBox).Text, (ctrl as GroupBox).Tag);
                                            else
                                                if (CommonUtil.IsFromBaseType(typeof(TabPage), ctrl))
                                                    (ctrl as TabPage).Text = DoStuffWithTextEvent((ctrl as TabPage).Text, (ctrl as TabPage).Tag);
                                                else
                                                    if (CommonUtil.IsFromBaseType(typeof(WeifenLuo.WinFormsUI.Docking.DockContent), ctrl))
                                                        (ctrl as WeifenLuo.WinFormsUI.Docking.DockContent).TabText = DoStuffWithTextEvent((ctrl as WeifenLuo.WinFormsUI.Docking.DockContent).TabText, (ctrl as WeifenLuo.WinFormsUI.Docking.DockContent).Tag);
                                                    else // to keep it at the end
                                                        if (CommonUtil.IsFromBaseType(typeof(System.Windows.Forms.Form), ctrl))
                                                            (ctrl as Form).Text = DoStuffWithTextEvent((ctrl as Form).Text, (ctrl as Form).Tag);

                            // Children are visited after the parent's own caption, which also
                            // covers controls inside a Form, GroupBox or TabPage.
                            if (ctrl.Controls.Count > 0)
                                foreach (Control control in ctrl.Controls)
                                    FindAllDisplayedText(control);
                        }
        }

        #endregion private class functions

        #region Public static methods

        /// <summary>
        /// Uses the "N" format with the given number of decimals; e.g. 1234.5 with 2 decimals gives
        /// "1.234,50" under de-DE and "1,234.50" under en-US.
        /// </summary>
        public static string FormatDecimalNumber(double number, int numberDecDigits, CultureInfo cultInfo)
        {
            // A null or neutral culture such as plain "de" is not asked for its NumberFormat; the
            // number is then formatted with the current thread culture.
            if (cultInfo == null || cultInfo.IsNeutralCulture)
                return number.ToString("N" + numberDecDigits.ToString());
            else
            {
                NumberFormatInfo formatInfo = cultInfo.NumberFormat;
                return number.ToString("N" + numberDecDigits.ToString(), formatInfo);
            }
        }

        public static string FormatDecimalNumber(double number, int numberDecDigits)
        {
            // Same as the overload above, but the culture comes from Application.CurrentCulture.
            CultureInfo cultInfo = Application.CurrentCulture;

            if (cultInfo == null || cultInfo.IsNeutralCulture)
                return number.ToString("N" + numberDecDigits.ToString());
            else
            {
                NumberFormatInfo formatInfo = cultInfo.NumberFormat;
                return number.ToString("N" + numberDecDigits.ToString(), formatInfo);
            }
        }

        #endregion //Public static Methods

    }

    #endregion //public class MultiLanguageUtil
}
