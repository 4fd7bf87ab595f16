/*
 * Empty internal class, kept apart from qualaRen.PropertyGridDialogPrintProject by its namespace.
 */
namespace qualaRen.Windows.PropertyGrid
{
    class PropertyGridDialogPrintProject
    {
    }
}
