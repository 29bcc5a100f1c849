/*
 * Like the currency store, every StoreData hook is empty, so nothing is written or read.
 */
using System.IO;
using UnityEngine;

public class StoreGunData : StoreData
{
    public StoreGunData(string fileName) : base(fileName)
    {
    }

    public override void Init()
    {  
    }

    public override void DoLoad(BinaryReader br)
    {
    }

    public override void DoSave(BinaryWriter bw)
    {
    }
}
