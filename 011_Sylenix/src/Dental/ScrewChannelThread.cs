namespace Sylenix.Dental
{
    /// <summary>
    /// The thread of a screw channel (as given in the thread definitions): its name, diameters
    /// and pitch in mm, number of starts and direction.
    /// </summary>
    public class ScrewChannelThread
    {
        public ScrewChannelThread(string name, double nominalDiameter, double coreDiameter, double pitch)
        {
            Name = name;
            NominalDiameter = nominalDiameter;
            CoreDiameter = coreDiameter;
            Pitch = pitch;
            Starts = 1;
            Direction = ThreadDirection.Clockwise;
        }

        public string Name { get; private set; }
        public double NominalDiameter { get; private set; }
        public double CoreDiameter { get; private set; }
        public double Pitch { get; private set; }
        public uint Starts { get; set; }
        public ThreadDirection Direction { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
