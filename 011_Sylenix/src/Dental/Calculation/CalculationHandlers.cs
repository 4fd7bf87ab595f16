/*
 * Delegate signatures through which a calculator or merger reports status changes, messages and
 * progress to its holder, and asks it questions that expect an Answer.
 */
namespace Sylenix.Dental
{
    public delegate void CalculationStatusChangedHandler(object pSender, CalculationStatus cs);

    public delegate void MessageOutputHandler(object pSender, string msg, bool overwriteLast, bool serious);

    public delegate Answer QuestionOutputHandler(object pSender, string msg, Buttons buttons);

    public delegate void ProgressOutputHandler(object pSender, int nth, int nall);

    public delegate void MergerStatusChangedHandler(object pSender, MergerStatus status);
}
