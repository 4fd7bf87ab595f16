namespace renveDor.Properties {
    
    
    /// <summary>
    /// Eigenschaftswerte für Einstellungen.
    ///
    ///DINGE, DIE IN DIESER KLASSE ZU TUN SIND
    ///  Um neue Einstellungen hinzuzufügen:
    ///-----------------------------------------------------------------------------
    /// 1. Wechseln Sie im Einstellungsdesignen zur Registerkarte "Einstellungen".
    /// 2. Geben Sie im Feld "Name" einen Namen für die neue Einstellung ein.
    /// 3. Wählen Sie im Feld "Typ" einen Datentyp für die Einstellung aus.
    /// 4. Geben Sie im Feld "Wert" den Wert an, der beim ersten Start der Anwendung
    ///    verwendet werden soll.
    /// 5. Klicken Sie auf "Speichern", um die Änderungen zu speichern.
    ///
    ///  Um auf die Einstellung mit dem Programmcode zuzugreifen:
    ///-----------------------------------------------------------------------------
    /// Console.Write(renveDor.Properties.Settings.Default.Setting1);
    ///
    ///  Zum Verknüpfen der Einstellung mit einer bestimmten Eigenschaft:
    ///-----------------------------------------------------------------------------
    /// 1. Wählen Sie im Designer das Steuerelement aus, bei dem Sie eine Einstellung verwenden möchten.
    /// 2. Öffnen Sie "Eigenschaften anzeigen".
    /// 3. Wählen Sie unter "(Anwendungseinstellungen)" die Einstellung aus,
    ///    die verknüpft werden soll.
    /// 4. Klicken Sie auf den Pfeil neben der Einstellung, und wählen Sie
    ///    die gewünschte Verknüpfung aus.
    ///
    ///  Weitere Informationen zu Aktionen, die im Einstellungen-Designer vorgenommen werden
    ///  können, erhalten Sie hier:
    ///-----------------------------------------------------------------------------
    ///  *  http://go.microsoft.com/fwlink/?LinkId=102344 (Verwalten von Anwendungseinstellungen
    ///     in .NET)
    ///
    ///  *  http://go.microsoft.com/fwlink/?LinkId=101867 (Verschiedene Verweise)
    ///
    ///  *  http://go.microsoft.com/fwlink/?LinkId=100345 (Prüfen von Anwendungseinstellungen
    ///     auf Basis des Typs)
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
    }
}
