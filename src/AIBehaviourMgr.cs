/*
 * Looks up an AI level for a slot of the per-player-level table built in Awake in the 5v5 modes,
 * while the 1v1 and 20v20 modes ignore the table and roll a random value. The table is filled in
 * Awake, so GetAILevel must not be called before this singleton has woken.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Helper;
using System;
public class AIBehaviourMgr : MonoSingleton<AIBehaviourMgr>
{
    /// <summary>
    /// 35 rows by 9 columns; the row is the local player's level minus one and the column is the
    /// index passed to GetAILevel.
    /// </summary>
    private int [,] AIBehaviour;
    private void Awake()
    {
        AIBehaviour = new int[,] {
        // 速度 移动次数 间隔 间隔 概率 概率 概率 概率 概率
        { 3, 1, 7, 4, 5, 8, 10, 10, 10 }, 
        { 3, 1, 7, 5, 7, 8, 9, 10, 9 },
        { 2, 0, 4, 5, 9, 7, 8, 9, 9 },
        { 4, 0, 3, 6, 7, 9, 9, 8, 9 },
        { 3, 1, 7, 6, 6, 7, 8, 7, 9 },
        { 1, 1, 2, 4, 6, 10, 10, 9, 10 },
        { 2, 1, 4, 4, 4, 8, 10, 7, 8 },
        { 2, 1, 4, 5, 6, 8, 9, 8, 8 },
        { 0, 0, 2, 5, 6, 8, 10, 7, 9 },
        { 1, 0, 4, 6, 4, 7, 10, 7, 10 },
        { 0, 1, 3, 4, 5, 10, 9, 8, 9 },
        { 1, 0, 3, 4, 4, 7, 10, 8, 9 },
        { 1, 0, 2, 4, 5, 7, 8, 7, 8 },
        { 0, 1, 1, 4, 6, 8, 10, 10, 10 },
        { 1, 0, 1, 4, 6, 7, 10, 10, 8 },
        { 0, 0, 3, 1, 6, 10, 4, 10, 10 },
        { 1, 0, 2, 3, 4, 8, 5, 8, 9 },
        { 1, 1, 3, 3, 6, 7, 5, 8, 10 },
        { 1, 1, 2, 2, 4, 10, 6, 10, 10 },
        { 0, 1, 1, 1, 6, 10, 6, 7, 10 },
        { 1, 1, 1, 3, 3, 5, 4, 3, 6 },
        { 0, 0, 2, 1, 2, 4, 6, 6, 8 },
        { 1, 0, 3, 3, 3, 4, 5, 5, 8 },
        { 1, 0, 1, 3, 1, 6, 5, 7, 7 },
        { 0, 1, 2, 3, 2, 6, 5, 5, 6 },
        { 1, 1, 3, 1, 2, 7, 5, 2, 6 },
        { 2, 0, 1, 3, 3, 6, 6, 3, 6 },
        { 0, 0, 1, 3, 3, 5, 4, 1, 6 },
        { 0, 0, 1, 1, 2, 4, 6, 3, 6 },
        { 2, 0, 2, 3, 2, 4, 6, 1, 5 },
        { 1, 2, 0, 2, 0, 0, 0, 2, 0 },
        { 2, 0, 0, 1, 0, 2, 0, 1, 0 },
        { 0, 2, 2, 1, 0, 2, 0, 2, 0 },
        { 2, 0, 1, 0, 1, 1, 1, 2, 0 },
        { 0, 0, 0, 2, 2, 0, 1, 2, 1 },
        };
    }
    public int GetAILevel(int index)
    {
        // Player levels are 1-based, so level 1 reads row 0; a level of 0 or above 35 throws
        // IndexOutOfRangeException. For example level 3 with index 2 reads row 2, column 2, giving
        // 4.
        int playerLevel = StaticConstVariable.gameData.playerLevel - 1;
        int level = 0;
        switch (StaticConstVariable.gameMode)
        {
            case GameMode._5v5_tuanzhan:
            case GameMode._5v5_miaosha:
                level= AIBehaviour[playerLevel, index];
                break;
            case GameMode._1v1_dantiao:
                // The integer overload of Random.Range excludes its maximum, so this yields 0
                // through 9.
                level = UnityEngine.Random.Range(0, 10);
                break;
            case GameMode._20v20_hunluan:
                level = UnityEngine.Random.Range(0, 10);
                break;
        }
        return level;
    }
}
