namespace Lantedor.Configuration.Settings.Sections
{
    /// <summary>
    /// What to do with a crash: whether to write a dump, and where.
    /// </summary>
    public class ErrorHandlingSection
    {
        public ErrorHandlingSection()
        {
            CreateDumpOnCrash = true;
            DumpFolder = "Dumps";
        }

        public bool CreateDumpOnCrash { get; set; }

        /// <summary>
        /// Relative paths are taken from the program's folder.
        /// </summary>
        public string DumpFolder { get; set; }
    }
}
