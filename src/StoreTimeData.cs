/*
 * Persists the day counter used for daily resets plus two time strings, in the order version,
 * lastDay, powerUpdateTime, pkPointUpdateTime. IsNewDay compares today's count from TimeUtil with
 * the stored day, and UpdateLastDay stores today's count and marks the record dirty.
 */
using System;
using System.IO;
using UnityEngine;

public class StoreTimeData : StoreData
{
    int lastDay;
    string powerUpdateTime;
    string pkPointUpdateTime;

    private const int VERSION = 1;

    public StoreTimeData(string fileName) : base(fileName)
    {
    }

    public override void Init()
    {
        // DateTime.ToString formats with the current culture.
        string curTime = System.DateTime.Now.ToString();
        powerUpdateTime = curTime;
        pkPointUpdateTime = curTime;
    }

    public override void DoLoad(BinaryReader br)
    {
        int ver = br.ReadInt32();
        // Versions older than or equal to VERSION are read with the same layout; a newer file
        // throws out of Load.
        if (ver > VERSION)
        {
            throw new IOException("version not match : " + ver + ">" + VERSION);
        }

        lastDay = br.ReadInt32();
        powerUpdateTime = br.ReadString();
        pkPointUpdateTime = br.ReadString();
    }

    public override void DoSave(BinaryWriter bw)
    {
        bw.Write(VERSION);

        bw.Write(lastDay);
        bw.Write(powerUpdateTime);
        bw.Write(pkPointUpdateTime);
    }

    public int GetLastDay()
    {
        return lastDay;
    }

    public void UpdateLastDay()
    {
        int timeSpanDays = TimeUtil.GetTimeSpanDays();
        lastDay = timeSpanDays;
        SetDirty();
    }

    public bool IsNewDay()
    {
        int timeSpanDays = TimeUtil.GetTimeSpanDays();
        // Example: lastDay 19000 and today 19001 gives true; a record that was never loaded keeps
        // lastDay 0 and so counts as a new day.
        return timeSpanDays > lastDay;
    }
}
