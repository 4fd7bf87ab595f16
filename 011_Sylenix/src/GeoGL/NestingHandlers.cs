/*
 * Event signatures of a nesting run: messages, status changes, and the areas and part count of its
 * result.
 */
namespace Sylenix.GeoGL
{
    public delegate void NestingMessageOutputHandler(object sender, string msg);

    public delegate void NestingStatusChangedHandler(object sender, NestingStatus status);

    public delegate void NestingResultOutputHandler(object sender, double totalSheetArea, double totalCutArea, int totalPartsNested);
}
