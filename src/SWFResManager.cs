/*
 * Downloads missing building SWF files to local storage on a background thread, once per run.
 * downloadSwf records the persistent data path, then passes downLoading to ThreadEx.exec, and
 * isFinishCheck blocks later calls. downLoading saves each listed name that has no local copy.
 * isNeedLoad tells whether a name is in that list.
 */
using Ionic.Zip;
using System.IO;
using UnityEngine;
public class SWFResManager : MonoBehaviour
{
    static bool isFinishCheck = false;
    const string swfPath = "SWF/buildings/";

    static string persistentDataPath = string.Empty;

    static string[] fileList = new string[] { };

    public static bool isNeedLoad(string file)
    {
        foreach (string str in fileList)
        {
            if (str == file)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 没有goto-swf的需要使用该方法获取资源
    /// 在后台线程中下载SWF文件
    /// </summary>
    public static void downloadSwf()
    {
        // The path is captured before the thread starts, so the worker uses the stored copy and
        // does not call Unity's API off the main thread.
        persistentDataPath = Application.persistentDataPath;
        if (isFinishCheck)
        {
            return;
        }
        ThreadEx.exec(downLoading);
        // The flag is set once the work is scheduled, so a second call returns even if the
        // download is still running.
        isFinishCheck = true;
    }

    private static void downLoading()
    {
        string file = string.Empty;

        string path = string.Empty;
        foreach (string str in fileList)
        {
            // Each name gets its own folder: for a name a, the file is the persistent path plus
            // /SWF/buildings/a.swf/a.swf.bytes.
            path = persistentDataPath + "/" + swfPath + str + ".swf";
            file = path + "/" + str + ".swf.bytes";

            // Files that already exist locally are skipped.
            if (File.Exists(file))
            {
                continue;
            }            

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            string gameIdPath = "10004/";
            // The remote path repeats the local layout under a fixed prefix.
            byte[] buffer = DatabaseUpdate.download(gameIdPath + swfPath + str + ".swf/" + str + ".swf.bytes");                                           
            Debug.Log("buffer.len = " + buffer.Length);
            Debug.Log("fname=" + file);
            File.WriteAllBytes(file, buffer);
        }
    }
}
