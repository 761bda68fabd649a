/*
 * Brings local database files in line with a remote version list. check stores the base folder,
 * reads the local "version" file and the server's list, then marks each DB whose version differs
 * or is missing locally. It deletes the old .pb file for each marked DB and fetches a new copy.
 * Failed fetches are dropped from the shared update table, and check then rewrites the version
 * file from it.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

public class DatabaseUpdate
{
	private static CallbackNoneParam onFinishCallback;
	/// <summary>
	/// File names are appended to this prefix with no separator added.
	/// </summary>
	private static string streamingAssetsPath=string.Empty;
	/// <summary>
	/// Maps each DB name to itself, so it works as a set; check clears it and returns this same
	/// instance.
	/// </summary>
	public static Hashtable update=new Hashtable();
	
	public static Hashtable check(string path)
	{
		
		streamingAssetsPath=path;
		Hashtable localHash=loadLocalVersion();
		Hashtable remoteHash=loadRemoteVersion();
		if(remoteHash==null)
			return new Hashtable();
		
		update.Clear();
		// A DB the local version file lacks counts as changed, so it is downloaded too.
		foreach (DictionaryEntry remoteVersion in remoteHash)
			if(!localHash.ContainsKey(remoteVersion.Key))
				localHash[remoteVersion.Key]=string.Empty;
		//比较，返回需要更新的DB
		foreach (DictionaryEntry localVersion in localHash)
        {
			foreach (DictionaryEntry remoteVersion in remoteHash)
	        {
	            // Example: local {a 1, b 2} and remote {a 1, b 3, c 5}. c was added above with an
	            // empty version, so b and c are marked and a is kept.
	            if(localVersion.Key.ToString().Equals(remoteVersion.Key.ToString()) && !localVersion.Value.ToString().Equals(remoteVersion.Value.ToString()))
	            {
	            	update[localVersion.Key.ToString()]=localVersion.Key.ToString();
	            	File.Delete(streamingAssetsPath+localVersion.Key+".pb");	
	            }
	        }
        }
        
        ArrayList needLoad=new ArrayList();
        // The names are copied out because downloadCfgFile removes failed entries from update
        // while this loop runs.
        needLoad.AddRange(update.Keys);
        if(needLoad.Count>0)
        {
        	foreach (string key in needLoad) 
        	{
				downloadCfgFile(key);
			}
        }else
		{
			// The callback runs only when nothing needed downloading.
			if (onFinishCallback != null)
				onFinishCallback();
		}
           
        needLoad.Clear();
        needLoad=null;
        //更新本地DB版本信息
        string[] lines=new string[remoteHash.Count];
        int i=0;
        foreach (DictionaryEntry remoteVersion in remoteHash) 
        {
			// A DB whose download failed keeps no version, so the next check fetches it again.
			lines[i]=remoteVersion.Key.ToString()+" "+(update.Contains(remoteVersion.Key) || remoteVersion.Value.Equals(localHash[remoteVersion.Key]) ? remoteVersion.Value.ToString() : string.Empty);
			i++;
		}
        File.WriteAllLines(streamingAssetsPath+"version", lines);
        lines=null;
		return update;
	}
	
	public static Hashtable loadLocalVersion()
	{
		//本地保存的DB版本信息
		string filePathLocalVersion=streamingAssetsPath+"version";
		
		// Opening fails if the version file does not exist, so it must be there before check runs.
		FileStream fsLocalVersion=new FileStream(filePathLocalVersion, FileMode.Open);
		StreamReader srLocalVersion=new StreamReader(fsLocalVersion);
		
		Hashtable localVersionHash=new Hashtable();
		string line=srLocalVersion.ReadLine();
		string[] manifests=null;
		while(line!=null)
		{
			// Each line must be a name, one space, then a version; Add throws on a repeated name.
			manifests=Regex.Split(line, " ");
			localVersionHash.Add(manifests[0],manifests[1]);
			line=srLocalVersion.ReadLine();
		}
		
		srLocalVersion.Close();
		fsLocalVersion.Close();
		
		return localVersionHash;
		
	}
	
	public static Hashtable loadRemoteVersion()
	{
		string dir=string.IsNullOrEmpty("10004")?string.Empty:"/10004";
		Hashtable remoteVersionHash=new Hashtable();
		byte[] versionBytes=HttpClient.get("gate1.update-server.example",80,dir+"/version",3);
		if (versionBytes == null) {
			return null;
		}
		string s=Encoding.Default.GetString(versionBytes);
		
		string[] files=Regex.Split(s,"\r\n");
		//file versionID
		string[] manifests=null;
		foreach(string file in files)
		{
			manifests=Regex.Split(file, " ");
			// Parsing stops at the first line without exactly two fields, such as the empty piece
			// after a final line break.
			if(manifests.Length!=2)
				break;
			remoteVersionHash[manifests[0]]=manifests[1];
		}
		
		return remoteVersionHash;
		
	}
    public static void downloadCfgFile(string file)
	{
		string dir=string.IsNullOrEmpty("10004")?string.Empty:"/10004";
		byte[] versionBytes=HttpClient.get("gate1.update-server.example",80,dir+"/"+file+".pb",3);
		Debug.Log("download file=="+file);
		if (versionBytes == null) {
			// The old .pb was already deleted in check, so no copy remains until a later check
			// succeeds.
			update.Remove(file);
			return;
		}
		File.WriteAllBytes(streamingAssetsPath+file+".pb", versionBytes);
	}
    
    public static byte[] download(string file) {
    	Debug.Log("dowload file=="+file);
        // Unlike downloadCfgFile, this adds no directory prefix and writes nothing to disk.
        return HttpClient.get("gate1.update-server.example",80, "/" + file, 3);
    }



	public static void downloadVersion(string file) {
		byte[] versionBytes=HttpClient.get("gate1.update-server.example",80, "/" + file, 3);
		if (versionBytes == null) {
			return ;
		}
		Debug.Log("download file=="+file);
		// The file is saved under the folder from the last check call.
		File.WriteAllBytes(streamingAssetsPath+file, versionBytes);
		
	}
}
