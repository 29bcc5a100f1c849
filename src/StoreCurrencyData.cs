/*
 * A StoreData whose hooks are all empty, so saving writes zero bytes and loading reads nothing.
 */
using System.IO;
using UnityEngine;

public class StoreCurrencyData : StoreData
{
    public StoreCurrencyData(string fileName) : base(fileName)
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
