using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Timers;


namespace qualaRen.Commands
{
    /// <summary>
    /// Enum für die Ausrichtung anhand der Rotationsachse.
    /// </summary>
    public enum ERotAxis
    {
        /// <summary>
        /// Es soll keine Ausrichtung geben.
        /// Die Ausrichtung gleicht der ursprünglichen im geladenen Modell.
        /// </summary>
        NoAxisAlignment,

        /// <summary>
        /// Die Rotationsachse wird als X-Achse interpretiert.
        /// </summary>
        AxisX,

        /// <summary>
        /// Die Rotationsachse wird als Y-Achse interpretiert.
        /// </summary>
        AxisY,
        None = NoAxisAlignment, NoOptimize = NoAxisAlignment
    }
}
