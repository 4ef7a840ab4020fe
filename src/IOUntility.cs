/*
 * Small file-system helpers used to create and check the XML config copies.
 */
using UnityEngine;
using System.IO;

public static class IOUntility
{

    public static void CreateFolder(string path)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }

    /// <summary>
    /// The directory is everything before the last '/', so filePath must contain one. An existing
    /// file is deleted and recreated, so the result holds only content.
    /// </summary>
    public static void CreateFile(string filePath, string content)
    {
        Debug.Log(filePath);
        string dir = filePath.Substring(0, filePath.LastIndexOf("/"));
        CreateFolder(dir);
        StreamWriter sw;
        FileInfo file = new FileInfo(filePath);
        if (!file.Exists)
        {
            sw = file.CreateText();
        }
        else
        {
            file.Delete();
            sw = file.CreateText();
        }
        sw.Write(content);
        sw.Close();
        sw.Dispose();
    }

    public static bool isFileExists(string path)
    {
        FileInfo file = new FileInfo(path);
        return file.Exists;
    }

    public static void DeleteFile(string fileName)
    {
        if (!File.Exists(fileName))
        {
            return;
        }
        File.Delete(fileName);
    }
}
