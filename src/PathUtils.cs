using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


/// <summary>
/// 
/// Collection of path utilities
/// 
/// </summary>
public class PathUtils
{
	/// <summary>
	/// Scene path.
	/// </summary>
	public static readonly string SceneFolderPath = "_project/_scenes";

	/// <summary>
	/// Model path.
	/// </summary>
	public static readonly string ModelFolderPath = "_project/_models";

	/// <summary>
	/// Export path.
	/// </summary>
	public static readonly string ExportFolderPath = "_export";

	/// <summary>
	/// External asset bundle path.
	/// </summary>
	public static readonly string ExternalAssetBundleFolderPath = "D:/Projekte/GalnoLix/regions/";

	/// <summary>
	/// Every PlayerPrefsKey value is a storage key, so renaming one loses values already saved
	/// under the old key.
	/// </summary>
	public static readonly string PlayerPrefsKeyProxy = "proxy";

	/// <summary>
	/// Proxy User 4 Authentication to
	/// </summary>
	public static readonly string PlayerPrefsKeyProxyUser = "proxy_user";
	
	/// <summary>
	/// Proxy User's Password 4 Authentication
	/// </summary>  
	public static readonly string PlayerPrefsKeyProxyPassword = "proxy_pwd";

	/// <summary>
	/// Proxy Bypass, Ip-Adress or list add by ; no spaces
	/// </summary>
	public static readonly string PlayerPrefsKeyProxyBypass = "byPassProxyString";

	/// <summary>
	/// For loading helper colliders hold in a separate asset bundle/
	/// </summary>
	public static readonly string ColliderPostfix = "_COLLIDER";

	// list of image file extensions
	public static String[] ImageFileExtensions = {".jpg", ".bmp", ".tga", ".png", ".tiff", ".gif"};
	/// <summary>
	/// Element 0 is the extension appended by every asset bundle path builder, so reordering this
	/// array changes the generated file names.
	/// </summary>
	public static String[] AssetBundleFileExtensions = { ".galderel" };
	/// <summary>
	/// Extensions are matched case-sensitively against Path.GetExtension, so ".XML" is not a text
	/// file.
	/// </summary>
	public static String[] TextFileExtensions = { ".txt", ".xml" };

	/// <summary>
	/// Model filename.
	/// </summary>
	public static string modelXMLFilename = "datamodel.xml";

	/// <summary>
	/// Project filename.
	/// </summary>
	public static string projectXMLFilename = "galderel-project.xml";

	public static string helpPdfFilename = "HelpDocument.pdf";


	/// <summary>
	/// Gets the scene folder path.
	/// </summary>
	/// <returns>The scene folder path.</returns>
	/// <param name="isRelativePath">If set to <c>true</c> is relative path.</param>
	public static string GetSceneFolderPath(bool isRelativePath = false)
	{
		// Both variants end with "/", so callers append a bare file name without adding a
		// separator.
		return isRelativePath ? SceneFolderPath + "/" : Application.dataPath + "/" + SceneFolderPath + "/";
	}

	/// <summary>
	/// Gets the scene path.
	/// </summary>
	/// <returns>The scene path.</returns>
	/// <param name="sceneName">Scene name.</param>
	public static string GetScenePath(string sceneName, bool isRelativePath = false)
	{
		return GetSceneFolderPath(isRelativePath) + sceneName + ".unity";
	}

	/// <summary>
	/// Gets the export folder path.
	/// </summary>
	/// <returns>The export folder path.</returns>
	public static string GetExportFolderPath(bool isRelativePath = false)
	{
		return isRelativePath ? ExportFolderPath + "/" : Application.dataPath + "/" + ExportFolderPath + "/";
	}

	/// <summary>
	/// Gets the assetbundle path on remote server.
	/// Note: doesn't work in editor, since asset bundles are only loaded from application mode
	/// </summary>
	/// <returns>The asset bundle path.</returns>
	/// <param name="bundleName">Bundle name.</param>
	public static string GetAssetBundleExternalPath(string bundleName)
	{
		// The folder constant already ends with "/", so the bundle name is appended directly,
		// giving e.g. ".../regions/REGION_z3x1y2.galderel".
		return ExternalAssetBundleFolderPath + bundleName + AssetBundleFileExtensions[0];
	}

	/// <summary>
	/// Gets the local asset bundle path.
	/// </summary>
	/// <returns>The asset bundle path.</returns>
	/// <param name="bundleName">Bundle name.</param>
	public static string GetAssetBundlePath(string bundleName, bool isRelativePath = false)
	{
		// The export folder path ends with "/", so "abc" gives "_export/abc.galderel" in relative mode.
		return GetExportFolderPath(isRelativePath) + bundleName + AssetBundleFileExtensions[0];
	}

	/// <summary>
	/// Gets the asset bundle path.
	/// </summary>
	/// <returns>The asset bundle path.</returns>
	/// <param name="parentPath">Parent path.</param>
	/// <param name="regionName">Region name.</param>
	public static string GetAssetBundlePath(string parentPath, string regionName)
	{
		// The parent path must end with a separator, because no separator is inserted before the
		// region name.
		string tmpPath = parentPath + regionName + AssetBundleFileExtensions[0];
		// Only paths that start with a dot segment are anchored under Application.dataPath, and
		// absolute or bare relative paths stay unchanged.
		if (tmpPath.StartsWith(".\\") || tmpPath.StartsWith("..\\") || tmpPath.StartsWith("./") || tmpPath.StartsWith("../"))
		{
			tmpPath = Application.dataPath + "/" + tmpPath;
		}

		// Backslashes are normalised last, so the prefix check above still sees both separator
		// styles.
		tmpPath = tmpPath.Replace("\\", "/");

		return tmpPath;
	}

