/*
 * Base class for locally archived records. Subclasses write their fields in DoSave and read them
 * back in DoLoad, while this class moves the bytes through gungame.Archive under the file name
 * given at construction. SetDirty marks a change so that AutoSave writes only when something
 * changed.
 */
using System.IO;
using UnityEngine;

public class StoreData
{
    string fileName;
    bool isDirty;

    public StoreData(string fileName)
    {
        this.fileName = fileName;
    }

    public void SetDirty()
    {
        isDirty = true;
    }

    public void AutoSave()
    {
        if (isDirty)
        {
            Save();
            // The flag is cleared only after Save returns, so a save that throws leaves the record
            // dirty for the next AutoSave.
            isDirty = false;
        }
    }


    public void Save()
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter bw = new BinaryWriter(ms);
        DoSave(bw);
        byte[] data = ms.ToArray();
        gungame.Archive.Save(fileName, data);
        bw.Close();
        ms.Close();
    }

    public void Load()
    {
        byte[] data = gungame.Archive.Read(fileName);
        if (data != null)
        {
            MemoryStream ms = new MemoryStream(data);
            BinaryReader br = new BinaryReader(ms);
            DoLoad(br);
            br.Close();
            ms.Close();
        }
        else
        {
            // With no saved bytes, the values set by Init stay in place.
            Debug.Log("data is null");
        }
    }

    public virtual void Init()
    {
    }

    public virtual void ResetNewDay()
    {
    }

    public virtual void DoLoad(BinaryReader br)
    {

    }

    public virtual void DoSave(BinaryWriter bw)
    {

    }
}
