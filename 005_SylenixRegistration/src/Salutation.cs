namespace Sylenix.Registration
{
    public enum Gender
    {
        Male,
        Female,
        Unspecified
    }

    /// <summary>
    /// A form of address offered in the registration form; shown and sent as its text.
    /// </summary>
    public class Salutation
    {
        private string text;
        private Gender gender;

        public Salutation(string text, Gender gender)
        {
            this.text = text;
            this.gender = gender;
        }

        public override string ToString()
        {
            return text;
        }
    }
}
