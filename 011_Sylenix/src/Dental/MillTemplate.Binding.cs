namespace Sylenix.Dental
{
    /// <summary>
    /// The native side of MillTemplateJob: a new job creates its native job and binds to it.
    /// </summary>
    public partial class MillTemplateJob
    {
        internal unsafe MillTemplateJob()
        {
            setMillTemplateJob(fmdental.millTemplateJob.Create());
        }

        internal unsafe fmdental.millTemplateJob* millTemplateJob()
        {
            return (fmdental.millTemplateJob*)Unmanaged();
        }
    }
}
