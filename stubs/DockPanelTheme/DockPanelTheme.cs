// Stand-in for the DockPanelSuite theme packages (not served by NuGet). DockPanelSuite 3.x shows a
// DockContent only when DockPanel.Theme is set to a theme other than its internal DefaultTheme;
// this theme takes over the window factories and the skin of that DefaultTheme, so docked content
// looks as it does without themes.
using System;
using System.Reflection;
using WeifenLuo.WinFormsUI.Docking;

namespace DockPanelTheme
{
    public class PlainDockPanelTheme : ThemeBase
    {
        public PlainDockPanelTheme()
        {
            Type defaultThemeType = typeof(ThemeBase).Assembly.GetType("WeifenLuo.WinFormsUI.Docking.DefaultTheme", true);
            ThemeBase defaultTheme = (ThemeBase)Activator.CreateInstance(defaultThemeType, true);
            foreach (PropertyInfo property in typeof(DockPanelExtender).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.CanWrite && property.GetSetMethod() != null)
                    property.SetValue(Extender, property.GetValue(defaultTheme.Extender, null), null);
            }
            Skin = defaultTheme.Skin;
        }
    }
}
