namespace Sylarel.WebMaps
{
    /// <summary>
    /// One map server: its page in the html folder and the parameters of its .txt file.
    /// </summary>
    public class ServerParameter
    {
        public string TemplateName;
        public string Name;
        public int Projection;
        public int Datum;
        public int Zone;
        public int Buffer;
        public string MakroPath;
    }
}
