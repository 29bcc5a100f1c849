/*
 * ScriptableObject asset holding the two string tables and each static data table as a list;
 * MyGame.Create loads it from Resources at startup.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameDB : ScriptableObject
{
    public string[] strTable;
    public string[] strTableEN;
    public List<DBGameConst> DBGameConsts;
    public List<DBCurrency> DBCurrencies;
    public List<DBGun> DBGus;
    public List<DBActivity> DBActivities;
    public List<DBSkin> DBSkins;
}
