/*
 * Per-gun save record holding an unlock flag and one unlock counter per skin, all zero at
 * construction; a skinCount of zero gives an empty list.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DBGunForNet
{
    public bool isUnlock;
    public List<int> skinUnlockValueList;

    public DBGunForNet(int skinCount)
    {
        skinUnlockValueList = new List<int>();
        for (int i = 0; i < skinCount; i++)
        {
            skinUnlockValueList.Add(0);
        }
    }
}
