/*
 * Turning sense of a ScrewChannelThread; new threads start as Clockwise.
 */
namespace Sylenix.Dental
{
    public enum ThreadDirection
    {
        Clockwise = 0,
        CounterClockwise = 1
    }
}
