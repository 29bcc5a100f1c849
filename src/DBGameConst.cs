/*
 * Serializable GameDB constants row with starting coins and gems, video reward range and the
 * default gun.
 */
using System;
using UnityEngine;

[Serializable]
public class DBGameConst
{
    public int INITIAL_COIN;
    public int INITIAL_GEM;
    public int RANKING_WORLD;
    public int VIDEO_REWARD_MIN;
    public int VIDEO_REWARD_MAX;
    public GunID DEFAULT_GUN;
}
