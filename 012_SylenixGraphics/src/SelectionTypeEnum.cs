namespace Sylenix.Graphics
{
    /// <summary>
    /// What a pick in the scene selects, as a pick filter value (see PickFilterEnum): Vertex
    /// takes the objects whose mesh points can be picked (the parts and the blank).
    /// </summary>
    public enum SelectionTypeEnum
    {
        Vertex = (int)PickFilterEnum.PART
    }
}
