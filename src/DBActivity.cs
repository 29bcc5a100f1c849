/*
 * Serializable GameDB table row pairing an activity ID with its icon name.
 */
using System;

[Serializable]
public class DBActivity
{
    public ActivityID ID;
    public string icon;
}
