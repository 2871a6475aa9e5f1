using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;

/// <summary>
/// The patch list of a resource folder: "patch.xml" in it, one &lt;file name="..." md5="..."/&gt;
/// a downloaded file, names relative to the folder. verifyFile tells whether a file is whole:
/// listed, and its MD5 is the one the list gives.
/// </summary>
public class XmlPatch
{
    string dir;

    public XmlPatch(string dir)
    {
        this.dir = dir;
    }

    public bool verifyFile(string path)
    {
        string list = Path.Combine(dir, "patch.xml");
        if (!File.Exists(list) || !File.Exists(path))
            return false;
        XmlDocument doc = new XmlDocument();
        doc.Load(list);
        string name = Path.GetRelativePath(dir, path).Replace('\\', '/');
        foreach (XmlElement file in doc.GetElementsByTagName("file"))
        {
            if (file.GetAttribute("name") != name)
                continue;
            using (MD5 hash = MD5.Create())
            using (FileStream fs = File.OpenRead(path))
                return BitConverter.ToString(hash.ComputeHash(fs)).Replace("-", "").Equals(file.GetAttribute("md5"), StringComparison.OrdinalIgnoreCase);
        }
        return false;
    }
}
