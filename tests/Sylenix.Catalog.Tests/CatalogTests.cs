/*
 * Tests the catalogues of the configuration database: materials, blank geometries, colours, blank
 * types and the sets built on them, scale codes, the licence gate, and export and import of
 * entries. UseDatabase switches the process-wide "configdbpath" setting. Catalogue sets created
 * after the switch read the database in that folder, so a test sees only that folder's entries.
 * NewBlankType builds a blank type together with its material, disc and colour, and the save,
 * scale and export tests reuse it.
 */
using System;
using System.IO;
using Sylenix.Dental;
using Sylenix.Utils;
using Xunit;

namespace Sylenix.Catalog.Tests
{
    /// <summary>
    /// The catalogues of the configuration database. Every test works on a database folder of
    /// its own (the setting "configdbpath"); the settings file goes to a temporary folder.
    /// </summary>
    public class CatalogTests
    {
        /// <summary>
        /// Runs once, before the class is first used. SettingsFolder is static, so the redirect
        /// also holds for any later code in the same process.
        /// </summary>
        static CatalogTests()
        {
            PersistentProperties.SettingsFolder = NewFolder();
        }

        private static string NewFolder()
        {
            // The GUID in "N" form gives each call a distinct folder, so tests never see each
            // other's files.
            string folder = Path.Combine(Path.GetTempPath(), "CatalogTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static string UseDatabase(string folder)
        {
            // Only the setting changes; sets created afterwards load from this folder. The folder
            // is returned so a caller can switch back to it later.
            AppGlobals.Instance().SetValue("configdbpath", folder);
            return folder;
        }

        /// <summary>
        /// The shipped database, beside the test's bin folder at the root of the tree.
        /// </summary>
        private static string ShippedDatabase()
        {
            string dir = Path.GetDirectoryName(typeof(CatalogTests).Assembly.Location);
            // Walks up from the assembly folder until a folder holds
            // config/Database/Materials.xml. TrimEnd matters because GetDirectoryName of a path
            // ending in a separator returns the same folder without the separator, instead of its
            // parent.
            while (dir != null && !File.Exists(Path.Combine(dir, "config", "Database", "Materials.xml")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return Path.Combine(dir, "config", "Database");
        }

        private static BlankType NewBlankType(out Material material)
        {
            // The defaults 1.2, 1.21 and 1.22 differ so that the checks can tell X, Y and Z apart;
            // the reload check shows that true sets ScalingRequired. The synonym and the external
            // code "ZR" are checked after the reload and by the external-code lookup.
            material = new MaterialSet().CreateNewMaterial("Zr", true, 1.2, 1.21, 1.22);
            material.AddSynonym("Zirconia");
            material.ExternalCode = "ZR";
            BlankGeometry disc = new BlankGeometrySet().CreateNewDisc("Disc", 98.5, 14.0);
            ColorSet colors = new ColorSet();
            colors.CreateDefaultColorSet();
            // The first colour of the default set, "White" in the reload check, is passed for both
            // colour arguments of the blank type.
            Color white = colors.GetAll()[0];
            BlankType type = new BlankTypeSet().CreateNewBlankType("Zr white", material, disc, white, white, 0.5);
            type.ExternalCode = "ZRW";
            return type;
        }

        [Fact]
        public void EntriesSaved_ComeBackFromTheFilesWithTheirReferences()
        {
            // Each catalogue is saved on its own. The blank type's file refers to its material,
            // geometry and colour, so all four files must be written for the reload to resolve
            // those references.
            string db = UseDatabase(NewFolder());
            Material material;
            BlankType type = NewBlankType(out material);
            new MaterialSet().SaveAll();
            new BlankGeometrySet().SaveAll();
            new ColorSet().SaveAll();
            new BlankTypeSet().SaveAll();

            // Another database, then this one again: every catalogue is read from its file.
            UseDatabase(NewFolder());
            Assert.Empty(new MaterialSet().GetAll());
            Assert.Empty(new BlankGeometrySet().GetAll(null));
            Assert.Empty(new ColorSet().GetAll());
            Assert.Empty(new BlankTypeSet().GetAll());
            UseDatabase(db);

            // The entry is found by ID, not by position. NotSame shows that it was built from the
            // files and is not the object created above.
            BlankType back = Array.Find(new BlankTypeSet().GetAll(), t => t.ID == type.ID);
            Assert.NotSame(type, back);
            Assert.Equal("Zr white", back.Name);
            Assert.Equal("ZRW", back.ExternalCode);
            Assert.Equal(0.5, back.Transparency);
            Assert.Equal("Zr", back.Mat.Name);
            Assert.Equal(1.21, back.Mat.DefaultScaleY);
            Assert.True(back.Mat.ScalingRequired);
            Assert.Equal(new[] { "Zirconia" }, back.Mat.GetSynonyms());
            Assert.Equal(BlankGeometryType.Disc, back.Geom.Type);
            Assert.Equal(98.5, back.Geom.Diameter);
            Assert.Equal("White", back.TopColor.Name);
            // An external code in a different case and with a "*1.25" factor still resolves to the
            // same reloaded material instance.
            Assert.Same(back.Mat, new MaterialSet().GetMaterialFromExternalCode("zr*1.25"));
        }

        [Fact]
        public void LicenceGate_RefusesEveryFeatureWithTheCodeMeterStandIn()
        {
            LocString why;
            // No feature is granted here. The overload with a reason names the feature in its
            // text, and refreshLC(null) changes nothing. clWarning then gives null rather than a
            // message.
            Assert.False(hyperDENT.cl("hyperDENT"));
            Assert.False(hyperDENT.cl("multiMachines", out why));
            Assert.Contains("multiMachines", why.GetString());
            Assert.False(hyperDENT.HasModuleAccess("screwchannels"));
            hyperDENT.refreshLC(null);
            Assert.False(hyperDENT.cl("hyperDENTCommercial"));
            Assert.Null(hyperDENT.clWarning());
        }

        [Fact]
        public void BlankScaleFactors_GoThroughScaleCodesAndBack()
        {
            UseDatabase(NewFolder());
            Material material;
            BlankType type = NewBlankType(out material);

            // A new blank takes the material's defaults, so ScalingZ is the 1.22 given in
            // NewBlankType.
            Blank blank = new Blank(type, "B1");
            Assert.Equal(1.22, blank.ScalingZ);

            double code = 1.23456;
            // Code 1.23456 becomes a factor, and that factor converts back to a code rounded to
            // four decimals, 1.2346.
            blank.SetScaleFactors(ScaleCodeManager.ScaleCodeToScaleFactor(code), 1.0, 1.0);
            Assert.Equal(1.2346, ScaleCodeManager.ScaleFactorToScaleCode(blank.ScalingX));
            // Converting code 9.0 must give exactly ScaleCodeMax().
            Assert.Equal(ScaleCodeManager.ScaleCodeMax(), ScaleCodeManager.ScaleCodeToScaleFactor(9.0));

            // A blank code carries one factor (uniform) or three; without one the material's
            // defaults apply.
            Assert.Equal(1.25, Blank.ScaleFactorYFromBlankCodes("ZRW*1.25", "B1"));
            // With three factors the third one is Z, so "1.1*1.2*1.3" gives 1.3.
            Assert.Equal(1.3, Blank.ScaleFactorZFromBlankCodes("ZRW*1.1*1.2*1.3", "B1"));
            // With no factor the material default applies: X of "ZRW" is the 1.2 given for "Zr".
            Assert.Equal(1.2, Blank.ScaleFactorXFromBlankCodes("ZRW", "B1"));
            // An external code that matches no blank type gives 1.0, not any material's default.
            Assert.Equal(1.0, Blank.ScaleFactorXFromBlankCodes("unknown", "B1"));
        }

        [Fact]
        public void ShippedDatabase_LoadsEveryCatalogue()
        {
            // The database is read where it lies in the source tree, so these checks depend on the
            // shipped content.
            UseDatabase(ShippedDatabase());

            // The first material is taken to be the one the shipped entries use. The Assert.Same
            // below requires the first blank type to hold this very instance, so the catalogues
            // share their loaded objects.
            Material zr = new MaterialSet().GetAll()[0];
            Assert.NotEmpty(new ColorSet().GetAll());
            Assert.NotEmpty(new BlankGeometrySet().GetAll(null));
            Assert.NotEmpty(new ToolHolderSet().GetAll(null));
            Assert.NotEmpty(new ToolSet().GetAll());
            Assert.NotEmpty(new ConnectorProfileSet().GetAll(zr));
            Assert.NotNull(new ConnectorProfileSet().GetDefaultConnectorProfile());
            Assert.NotNull(new SinterPinProfileSet().GetDefaultSinterPinProfile());
            Assert.NotEmpty(new PartInformationSet().GetAll());
            Assert.NotEmpty(LSMachineTypeSet.GetAll());

            BlankType type = new BlankTypeSet().GetAll()[0];
            Assert.Same(zr, type.Mat);
            Assert.NotNull(type.Geom);
            Assert.NotNull(type.TopColor);
            Assert.NotNull(new ToolSet().GetAll()[0].ToolHldr);

            Machinetool machine = MachinetoolSet.GetMachinetools()[0];
            // The first fixture type must be a default for the first machine together with this
            // blank geometry.
            Assert.True(FixtureTypeSet.IsADefault(machine, type.Geom, FixtureTypeSet.GetAll()[0]));

            // The part template gives a strategy with jobs; the shipped profile serves crowns of
            // its material on every machine, and no other material.
            MillStrategy strategy = new MillStrategy(MillTemplateType.PartTypeDependent(PartType.Crown()));
            Assert.True(strategy.IsValid());
            Assert.NotEmpty(strategy.GetJobs());
            MillStrategyProfileSet profiles = new MillStrategyProfileSet();
            // A query with a null machine returns exactly one crown profile for this material, and
            // IsADefault confirms it as the default for the crown template.
            MillStrategyProfile crown = Assert.Single(profiles.GetAll(PartType.Crown(), zr, true, null));
            Assert.True(profiles.IsADefault(MillTemplateType.PartTypeDependent(PartType.Crown()), zr, null, crown));
            // The same query made for the actual first machine returns none, and so does a new
            // Material with false.
            Assert.Empty(profiles.GetAll(PartType.Crown(), zr, true, machine));
            Assert.Empty(profiles.GetAll(PartType.Crown(), new Material(), false, null));
            Assert.True(MillStrategyProfileSet.TryDecryptDatabase());
        }

        [Fact]
        public void ExportedBlankType_ImportsIntoAnotherDatabaseWithItsMaterial()
        {
            UseDatabase(NewFolder());
            Material material;
            BlankType type = NewBlankType(out material);
            string file = Path.Combine(NewFolder(), "settings.hddbexp");
            // Only the blank type is exported. The import count below shows that the entries it
            // refers to are written with it.
            HDDBExport export = new HDDBExport();
            export.OpenFile(file, true);
            export.ExportObject(type);
            export.CloseFile();
            Assert.False(HDDBExport.IsFileEncrypted(file));

            UseDatabase(NewFolder());
            HDDBImport import = new HDDBImport(file);
            import.ImportObjects(false, false);
            // Four objects come in: the blank type and what it refers to. Each one is new in the
            // empty database, and index 3 is checked for this.
            Assert.Equal(4u, import.NrOfImportedObjects());
            Assert.Equal(ImportStatus.NewObject, import.ImportedStatusAt(3));
            BlankType imported = new BlankTypeSet().GetAll()[0];
            Assert.Equal("Zr", imported.Mat.Name);
            Assert.Equal(98.5, imported.Geom.Diameter);

            // Again: identical entries stay; a changed one is replaced only when asked.
            imported.Mat.ScalingRequired = false;
            import = new HDDBImport(file);
            import.ImportObjects(false, false);
            // Index 0 is the object whose difference comes from the material change above, so it
            // holds the material. Index 3 is unchanged and reports identical.
            Assert.Equal(ImportStatus.ExistingDifferent, import.ImportedStatusAt(0));
            Assert.Equal(ImportStatus.ExistingIdentical, import.ImportedStatusAt(3));
            import.ImportObjects(true);
            // ImportObjects(true) replaces the differing material, so ScalingRequired is true
            // again, as in the file.
            Assert.Equal(ImportStatus.ExistingUpdated, import.ImportedStatusAt(0));
            Assert.True(new MaterialSet().GetAll()[0].ScalingRequired);
        }
    }
}
