/*
 * Runs the whole application from the App constructor. It sets up Windows Forms rendering, loads
 * settings under the two given names, picks the UI language and shows LicenseCenterWindow as a
 * modal dialog. When the window closes, the finally block disposes both caches and saves settings.
 * If settings fail to load, the error is shown and the constructor returns before language setup
 * and the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Reflection;
using System.IO;
using landaRex;
using zalviNor.Image;
using zalviNor.Settings;
using zalviNor.Utilities;
using InfoBox;
using Sylenix.Utils;

using System.Windows.Forms;

namespace renveDor
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : System.Windows.Application
	{
		public App()
		{
			InitializeComponent();

			// These process-wide Windows Forms defaults must be set before any Windows Forms
			// control is created.
			System.Windows.Forms.Application.EnableVisualStyles();
			System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);


			// Load settings
			try
			{
				AppSettings.Initialize("renveDor", "SelneFen");
				ImageHandler.SetOverlayIDs(null, null);
			}
			catch (Exception e)
			{
				CustomMessageBox.ShowMessageBox(e.Message, "renveDor", InformationBoxButtons.OK, InformationBoxIcon.Error);
				return;
			}

			HandleLanguage();

			HandleCommandLineArgs(Globals.CommandLineArgs);

			// Catch and handle exceptions threw out of the inner main loop
			// as well as from initialization above
			try
			{
				// Create and run the window
				LicenseCenterWindow win = new LicenseCenterWindow();
				// ShowDialog blocks until the window closes, so the finally block below runs only
				// at shutdown or after an exception.
				win.ShowDialog();
			}
			catch (Exception e)
			{
				CustomMessageBox.ShowMessageBox(e.Message, "renveDor", InformationBoxButtons.OK, InformationBoxIcon.Error);
			}
			finally
			{
				if (ObjectCache.Cache != null)
				{
					ObjectCache.Cache.Dispose();
				}

				if (ImageCache.Cache != null)
				{
					ImageCache.Cache.Dispose();
				}

				if (AppSettings.Instance != null)
				{
					// Settings are saved last, after both caches are disposed, so a language
					// chosen in HandleLanguage is persisted too.
					AppSettings.Instance.Save();
				}
			}
		}

		private void HandleLanguage()
		{
			string settingLanguage = null;
			if (AppSettings.Instance != null)
			{
				settingLanguage = AppSettings.Instance.Get("language");
			}
			// The registry is probed only when no language is stored yet; after one run the stored
			// value short-circuits this block.
			if (string.IsNullOrEmpty(settingLanguage))
			{
				int nMajor = 20; 
				bool bLanguageFound = false;
				// Probes major versions from 20 down to 1 and stops at the first non-empty value;
				// e.g. if only version 12 has one, keys 20..12 are read.
				while ((bLanguageFound == false) && (nMajor > 0))
				{
					settingLanguage = Registry.RegGetValue(string.Format(@"HKEY_LOCAL_MACHINE\SOFTWARE\SYLENIX\hyperDENT\{0}\Installation\Language", nMajor));
					if (!string.IsNullOrEmpty(settingLanguage))
					{
						bLanguageFound = true;
					}

					nMajor--;
				}

				if (!string.IsNullOrEmpty(settingLanguage))
				{
					if (AppSettings.Instance != null)
					{
						AppSettings.Instance.Set("language", settingLanguage.ToLower());
					}
				}
				else
				{
					if (AppSettings.Instance != null)
					{
						AppSettings.Instance.Set("language", "english");
					}
				}
			}

			CultureUtil.Language lang = Globals.Language;

			// Location is the assembly file path, so the first ".." steps off the file name; e.g.
			// C:\A\bin\x.exe gives C:\A\config\Language\.
			string strLanguageDir = Path.Combine(
					Assembly.GetExecutingAssembly().Location,
					@"..\..\config\Language\");

			// Falls back to the "english" file when Globals.Language is null.
			MultiLanguageUtil.SetLanguage(strLanguageDir, "language.loc", (lang != null) ? lang.EnglishName.ToLower() : "english");
		}

		private void HandleCommandLineArgs(List<string> lststrCommandLineArgs)
		{
		}
	}
}
