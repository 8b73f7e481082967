using UnityEngine;
using System.IO;

public static class StPlayerPrefs
{
    static string Path(string file)
    {
        return Application.persistentDataPath + "/" + file + ".save";
    }

    public static void Set(string file, byte[] data)
    {
        File.WriteAllBytes(Path(file), data);
    }

    public static byte[] Get(string file)
    {
        // A missing file gives null, not an empty array.
        if (File.Exists(Path(file))) return File.ReadAllBytes(Path(file));

        return null;
    }

    public static void DeleteAll()
    {
        System.IO.DirectoryInfo di = new DirectoryInfo(Application.persistentDataPath);

        // Deletes the whole persistent data folder recursively, including files this class didn't
        // write.
        di.Delete(true);
    }
}
