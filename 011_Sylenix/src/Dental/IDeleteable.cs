namespace Sylenix.Dental
{
    /// <summary>
    /// Marks the domain objects the user may delete.
    /// </summary>
    public interface IDeleteable
    {
    }
}
