/*
 * Caches the catalogues that blank and milling selection dialogs filter by: materials, blank
 * geometries, colors, blank types, part types, machine tools and tool types. Each Initialize
 * method loads and, for most lists, sorts one catalogue into a private array. The ID lookups and
 * array getters read only those arrays, so they return null until the matching Initialize method
 * has run. On top of the caches it builds a minimum-height filter list from the model's parts and
 * blank, narrows blank types by material and color, and gathers mill strategy profiles for a part
 * type, material and machine tool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Sylenix.Dental;
using valneVex;
using valneVex.AppLogic;

namespace qualaRen.AppLogic
{
	public class FilterOperations
	{

		/// <summary>
		/// Set once in the constructor; the set loaders, CalculateHeight and
		/// BuildMinHeightFilterList read parts and the current blank through it.
		/// </summary>
		DomainModel mModel;

        /// <summary>
        /// Each cache below stays null until its Initialize method assigns it.
        /// </summary>
        Material[] mMaterials;
        /// <summary>
        /// Loaded on first read of GetMaterialsValidForSelection and kept apart from mMaterials,
        /// which holds every material.
        /// </summary>
        Material[] mMaterialsValidForSelection;
        BlankGeometry[] mGeometries;
        Color[] mColors;
        BlankType[] mBlankTypes;
        IPartType[] mPartTypes;
        Machinetool[] mMachinetools;

        EnumItem[] mToolTypes;

        public FilterOperations(DomainModel _model)
		{
			mModel = _model;
		}

        /// <summary>
        /// Array.Sort orders the materials through their own IComparable implementation, so the
        /// order GetMaterials returns depends on that comparison.
        /// </summary>
        public void InitializeMaterials()
        {
            MaterialSet set = new MaterialSet();
            if (set != null)
            {
                mMaterials = set.GetAll();
                Array.Sort(mMaterials);
            }
        }

        public void InitializeBlankGeometries()
        {
            BlankGeometrySet set = new BlankGeometrySet();
            if (set != null)
            {
                mGeometries = set.GetAll(mModel);
                Array.Sort(mGeometries);
            }
        }

        public void InitializeColors()
        {
            ColorSet set = new ColorSet();
            if (set != null)
                mColors = set.GetAll(mModel);
        }
        public void InitializeBlankTypes()
        {
            BlankTypeSet set = new BlankTypeSet();
            if (set != null)
            {
                mBlankTypes = set.GetAll(mModel);
                Array.Sort(mBlankTypes);
            }
        }
        public void InitializePartTypes()
        {
            UserPartTypeSet set = new UserPartTypeSet();
            // This list comes back already sorted from the set, so it is not sorted again here.
            mPartTypes = set.GetAllTypesSorted();
        }
        public void InitializeMachinetools()
        {
            mMachinetools = MachinetoolSet.GetMachinetools();
        }
        public void InitializeMillStrategies()
        {
            return;
        }
        public void InitializeToolTypes()
        {
            // The tool types are the enum items that a fresh Tool reports for its "type" property,
            // copied into a new array of the same length.
            PropertyInfo pi = new Tool().GetInfo("type");
            mToolTypes = new EnumItem[pi.EnumItems.Length];
            for (int i = 0; i < pi.EnumItems.Length; i++)
            {
                mToolTypes[i] = pi.EnumItems[i];
            }
        }

        /// <summary>
        /// Linear search that returns the first material whose ID equals id. It returns null when
        /// nothing matches or when InitializeMaterials has not run. GetGeometry, GetColor,
        /// GetBlankType, GetPartType and GetMachineTool search their own caches the same way.
        /// </summary>
        public Material GetMaterial(string id)
        {
            if (mMaterials != null)
            {
                foreach (Material mat in mMaterials)
                {
                    if (mat.ID == id)
                        return mat;
                }
            }
            return null;
        }

        public Material[] GetMaterials()
        {
            return mMaterials;
        }

        /// <summary>
        /// Loaded and sorted on the first read, then cached. Later reads return the same array and
        /// never reload it.
        /// </summary>
        public Material[] GetMaterialsValidForSelection
        {
            get
            {
                if (mMaterialsValidForSelection == null)
                {
                    MaterialSet set = new MaterialSet();
                    if (set != null)
                    {
                        mMaterialsValidForSelection = set.GetAllValidForSelection();
                        Array.Sort(mMaterialsValidForSelection);
                    }
                }
                return mMaterialsValidForSelection;
            }
        }

        /// <summary>
        /// Compares by ID, not by reference, so another Material instance with the same ID also
        /// counts as valid. A null argument or an empty or null valid list gives false.
        /// </summary>
        public bool IsMaterialValidForSelection(Material matToAsk)
        {
            if (matToAsk == null)
                return false;
        
            Material[] yes = GetMaterialsValidForSelection;
            if (yes != null && yes.Length > 0)
            {
                foreach (Material m in yes)
                {
                    if (m != null)
                    {
                        if (m.ID == matToAsk.ID)
                            return true;
                    }
                }
            }
            return false;
        }

        public BlankGeometry GetGeometry(string id)
        {
            if (mGeometries != null)
            {
                foreach (BlankGeometry geo in mGeometries)
                {
                    if (geo.ID == id)
                        return geo;
                }
            }
            return null;
        }

        public BlankGeometry[] GetGeometries()
        {
            return mGeometries;
        }

        /// <summary>
        /// Succeeds only when the string holds at least two space-separated words and the first one
        /// parses as a double. For example, "12.5 - unscaled" sets 12.5 and returns true, "12.5"
        /// alone returns false and leaves the ref value unchanged, and "abc mm" sets 0 and returns
        /// false. This matches the labels built by BuildMinHeightFilterList, which start with the
        /// number followed by a space.
        /// </summary>
        public bool GetMinHeight(string selectedString, ref double minBlankHeight)
        {
            Char[] sep = new Char[] { ' ' };
            string[] words = selectedString.Split(sep);
            string num = " ";
            if (words.Length > 0)
                num = words[0];

            if (words.Length > 1)
            {
                try
                {
                    minBlankHeight = Double.Parse(num);
                    return true;
                }
                catch
                {
                    minBlankHeight = 0;
                    return false;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Returns two entries. The first is the "none" entry with value "". The second has value
        /// "1" and a label made of the formatted height plus a scaled or unscaled suffix, which
        /// GetMinHeight can parse back.
        /// </summary>
        public ArrayList BuildMinHeightFilterList(Material intendedMaterial)
        {
            string itemNone = MultiLanguageUtil.TranslateStringID("General_Filter_None", "-");
            ArrayList minHList = new ArrayList();
            minHList.Add(new PropertyGridPanelFiltering.enumItem(itemNone, "", true));
                                
            string extension;
            if (intendedMaterial != null && intendedMaterial.ScalingRequired)
            {
                extension = " - " + MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_ScaledCurrent", "scaled from current") + " " + intendedMaterial.Name;
            }
            else
            {
                extension = " - " + MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_UnScaled", "unscaled");
            }

            // CalculateHeight returns the parts' Z extent divided by the current blank's ScalingZ.
            double defaultHeight = CalculateHeight();
            double adjustedHeight = defaultHeight;

            if (mModel.GetBlank() != null)
            {
                if (intendedMaterial != null && intendedMaterial.ScalingRequired)
                {
                    // With a blank and a material that needs scaling, the height is multiplied
                    // back by the blank's Z scale. For example, a stored height of 10 with
                    // ScalingZ 1.2 is shown as 12.
                    adjustedHeight = defaultHeight * mModel.GetBlank().ScalingZ;
                }
                int numberOfDecimalDigits = Globals.NrDecimalDigits();
                // A zero height is formatted with no decimal places.
                if (adjustedHeight == 0)
                    numberOfDecimalDigits = 0;
                extension = MultiLanguageUtil.FormatDecimalNumber(adjustedHeight, numberOfDecimalDigits) + extension;
                PropertyGridPanelFiltering.enumItem defItem= new PropertyGridPanelFiltering.enumItem(extension, "1", true);
                minHList.Add(defItem);
            }
            else
            {
                if (intendedMaterial != null && intendedMaterial.ScalingRequired)
                {
                    // With no blank present, the material's default Z scale is used in place of a
                    // blank's scale.
                    adjustedHeight = defaultHeight * intendedMaterial.DefaultScaleZ;
                }
                int numberOfDecimalDigits = Globals.NrDecimalDigits();
                if (adjustedHeight == 0)
                    numberOfDecimalDigits = 0;
                extension = MultiLanguageUtil.FormatDecimalNumber(adjustedHeight, numberOfDecimalDigits) + extension;
                PropertyGridPanelFiltering.enumItem noBlankItem = new PropertyGridPanelFiltering.enumItem(extension, "1", true);
                minHList.Add(noBlankItem);
            }
            return minHList;
        }

        /// <summary>
        /// Measures the Z span of every non-null part that is not persistent and expresses it in
        /// unscaled units.
        /// </summary>
        protected double CalculateHeight()
        {
            // Starting values that any real bounding box is expected to pass. When no part
            // qualifies they remain, so the difference is -20000.
            double smallestZ = 10000;
            double biggestZ = -10000;
            NestedPart[] mParts = mModel.GetParts();
            if (mParts != null)
            {
                foreach (NestedPart p in mParts)
                {
                    if (p != null)
                    {
                        if (!p.IsPersistent() && p != null)
                        {
                            Sylenix.Geo.BoundingBox3d pb = p.BoundingBox;
                            if (pb.Maximum.Z > biggestZ)
                                biggestZ = pb.Maximum.Z;
                            if (pb.Minimum.Z < smallestZ)
                                smallestZ = pb.Minimum.Z;
                        }
                    }
                }
            }
            // A negative or zero span, including the case where no part qualified, ends up as 0.
            double height = biggestZ - smallestZ;
            if (height > 0)
            {
                Blank bl = mModel.GetBlank();
                if (bl != null)
                {
                    double scale = bl.ScalingZ;
                    // For example, parts ranging from Z 2 to Z 14 give a span of 12, and a blank
                    // ScalingZ of 1.2 turns that into 10.
                    height /= scale;
                }
            }
            if (height > 0)
                return height;
            else
                return 0;
        }
        public Color GetColor(string id)
        {
            if (mColors != null)
            {
                foreach (Color c in mColors)
                {
                    if (c.ID == id)
                        return c;
                }
            }
            return null;
        }

        public Color[] GetColors()
        {
            return mColors;
        }

        public BlankType GetBlankType(string id)
        {
            if (mBlankTypes != null)
            {
                foreach (BlankType bt in mBlankTypes)
                {
                    if (bt.ID == id)
                        return bt;
                }
            }
            return null;
        }

        public BlankType[] GetBlankTypes()
        {
            return mBlankTypes;
        }

        public IPartType GetPartType(string id)
        {
            if (mPartTypes != null)
            {
                foreach (IPartType pt in mPartTypes)
                {
                    if (pt.IdentifierString == id)
                        return pt;
                }
            }
            return null;
        }

        public IPartType[] GetPartTypes()
        {
            return mPartTypes;
        }

        public Machinetool GetMachineTool(string id)
        {
            if (mMachinetools != null)
            {
                foreach (Machinetool mt in mMachinetools)
                {
                    if (mt.ID == id)
                        return mt;
                }
            }
            return null;
        }

        public Machinetool[] GetMachinetools()
        {
            return mMachinetools;
        }

        /// <summary>
        /// A null material or color puts no restriction on that attribute. A blank type must match
        /// the ID of every argument that is given.
        /// </summary>
        public BlankType[] GetBlankTypesFiltered(Material _material, Color _color)
        {
            ArrayList btList = new ArrayList();
            
            if (mBlankTypes != null)
            {
                foreach (BlankType bt in mBlankTypes)
                {
                    bool further = true;

                    if (_material != null && bt.Mat.ID != _material.ID)
                    {
                        further = false;
                    }

                    if (_color != null && bt.TopColor.ID != _color.ID)
                    {
                        further = false;
                    }

                    if (further)
                    {
                        btList.Add(bt);
                    }
                }
            }

            // Returns null rather than an empty array when no blank type passes, or when the cache
            // is not loaded.
            BlankType[] _blankTypes = null;
            if (btList.Count > 0)
            {
                _blankTypes = new BlankType[btList.Count];
                for (int i = 0; i < btList.Count; i++)
                    _blankTypes[i] = btList[i] as BlankType;
            }

            return _blankTypes;
        }

        /// <summary>
        /// Unlike GetBlankTypesFiltered, this returns an empty list, never null, when nothing
        /// matches.
        /// </summary>
        public ArrayList GetBlankTypesFilteredIDs(Material _material, Color _color)
        {
            ArrayList ids = new ArrayList();

            BlankType[] allBlankTypes = GetBlankTypesFiltered(_material, _color);
            
            if (allBlankTypes != null)
            {
                foreach (BlankType bt in allBlankTypes)
                {
                    ids.Add(bt.ID);
                }
            }

            return ids;
        }

        /// <summary>
        /// Collects profiles from up to two MillStrategyProfileSet queries, drops null entries, and
        /// sorts the combined list with the profiles' default comparer.
        /// </summary>
        public static List<MillStrategyProfile> GetValidMillStrategies(IPartType parttype, Material material, Machinetool machinetool)
        {
            List<MillStrategyProfile> stratList = new List<MillStrategyProfile>();

            MillStrategyProfileSet profileSet = new MillStrategyProfileSet();
           
            // without taking a machinetool we want to get all machinetool independent profiles and
            // those profiles that are specific
            bool multipleMachinesPossible      
                = hyperDENT.cl("multiMachines");

            // The flag passed to the first query is true only when a machine tool is given and the
            // "multiMachines" value is true. In every other case it is false. That first query
            // always receives null as its machine tool.
            bool ignoreMachinetool
                = (machinetool == null) ? false : multipleMachinesPossible;

            MillStrategyProfile[] stratsToCalcNormal = profileSet.GetAll(parttype, material, ignoreMachinetool, null);
            MillStrategyProfile[] stratsToCalcMachineSpecific = null;

            // the specific ones ( only if there is multimachines possible)
            if (machinetool != null)
            {
                if (multipleMachinesPossible)
                {
                    // The second query runs only with a machine tool and the "multiMachines" value
                    // true, and its results are added after the first query's.
                    stratsToCalcMachineSpecific = profileSet.GetAll(parttype, material, true, machinetool);
                }
            }

            if (stratsToCalcNormal != null)
            {
                foreach (MillStrategyProfile mstrat in stratsToCalcNormal)
                {
                    if (mstrat != null)
                    {
                        stratList.Add(mstrat);
                    }
                }
            }

            if (stratsToCalcMachineSpecific != null)
            {
                foreach (MillStrategyProfile mstrat in stratsToCalcMachineSpecific)
                {
                    if (mstrat != null)
                    {
                        stratList.Add(mstrat);
                    }
                }
            }
            stratList.Sort();
            return stratList;
        }

        public EnumItem[] GetToolTypes()
        {
            return mToolTypes;
        }
    }
}
