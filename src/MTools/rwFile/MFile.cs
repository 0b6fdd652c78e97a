using System.IO;

namespace MTools.rwFile
{
    public class MFile
    {
        public static string fileRead(string fileName)
        {
            return File.ReadAllText(fileName);
        }
    }
}
