/*
 * Scans a calculation root folder two directory levels deep and turns each second-level folder
 * that holds a calculationInfo.xml into a CalculationInstance. A folder is returned only if the
 * caller does not already hold it and, while the age filter is on, only if it is younger than a
 * configured number of hours. ReadCalculations drives the scan and gathers folder-level errors
 * into one report that is shown at the end. ReadCalculationFromDateDirectory builds each instance
 * from ReadCalculationInfo (the XML content) and GetProjectCalculationSketch (the image). The
 * static Get* helpers fall back to empty or zero values, so malformed entries still yield objects
 * rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;

using InfoBox;

using landaRex;

using valneVex;
using qualaRen.AppLogic;
using qualaRen.Commands;
using Sylenix;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Utils;

namespace fmHDCalcMerge.DataModels
{
    public class CalculationReader
    {
        /// <summary>
        /// Returns the newly found calculations, or null when the root folder is missing,
        /// unreadable or cannot be listed. Folders already present in currentCalcs are neither
        /// re-read nor returned, so the caller must merge the result into its own list itself.
        /// </summary>
        public static List<CalculationInstance> ReadCalculations( List<CalculationInstance> currentCalcs)
        {
            // Errors from the whole scan are collected here and shown together in one message box
            // by the finally block, instead of one box per bad folder.
            StringBuilder reportBuilder = new StringBuilder();
            List<CalculationInstance> calcInstances = new List<CalculationInstance>();

            // The age filter is on by default with a limit of 96 hours; the two settings read
            // below can replace either value.
            bool applyTimeSpanFilter = true;
            int timeSpanFilterValue = 48 * 2;

            if (AppGlobalsCalcMerge.Instance() != null)
            {
                if (AppGlobalsCalcMerge.Instance().GetValue("calcdatafilter") != null)
                {
                    // The stored settings are cast directly, so they must have been stored as a
                    // bool and an int.
                    applyTimeSpanFilter = (bool)AppGlobalsCalcMerge.Instance().GetValue("calcdatafilter");
                }

                if (AppGlobalsCalcMerge.Instance().GetValue("calcdatafiltertimespan") != null)
                {
                    timeSpanFilterValue = (int)AppGlobalsCalcMerge.Instance().GetValue("calcdatafiltertimespan");
                }
            }

            try
            {
                // read calculation data
                string dataPath = string.Empty;
                // If no path is configured, dataPath stays empty, Directory.Exists returns false
                // for it, and the "not found" message is reported.
                if ((AppGlobals.Instance() != null) &&
                    (AppGlobals.Instance().GetValue("calculationpath") != null))
                {
                    dataPath = AppGlobals.Instance().GetValue("calculationpath") as string;
                }

                if (!Directory.Exists(dataPath))
                {
                    LocString errorStr = new LocString("Msg_EDirNotFound",
                                                       string.Format("Directory [Dir] not found!"));
                    errorStr.InsertParameter("Dir", dataPath);
                    reportBuilder.AppendLine(errorStr.GetString());
                    // Returning null here differs from returning an empty list: null means the
                    // root itself failed, while an empty list means the root was scanned and
                    // nothing new qualified.
                    return null;
                }
                if (!PathUtil.HasFolderReadPermission(dataPath))
                {
                    LocString errorStr = new LocString("Msg_EDirNotReadable",
                                                       string.Format("Directory [Dir] not readable!"));
                    errorStr.InsertParameter("Dir", dataPath);
                    reportBuilder.AppendLine(errorStr.GetString());
                    return null;
                }

                string[] yearDirs = null;
                try
                {
                    // Only the direct subfolders of the root are taken as the first level; files
                    // lying in the root are ignored.
                    yearDirs = Directory.GetDirectories(dataPath);
                }
                catch(Exception ex)
                {
                    reportBuilder.AppendLine(ex.Message);
                    return null;
                }
                if (yearDirs != null &&
                    yearDirs.Length > 0)
                {
                    foreach (string yearDir in yearDirs)
                    {
                        if (yearDir != null &&
                            !yearDir.Equals(string.Empty))
                        {
                            string[] monthDirs = null;
                            try
                            {
                                monthDirs = Directory.GetDirectories(yearDir);
                            }
                            catch (Exception ex)
                            {
                                reportBuilder.AppendLine(ex.Message);
                                // A first-level folder that cannot be listed is reported and
                                // skipped, and the scan continues with the next one.
                                continue;
                            }
                            if (monthDirs != null &&
                                monthDirs.Length > 0)
                            {
                                foreach (string monthDir in monthDirs)
                                {
                                    // The duplicate check compares the full path string exactly,
                                    // so it matches only if the path has the same form that
                                    // Directory.GetDirectories produced when the known instance
                                    // was read.
                                    if (monthDir != null && 
                                        !monthDir.Equals(string.Empty) &&
                                        !CalcsContainsDirectory(monthDir, currentCalcs))
                                    {
                                        CalculationInstance calcInstance = null;
                                        try
                                        {
                                            // showErrors is false, so a missing info file is
                                            // skipped silently; unreadable files, invalid XML and
                                            // a missing root node still raise their own message
                                            // boxes inside the reader.
                                            calcInstance = ReadCalculationFromDateDirectory(monthDir, false);
                                        }
                                        catch (Exception ex)
                                        {
                                            reportBuilder.AppendLine(ex.Message);
                                            continue;
                                        }
                                        // A null result means the folder is not a usable
                                        // calculation (no info file or a failed read) and is
                                        // skipped without a report entry.
                                        if (calcInstance != null)
                                        {
                                            if (applyTimeSpanFilter)
                                            {
                                                // TimeStamp is the last write time of
                                                // calculationInfo.xml. With the default limit of 96,
                                                // a file written 100 hours ago is dropped, while one
                                                // written 95 hours ago is kept.
                                                TimeSpan timeSpan = DateTime.Now - calcInstance.TimeStamp;
                                                if (timeSpan.TotalHours >= timeSpanFilterValue)
                                                {
                                                    continue;
                                                }
                                            }
                                            calcInstances.Add(calcInstance);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //we dont have an exception handler - show always a message of issue is existing
            finally
            {
                // This also runs on the early null returns above, so a root-folder error is still
                // shown before the method exits.
                if (reportBuilder != null && reportBuilder.Length > 0)
                {
                    valneVex.Globals.ShowMessageBox(reportBuilder.ToString(), Globals.TranslatedAppName, 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return calcInstances;
        }

        /// <summary>
        /// Builds one instance from a single calculation folder, or returns null when the folder is
        /// unreadable or its info file cannot be read. The unreadable-folder message is shown
        /// whatever showErrors says.
        /// </summary>
        public static CalculationInstance ReadCalculationFromDateDirectory(string dateCalcDir, bool showErrors)
        {
            if (!PathUtil.HasFolderReadPermission(dateCalcDir))
            {
                LocString errorStr = new LocString("Msg_EDirNotReadable",
                                                   string.Format("Directory [Dir] not readable!"));
                errorStr.InsertParameter("Dir", dateCalcDir);
                valneVex.Globals.ShowMessageBox(errorStr.GetString(), Globals.TranslatedAppName, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            CalculationInstance calcInstance = new CalculationInstance();
            // The XML content is read first so that the sketch and the directory are only attached
            // to instances whose info file is valid.
            if (!ReadCalculationInfo(dateCalcDir, calcInstance, showErrors))
            {
                return null;
            }
            calcInstance.ProjectSketch = GetProjectCalculationSketch(dateCalcDir);
            // DateDirectory is the value CalcsContainsDirectory later compares against, so it must
            // stay the exact path string that was passed in.
            calcInstance.DateDirectory = dateCalcDir;
            return calcInstance;
        }

        /// <summary>
        /// Fills calcInst from calculationInfo.xml and returns true on success. showErrors only
        /// controls the message for a missing file; the messages for an unreadable file, invalid
        /// XML or a missing root are always shown.
        /// </summary>
        private static bool ReadCalculationInfo(string dateCalcDir, CalculationInstance calcInst, bool showErrors)
        {
            if (calcInst == null)
            {
                calcInst = new CalculationInstance();
            }
            string infoFilePath = Path.Combine(dateCalcDir, "calculationInfo.xml");
            if (!File.Exists(infoFilePath))
            {
                if (showErrors)
                {
                    LocString errorStr = new LocString("Msg_EInvalidXml", string.Format("File [File] is not a valid XML-file!"));
                    errorStr.InsertParameter("File", infoFilePath);
                    valneVex.Globals.ShowMessageBox(errorStr.GetString(), Globals.TranslatedAppName, InformationBoxButtons.OKCancel, InformationBoxIcon.Asterisk);
                }
                return false;
            }
            if (!PathUtil.HasFileReadPermission(infoFilePath))
            {
                LocString errorStr = new LocString("Msg_EFileNotReadable",
                                                   string.Format("File [File] not readable!"));
                errorStr.InsertParameter("File", infoFilePath);
                valneVex.Globals.ShowMessageBox(errorStr.GetString(), Globals.TranslatedAppName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The timestamp comes from the file system rather than from the XML, and it is set
            // before parsing, so it is present even when the load later fails.
            calcInst.TimeStamp = File.GetLastWriteTime(infoFilePath);

            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(infoFilePath);
            }
            catch
            {
                LocString errorStr = new LocString("Msg_EInvalidXml", string.Format("File '{0}' is not a valid XML-file!", infoFilePath));
                errorStr.InsertParameter("File", infoFilePath);
                valneVex.Globals.ShowMessageBox(errorStr.GetString(), Globals.TranslatedAppName, InformationBoxButtons.OKCancel, InformationBoxIcon.Asterisk);
                return false;
            }

            // Top-level nodes without children are skipped, such as the XML declaration, and the
            // first node that has children is taken as the root element.
            XmlNode rootNode = document.FirstChild;
            while (rootNode != null && !rootNode.HasChildNodes) //discard header information
            {
                rootNode = rootNode.NextSibling;
            }
            // The root must have children; an empty root element is reported as a missing node
            // using its name, or with an empty name if none was found.
            if (rootNode == null ||
              !rootNode.HasChildNodes || rootNode.ChildNodes == null)
            {
                string nodeName = rootNode != null ? rootNode.Name : string.Empty;
                LocString errorStr = new LocString("Msg_ErrMissingXMLNode", string.Format("Missing XML node [Node]!", nodeName));
                errorStr.InsertParameter("Node", nodeName);
                valneVex.Globals.ShowMessageBox(errorStr.GetString(), Globals.TranslatedAppName, InformationBoxButtons.OKCancel, InformationBoxIcon.Asterisk);
                return false;
            }
            foreach (XmlNode childNode in rootNode.ChildNodes)
            {
                // Only element nodes are handled; comments, whitespace and text nodes at this
                // level are passed over.
                if (childNode != null &&
                    childNode.NodeType == XmlNodeType.Element &&
                    childNode.NodeType != XmlNodeType.Comment)
                {
                    // Names are matched case-sensitively, and unknown element names are ignored. A
                    // repeated machinetool, fixture or blank element replaces the earlier one,
                    // while the list sections add to what is already there.
                    switch (childNode.Name)
                    {
                        case "machinetool":
                            // The machinetool element contributes both its name attribute and its
                            // full inner text.
                            MachinetoolCalcInfo machinetoolCalcInfo =
                                new MachinetoolCalcInfo(
                                    GetAttribute(childNode, "name"), 
                                    GetValue(childNode));
                            calcInst.Machinetool = machinetoolCalcInfo;
                            break;
                        case "fixture":
                            FixtureCalcInfo fixtureCalcInfo =
                                new FixtureCalcInfo(
                                    GetAttribute(childNode, "name"));
                            calcInst.Fixture = fixtureCalcInfo;
                            break;
                        case "blank":
                            // Numeric blank attributes that are missing or unparseable become 0
                            // rather than an error.
                            BlankCalcInfo blankCalcInfo =
                                new BlankCalcInfo(
                                    GetAttribute(childNode, "name"),
                                    GetAttribute(childNode, "charge"),
                                    GetAttribute(childNode, "externalid"),
                                    GetAttribute(childNode, "typename"),
                                    GetAttribute(childNode, "geotypename"),
                                    GetAttribute(childNode, "materialname"),
                                    GetAttributeAsDouble(childNode, "height"),
                                    GetAttributeAsDouble(childNode, "toolpathlengthfactor"));
                            calcInst.Blank = blankCalcInfo;
                            break;
                        case "parts":
                            if (childNode != null && childNode.HasChildNodes &&
                                childNode.ChildNodes != null)
                            {
                                foreach (XmlNode partNode in childNode.ChildNodes)
                                {
                                    if (partNode != null &&
                                        partNode.NodeType == XmlNodeType.Element &&
                                        partNode.NodeType != XmlNodeType.Comment)
                                    {
                                        UserPartType userType = null;
                                        string elementType = GetAttribute(partNode, "elementtype");
                                        string constructionType = GetAttribute(partNode, "constructiontype");
                                        // A non-empty usertype attribute takes priority; it is
                                        // looked up by ID in a new UserPartTypeSet, and the
                                        // element and construction types are then not used.
                                        string uParType = GetAttribute(partNode, "usertype");
                                        if (!uParType.Equals(string.Empty))
                                        {
                                            UserPartTypeSet uParTypeSet = new UserPartTypeSet();
                                            userType = uParTypeSet.GetUserPartTypeByID(uParType);
                                        } 
                                        else
                                        {
                                            PartType[] pTypes = PartTypeSet.AllPartTypes();
                                            if (pTypes != null && pTypes.Length > 0)
                                            {
                                                // The fallback key joins the two attributes with an
                                                // underscore, e.g. elementtype "A" and
                                                // constructiontype "B" give "A_B"; if either
                                                // attribute is missing, the key becomes "A_" or
                                                // "_B".
                                                string baseIdentifier = elementType.ToString() + '_' + constructionType.ToString();
                                                foreach (PartType pType in pTypes)
                                                {
                                                    if (pType == null)
                                                    {
                                                        continue;
                                                    }
                                                    if (!pType.IdentifierString.Equals(baseIdentifier))
                                                    {
                                                        continue;
                                                    }
                                                    // The first built-in part type whose identifier
                                                    // matches exactly is wrapped as a user type; if none
                                                    // matches, userType stays null and the part is still
                                                    // added.
                                                    userType = new UserPartType(pType, pType.IdentifierString, pType.LocString);
                                                    break;
                                                }
                                            }
                                        }

                                        PartCalcInfo pCalcInfo =
                                            new PartCalcInfo(
                                                GetAttributeAsInteger(partNode, "index"),
                                                GetAttribute(partNode, "name"),
                                                userType,
                                                GetAttribute(partNode, "calcstatus").Equals("success")
                                                );
                                        calcInst.Parts.Add(pCalcInfo);
                                    }
                                }
                            }
                            break;
                        case "tools":
                            if (childNode != null && childNode.HasChildNodes &&
                                childNode.ChildNodes != null)
                            {
                                foreach (XmlNode toolNode in childNode.ChildNodes)
                                {
                                    if (toolNode != null &&
                                        toolNode.NodeType == XmlNodeType.Element &&
                                        toolNode.NodeType != XmlNodeType.Comment)
                                    {
                                        // Each tool keeps its index, numeric id and type, name and
                                        // radius. Missing numbers default to 0, so two tools that
                                        // both lack an index both end up with index 0.
                                        ToolCalcInfo tCalcInfo =
                                            new ToolCalcInfo(
                                                GetAttributeAsInteger(toolNode, "index"),
                                                GetAttributeAsInteger(toolNode, "id"),
                                                GetAttributeAsInteger(toolNode, "type"),
                                                GetAttribute(toolNode, "name"),
                                                GetAttributeAsDouble(toolNode, "radius")
                                            );
                                        calcInst.Tools.Add(tCalcInfo);
                                    }
                                }
                            }
                            break;
                        case "ncss":
                            if (childNode != null && childNode.HasChildNodes &&
                                childNode.ChildNodes != null)
                            {
                                foreach (XmlNode ncsNode in childNode.ChildNodes)
                                {
                                    if (ncsNode != null &&
                                        ncsNode.NodeType == XmlNodeType.Element &&
                                        ncsNode.NodeType != XmlNodeType.Comment)
                                    {
                                        // Each coordinate system is read as an origin point plus
                                        // three axis vectors; any unparseable value becomes the
                                        // default Point3d or Vector3d.
                                        NCSCalcInfo ncsCalcInfo =
                                            new NCSCalcInfo(
                                                GetAttributeAsInteger(ncsNode, "index"),
                                                GetAttributeAsPoint3d(ncsNode, "o"),
                                                GetAttributeAsVector3d(ncsNode, "x"),
                                                GetAttributeAsVector3d(ncsNode, "y"),
                                                GetAttributeAsVector3d(ncsNode, "z")
                                            );
                                        calcInst.NCSS.Add(ncsCalcInfo);
                                    }
                                }
                            }
                            break;
                        case "toolpaths":
                            if (childNode != null && childNode.HasChildNodes &&
                                childNode.ChildNodes != null)
                            {
                                foreach (XmlNode toolpathNode in childNode.ChildNodes)
                                {
                                    if (toolpathNode != null &&
                                        toolpathNode.NodeType == XmlNodeType.Element &&
                                        toolpathNode.NodeType != XmlNodeType.Comment)
                                    {
                                        // A toolpath refers to its part, tool and coordinate
                                        // system by integer indexes, and carries its own frame,
                                        // G0/G1 lengths and times, and the element's inner text.
                                        ToolpathCalcInfo tpCalcInfo =
                                            new ToolpathCalcInfo(
                                                GetAttributeAsInteger(toolpathNode, "partindex"),
                                                GetAttributeAsInteger(toolpathNode, "toolindex"),
                                                GetAttributeAsInteger(toolpathNode, "ncsindex"),
                                                GetAttributeAsInteger(toolpathNode, "frameid"),
                                                GetAttributeAsPoint3d(toolpathNode, "frame_o"),
                                                GetAttributeAsVector3d(toolpathNode, "frame_x"),
                                                GetAttributeAsVector3d(toolpathNode, "frame_y"),
                                                GetAttributeAsVector3d(toolpathNode, "frame_z"),
                                                GetAttributeAsDouble(toolpathNode, "G0Length"),
                                                GetAttributeAsDouble(toolpathNode, "G1Length"),
                                                GetAttributeAsTime(toolpathNode, "G0Time"),
                                                GetAttributeAsTime(toolpathNode, "G1Time"),
                                                GetValue(toolpathNode)
                                            );
                                        calcInst.Toolpaths.Add(tpCalcInfo);
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            // Reaching this point means the root was found; missing or malformed sections do not
            // make the read fail.
            return true;
        }

        /// <summary>
        /// Returns the stored project sketch image, or null if the file is absent or cannot be
        /// loaded, so a calculation without a sketch is still usable.
        /// </summary>
        private static Bitmap GetProjectCalculationSketch(string dateCalcDir)
        {
            string calcSketchPath = Path.Combine(dateCalcDir, CreateProjectSketchFile.FileName);
            if (!File.Exists(calcSketchPath))
            {
                return null;
            }
            try
            {
                return ObjectCache.GetBitmap(calcSketchPath, false);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the text of the first attribute whose name matches case-insensitively, or an
        /// empty string if there is none. Callers can therefore call Equals on the result without a
        /// null check.
        /// </summary>
        public static string GetAttribute(XmlNode xmlNode, string identifier)
        {
            if (xmlNode == null || xmlNode.Attributes == null || identifier.Equals(string.Empty))
            {
                return string.Empty;
            }
            foreach (XmlAttribute attribute in xmlNode.Attributes)
            {
                if (attribute != null && StringUtil.EqualsNonCaseSensitive(attribute.Name, identifier))
                {
                    return attribute.InnerText;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns 0 both when the attribute is missing and when it cannot be parsed, so a stored 0
        /// cannot be told apart from a missing value.
        /// </summary>
        public static int GetAttributeAsInteger(XmlNode xmlNode, string identifier)
        {
            if (xmlNode == null || xmlNode.Attributes == null || identifier.Equals(string.Empty))
            {
                return 0;
            }
            foreach (XmlAttribute attribute in xmlNode.Attributes)
            {
                if (attribute != null && StringUtil.EqualsNonCaseSensitive(attribute.Name, identifier))
                {
                    int attInt = 0;
                    // Invariant culture is tried first, then the current culture as a fallback.
                    bool success = int.TryParse(attribute.InnerText, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out attInt);
                    if (!success)
                    {
                        success = int.TryParse(attribute.InnerText, out attInt);
                    }
                    return success ? attInt : 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Parses with the same two-step order as GetAttributeAsInteger and returns 0 on a missing
        /// attribute or a failed parse.
        /// </summary>
        public static double GetAttributeAsDouble(XmlNode xmlNode, string identifier)
        {
            if (xmlNode == null || xmlNode.Attributes == null || identifier.Equals(string.Empty))
            {
                return 0;
            }
            foreach (XmlAttribute attribute in xmlNode.Attributes)
            {
                if (attribute != null && StringUtil.EqualsNonCaseSensitive(attribute.Name, identifier))
                {
                    double attDouble = 0;
                    // NumberStyles.Float does not allow group separators, so "1,5" fails here and
                    // goes on to the current-culture parse, which reads it as 1.5 under a culture
                    // whose decimal separator is a comma.
                    bool success = double.TryParse(attribute.InnerText, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out attDouble);
                    if (!success)
                    {
                        success = double.TryParse(attribute.InnerText, out attDouble);
                    }
                    return success ? attDouble : 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns a default Point3d when the node, the attribute or the conversion fails; the text
        /// format is whatever Point3d.DtConvert accepts.
        /// </summary>
        public static Point3d GetAttributeAsPoint3d(XmlNode xmlNode, string identifier)
        {
            if (xmlNode == null || xmlNode.Attributes == null || identifier.Equals(string.Empty))
            {
                return new Point3d();
            }
            foreach (XmlAttribute attribute in xmlNode.Attributes)
            {
                if (attribute != null && StringUtil.EqualsNonCaseSensitive(attribute.Name, identifier))
                {
                    Point3d point3d = new Point3d();
                    return Point3d.DtConvert(out point3d, attribute.InnerText) ? point3d : new Point3d();
                }
            }
            return new Point3d();
        }

        /// <summary>
        /// Same lookup and fallback as GetAttributeAsPoint3d, using Vector3d.DtConvert.
        /// </summary>
        public static Vector3d GetAttributeAsVector3d(XmlNode xmlNode, string identifier)
        {
            if (xmlNode == null || xmlNode.Attributes == null || identifier.Equals(string.Empty))
            {
                return new Vector3d();
            }
            foreach (XmlAttribute attribute in xmlNode.Attributes)
            {
                if (attribute != null && StringUtil.EqualsNonCaseSensitive(attribute.Name, identifier))
                {
                    Vector3d vector3d = new Vector3d();
                    return Vector3d.DtConvert(out vector3d, attribute.InnerText) ? vector3d : new Vector3d();
                }
            }
            return new Vector3d();
        }

        /// <summary>
        /// Reads a value of the form "a:b" into a TimeSpan. Missing or unparseable parts count as
        /// 0, and any parts after the second are ignored.
        /// </summary>
        public static TimeSpan GetAttributeAsTime(XmlNode xmlNode, string identifier)
        {
            if (xmlNode == null || xmlNode.Attributes == null || identifier.Equals(string.Empty))
            {
                return new TimeSpan();
            }
            foreach (XmlAttribute attribute in xmlNode.Attributes)
            {
                if (attribute != null && StringUtil.EqualsNonCaseSensitive(attribute.Name, identifier))
                {
                    string[] values = StringUtil.SeperateString(attribute.InnerText, ':');
                    int hours = 0, minutes = 0;
                    if (values != null)
                    {
                        if (values.Length > 0)
                        {
                            int value = 0;
                            bool success = int.TryParse(values[0], NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out value);
                            if (!success)
                            {
                                success = int.TryParse(values[0], out value);
                            }
                            hours = success ? value : 0;
                        }
                        if (values.Length > 1)
                        {
                            int value = 0;
                            bool success = int.TryParse(values[1], NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out value);
                            if (!success)
                            {
                                success = int.TryParse(values[1], out value);
                            }
                            minutes = success ? value : 0;
                        }
                    }
                    // The constructor arguments are days, hours, minutes and seconds, so the first
                    // part becomes minutes and the second seconds: "2:30" gives 2 minutes 30
                    // seconds, and "5" alone gives 5 minutes.
                    return new TimeSpan(0, 0, hours, minutes);
                }
            }
            return new TimeSpan();
        }

        /// <summary>
        /// InnerText joins the text of all descendant nodes, not only the node's direct text.
        /// </summary>
        public static string GetValue(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return string.Empty;
            }
            return xmlNode.InnerText;
        }

        /// <summary>
        /// Unlike the attribute helpers, the child name is matched case-sensitively, and the first
        /// match is returned.
        /// </summary>
        public static XmlNode GetChildNode(XmlNode parentNode, string identifier)
        {
            if (parentNode == null || identifier == null || identifier.Equals(string.Empty))
            {
                return null;
            }
            if (parentNode.HasChildNodes && parentNode.ChildNodes != null)
            {
                foreach (XmlNode childNode in parentNode.ChildNodes)
                {
                    if (childNode != null && childNode.Name.Equals(identifier))
                    {
                        return childNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reports whether any of the given instances was read from exactly this directory path;
        /// the comparison is ordinal and case-sensitive. Null or empty input returns false, so
        /// every folder then counts as new.
        /// </summary>
        public static bool CalcsContainsDirectory(string directory,
                                                  List<CalculationInstance> calcInstances)
        {
            if(calcInstances == null || calcInstances.Count == 0 ||
                directory == null || directory.Equals(string.Empty))
            {
                return false;
            }

            foreach(CalculationInstance calcInstance in calcInstances)
            {
                if (calcInstance != null && calcInstance.DateDirectory != null &&
                    !calcInstance.DateDirectory.Equals(string.Empty) &&
                    calcInstance.DateDirectory.Equals(directory))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
