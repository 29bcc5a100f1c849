/*
 * Serializable skin row: the gun it belongs to, icon, mesh name, and the currency and amount that
 * unlock it.
 */
using System;

[Serializable]
public class DBSkin
{
    public GunID id;
    public string icon;
    public CurrencyID unlockType;
    public int unlockValue;
    public string meshName;
}