	/// <summary>
	/// Gets the model xml path which is located in a project's root folder.
	/// </summary>
	/// <returns>The model xml path.</returns>
	/// <param name="isRelativePath">If set to <c>true</c> is relative path.</param>
	public static string GetModelXmlPath(bool isRelativePath = false)
	{
		return isRelativePath ? modelXMLFilename : Application.dataPath + "/" + modelXMLFilename;
	}

	/// <summary>
	/// Gets the project xml path.
	/// </summary>
	/// <returns>The project xml path.</returns>
	/// <param name="isRelativePath">If set to <c>true</c> is relative path.</param>
	public static string GetProjectXmlPath(bool isRelativePath = false)
	{
		return isRelativePath ? projectXMLFilename : Application.dataPath + "/" + projectXMLFilename;
	}

	/// <summary>
	/// Gets the help pdf path.
	/// </summary>
	/// <returns>The help pdf path.</returns>
	/// <param name="isRelativePath">If set to <c>true</c> is relative path.</param>
	public static string GetHelpPdfPath(bool isRelativePath = false)
	{
		string tmpStr = "Resources/" + helpPdfFilename;
		return isRelativePath ? tmpStr : Application.dataPath + "/" + tmpStr;
	}

	/// <summary>
	/// Gets the all project xml paths.
	/// </summary>
	/// <returns>The all project xml paths.</returns>
	public static string[] GetAllProjectXmlPaths()
	{
		// The result holds only ".xml" files from the two top-level folders, with no subfolders,
		// external folder first and then export folder, and duplicate full paths removed.
		List<string> xmlPaths = new List<string>();
		List<string> allBundleAndXmlPaths = new List<string>();

		// collect all project xmls in external asset bundle folder
		if (Directory.Exists(ExternalAssetBundleFolderPath))
		{
			allBundleAndXmlPaths.AddRange(Directory.GetFiles(ExternalAssetBundleFolderPath));
		}
		else
		{
			Debug.LogWarning("External AssetBundle path not found: " + ExternalAssetBundleFolderPath);
		}

		// collect all project xmls in local asset bundle folder
		if (Directory.Exists(GetExportFolderPath()))
		{
			allBundleAndXmlPaths.AddRange(Directory.GetFiles(GetExportFolderPath()));
		}
		else
		{
			Debug.LogWarning("AssetBundle export path not found: " + GetExportFolderPath());
		}

		// filter xmls for duplicates
		foreach (string path in allBundleAndXmlPaths)
		{
			// EndsWith is case-sensitive here, so files ending in ".XML" are skipped.
			if (path.EndsWith(".xml") && !xmlPaths.Contains(path))
			{
				xmlPaths.Add(path);
			}
		}

		return xmlPaths.ToArray();
	}

	/// <summary>
	/// Gets the name of the region.
	/// </summary>
	/// <returns>The region name.</returns>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="z">The z coordinate.</param>
	public static string GetRegionName(int x, int y, int z)
	{
		// The order is z, x, y, so (x=1, y=2, z=3) gives "REGION_z3x1y2".
		return string.Format("REGION_z{0}x{1}y{2}", z, x, y);
	}

	/// <summary>
	/// Gets the name of the region root.
	/// </summary>
	/// <returns>The region root name.</returns>
	/// <param name="regionName">Region name.</param>
	public static string GetRegionRootName(string regionName)
	{
		return regionName + "_ROOT";
	}

	/// <summary>
	/// Checks wether the file is an image file or not.
	/// </summary>
	/// <returns>true if is image file, otherwise false.</returns>
	/// <param name="url">file url which could be just the filename itself.</param>
	public static bool IsImageFile(string url)
	{
		List<string> imgExt = new List<String>(ImageFileExtensions);
		// Comparison is case-sensitive, so "photo.JPG" is not recognised as an image.
		return imgExt.Contains(Path.GetExtension(url));
	}

	/// <summary>
	/// Checks wether the file is an asset bundle or not.
	/// </summary>
	/// <returns>true if is asset bundle file, otherwise false.</returns>
	/// <param name="url">file url which could be just the filename itself.</param>
	public static bool IsAssetBundleFile(string url)
	{
		List<string> bundleExt = new List<String>(AssetBundleFileExtensions);
		return bundleExt.Contains(Path.GetExtension(url));
	}

	/// <summary>
	/// Checks the text file extension of a given url or filename
	/// </summary>
	/// <returns><c>true</c>, if file is a text file, <c>false</c> otherwise.</returns>
	/// <param name="url">URL.</param>
	public static bool IsTextFile(string url)
	{
		List<string> textExt = new List<String>(TextFileExtensions);
		return textExt.Contains(Path.GetExtension(url));
	}

	/// <summary>
	/// Gets the host and port separated from a full url.
	/// </summary>
	/// <returns>The host and port.</returns>
	/// <param name="url">Url.</param>
	public static string[] GetHostAndPortFromUrl(string url)
	{
		string[] hostAndPort = new string[2];
		string[] split = url.Split(new char[] { '/' });
		string tmp = url;
		// After "scheme://" the host is the third part; without a scheme, as in "host/x", the first.
		if (split.Length > 1)
		{
			tmp = split.Length > 2 && split[1] == string.Empty ? split[2] : split[0];
		}
			
		string[] tmpArray = tmp.Split(new char[] { ':' });
		// Without a colon the port defaults to "80". With extra colons, only the first two parts
		// are used.
		if (tmpArray.Length > 1)
		{
			hostAndPort[0] = tmpArray[0];
			hostAndPort[1] = tmpArray[1];
		}
		else
		{
			hostAndPort[0] = tmp;
			hostAndPort[1] = "80";
		}

		return hostAndPort;
	}
}
