/*
 * Exposes the game-constant table from the game DB and hands out only its first row; GetData
 * returns null when the table is missing or empty.
 */
using NetEngine;
using System.Collections.Generic;
using UnityEngine;

namespace gungame
{
    public class GameConstData
    {
        List<DBGameConst> dbGameConsts;
        const int REAL_DATA = 0;
        const int TEST_DATA = 1;
        public GameConstData()
        {
            dbGameConsts = MyGame.GameDB.DBGameConsts;
        }

        public DBGameConst GetData()
        {
            if(dbGameConsts!=null && dbGameConsts.Count > 0)
            {
                return dbGameConsts[0];
            }    
            return null;
        }
    }
}
