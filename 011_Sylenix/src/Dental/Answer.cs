namespace Sylenix.Dental
{
    /// <summary>
    /// The answer to a question of a calculation (see QuestionOutputHandler).
    /// </summary>
    public enum Answer
    {
        Yes = 0,
        No = 1,
        Cancel = 2
    }
}
