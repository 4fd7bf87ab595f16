namespace Sylenix.Dental
{
    /// <summary>
    /// The answers a calculator offers when it asks a question (QuestionOutput).
    /// </summary>
    public enum Buttons
    {
        OK = 0,
        YesNo = 1,
        YesNoCancel = 2
    }
}
