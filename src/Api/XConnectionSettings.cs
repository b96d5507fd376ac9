namespace BewerbungAddin.Api
{
    /// <summary>
    /// One database of the HR service's list (Configuration/Databases), as its JSON names it.
    /// </summary>
    public class XConnectionSettings
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public string Server { get; set; }
        public string Database { get; set; }
    }
}
