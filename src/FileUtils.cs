using System.IO;

/// <summary>
/// Names of the resource files the update check looks for (the packed resources, their size and
/// checksum, the parts of a split download) and making a folder with its parents.
/// </summary>
public static class FileUtils
{
	public const string ZIP_RES_NAME = "res.zip";
	public const string relResZip = ZIP_RES_NAME;
	public const string BASE_CFG = "basecfg.txt";
	public const string partInfoFile = "partinfo.txt";

	public static void createDirectory(string path)
	{
		Directory.CreateDirectory(path);
	}
}
