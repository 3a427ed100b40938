/*
 * File helpers: LoadJson returns the whole text of the file at path.
 */
using System.IO;

public class IOHelper
{
    public static string LoadJson(string path)
    {
        return File.ReadAllText(path);
    }
}
