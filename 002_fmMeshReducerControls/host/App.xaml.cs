using System;
using System.Windows;
using zalviNor.Settings;

namespace fmMeshReducer
{
    /// <summary>
    /// The mesh reducer program: -path:"&lt;model&gt;" opens the model at start,
    /// -s:language:&lt;language&gt; sets the language (both passed by 006's StartMeshReducer).
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // The page's recorded folder and parameters are kept in the settings.
            AppSettings.Initialize("fmMeshReducer", "fmMeshReducer");

            string language = null;
            foreach (string arg in e.Args)
            {
                if (arg.StartsWith("-path:", StringComparison.OrdinalIgnoreCase))
                    Globals.InitFilePath = arg.Substring("-path:".Length).Trim('"');
                else if (arg.StartsWith("-s:language:", StringComparison.OrdinalIgnoreCase))
                    language = arg.Substring("-s:language:".Length);
            }
            Globals.LanguageChanged(language);

            // The page reads Globals.InitFilePath when it is created, so the window comes last.
            new MainWindow().Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            AppSettings.Instance.Save();
            base.OnExit(e);
        }
    }
}
