namespace PowerSuite.ApplicationBase.Interface.Helpers
{
    /// <summary>
    /// A file attached to a project.
    /// </summary>
    public class AttachmentInfo
    {
    }
}
