using System;
using UnityEngine;
using System.IO;
using galnoLix.logger;
using log4net;

/// <summary>
/// resources are accessible
/// but xml parsing direct wants a real filePath
/// so we write the file to a real file and get back a fPathNameTempXYZ 
/// and than this one is used for the parse, and never be seen by the app user... hope so...
/// </summary>
public class UnityResourceUtils {

	/// <summary>
	/// The argument is a Resources path without an extension. The method returns null if no
	/// TextAsset exists there, otherwise the path of a temp file holding its raw bytes.
	/// </summary>
	public static String WriteRessourceToTmpFile(String resourceName){
        var log = WOIlog4netManager.GetLogger(typeof(UnityResourceUtils));
        TextAsset cfgXmlText = Resources.Load(resourceName) as TextAsset;
		if (cfgXmlText==null) {
			log.Warn("can't find / load ressource named "+resourceName+"(.txt|.html|.htm|.xml|.bytes|.json|.csv|.yaml|.fnt)");
			return null;
		}
		
		// GetTempFileName creates an empty file, so Truncate mode succeeds. The caller is
		// responsible for deleting the file.
		String fileName = Path.GetTempFileName();
		log.Debug("new tmpFile in "+fileName);
		FileStream fs = new FileStream(fileName,FileMode.Truncate);
		BufferedStream bs = new BufferedStream (fs);
		bs.Write(cfgXmlText.bytes,0,cfgXmlText.bytes.Length);
		bs.Flush();
		// Closing the underlying stream after the flush releases the file handle before the path
		// is returned.
		fs.Close();
		return fileName;
	}
	


}
