namespace Sylenix.Dental
{
    /// <summary>
    /// The native side of Blank: a new blank creates its native blank and binds to it.
    /// </summary>
    public partial class Blank
    {
        internal unsafe Blank()
        {
            setBlank(fm.blank.Create());
        }

        internal unsafe fm.blank* blank()
        {
            return (fm.blank*)Unmanaged();
        }
    }
}
