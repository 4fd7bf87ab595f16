using System;
using System.Collections.Generic;
using System.Drawing;

namespace fmHDCalcMerge
{
    /// <summary>
    /// One calculation as read from its date directory (calculationInfo.xml and the project
    /// sketch, see DataModels/CalculationReader): one row of the calculation list.
    /// </summary>
    public class CalculationInstance
    {
        private List<PartCalcInfo> mParts = new List<PartCalcInfo>();
        private List<ToolCalcInfo> mTools = new List<ToolCalcInfo>();
        private List<NCSCalcInfo> mNCSS = new List<NCSCalcInfo>();
        private List<ToolpathCalcInfo> mToolpaths = new List<ToolpathCalcInfo>();

        /// <summary>
        /// The folder holding calculationInfo.xml; it identifies the calculation.
        /// </summary>
        public string DateDirectory { get; set; }

        /// <summary>
        /// The last write time of calculationInfo.xml.
        /// </summary>
        public DateTime TimeStamp { get; set; }

        public Bitmap ProjectSketch { get; set; }

        public MachinetoolCalcInfo Machinetool { get; set; }
        public FixtureCalcInfo Fixture { get; set; }
        public BlankCalcInfo Blank { get; set; }

        public List<PartCalcInfo> Parts { get { return mParts; } }
        public List<ToolCalcInfo> Tools { get { return mTools; } }
        public List<NCSCalcInfo> NCSS { get { return mNCSS; } }
        public List<ToolpathCalcInfo> Toolpaths { get { return mToolpaths; } }
    }
}
