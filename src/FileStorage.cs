using UnityEngine;
using System.IO;

/// <summary>
/// Static helpers that read, write, delete and check byte files, either under
/// Application.persistentDataPath or under the Resources folder in Application.dataPath. Each full
/// path is the root, then "/", then the caller's relative path. Writes create missing folders and
/// replace any existing file.
/// </summary>
public static class FileStorage {
	public static void SaveFile(string pFilePath, byte[] pBytes) {
		string fullPath = Application.persistentDataPath + "/" + pFilePath;
		SaveFileData(fullPath, pBytes);
	}
	
	public static void SaveFileToResources(string pFilePath, byte[] pBytes)
	{
		string fullPath = Application.dataPath + "/Resources/" + pFilePath;
		SaveFileData(fullPath, pBytes);
	}
	
	private static void SaveFileData(string pFullPath, byte[] pBytes) {
		// Everything before the last "/" is the folder. The root is always joined with "/", so one
		// is always found; for example "saves/slot1.dat" gives persistentDataPath + "/saves".
		string folder = pFullPath.Substring(0, pFullPath.LastIndexOf("/"));
		
		if(!Directory.Exists(folder)) {
			Directory.CreateDirectory(folder);
		}
		
		try {
			// FileMode.Create truncates an existing file or makes a new one; IO errors are logged
			// and then rethrown, so callers still see the failure.
			using (var stream = File.Open(pFullPath, FileMode.Create)) {
				stream.Write(pBytes, 0, pBytes.Length);
				stream.Close();
				stream.Dispose();
			}
			
			Debug.Log("Wrote to:" + pFullPath);
		} catch(IOException e) {
			Debug.LogWarning("Could not write to:"+e.ToString());
			throw;
		}
	}
	
	public static byte[] LoadFileFromResources(string pFilePath) {
		string fullPath = Application.dataPath + "/Resources/" + pFilePath;
		
		FileStream fileStream = File.OpenRead(fullPath);
		// The whole file is read into one array sized from the stream length; a missing file makes
		// OpenRead throw, and that is not caught here.
		byte[] bytes = new byte[fileStream.Length];
        fileStream.Read(bytes, 0, (int)fileStream.Length);
        fileStream.Close();
        fileStream.Dispose();
		
		return bytes;
	}

	public static byte[] LoadFile(string pFilePath) {
		string fullPath = Application.persistentDataPath + "/" + pFilePath;
		
		FileStream fileStream = File.OpenRead(fullPath);
		byte[] bytes = new byte[fileStream.Length];
        fileStream.Read(bytes, 0, (int)fileStream.Length);
        fileStream.Close();
        fileStream.Dispose();
		
		return bytes;
	}
	
	public static void DeleteFile(string pFilePath) {
		string fullPath = Application.persistentDataPath + "/" + pFilePath;
		
		// File.Delete does nothing when the file is absent, but it throws if the folder in the
		// path does not exist.
		File.Delete(fullPath);
	}
	
	public static bool FileExists(string pFilePath) {
		string fullPath = Application.persistentDataPath + "/" + pFilePath;
		
		return File.Exists(fullPath);
	}
}
