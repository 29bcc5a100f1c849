/*
 * Reads and writes whole byte files by name under Application.persistentDataPath.
 */
using System.IO;
using UnityEngine;

namespace gungame
{
    public class Archive
    {
        public static byte[] Read(string name)
        {
            name = Application.persistentDataPath + "/" + name;
            if (File.Exists(name))
            {
                FileStream fs = new FileStream(name, FileMode.Open, FileAccess.Read);
                int length = (int)fs.Length;
                byte[] data = new byte[length];
                fs.Read(data, 0, length);
                fs.Close();
                return data;
            }
            // A missing file gives null rather than an empty array.
            return null;
        }

        public static void Save(string name, byte[] data)
        {
            name = Application.persistentDataPath + "/" + name;
            FileStream fs = new FileStream(name, FileMode.OpenOrCreate, FileAccess.Write);
            fs.Write(data, 0, data.Length);
            // OpenOrCreate keeps the old contents, so SetLength trims the leftovers: writing 60
            // bytes over a 100-byte file leaves 60.
            fs.SetLength(data.Length);
            fs.Close();
        }
    }
}
