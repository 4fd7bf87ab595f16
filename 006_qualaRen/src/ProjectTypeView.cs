using System;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace qualaRen
{
    /// <summary>
    /// Enum, welche die Ansicht der Projektliste beschreibt.
    /// </summary>
    public enum ProjectTypeView
    {
        /// <summary>
        /// Keine Darstellung 
        /// </summary>
        None = 0x00,
        /// <summary>
        /// Darstellung der Fräsprojekte
        /// </summary>
        Milling = 0x01,
        /// <summary>
        /// Darstellung der Lasersinterprojekte
        /// </summary>
        LaserSintering = 0x02,
        Universal = Milling | LaserSintering,
    }

}
