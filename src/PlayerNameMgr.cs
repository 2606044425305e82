/*
 * Hands out display names for a match. It picks unused entries from the PlayerName config, often
 * swaps the name for a random numbered one, and queues every issued name so GetPlayerName returns
 * them in order. ClearName empties both records between matches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PlayerNameMgr : MonoSingleton<PlayerNameMgr>
{
    public List<PlayerName> playerNames { get; private set; }
    void Awake()
    {
        var json = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig("PlayerName");
        playerNames = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<List<PlayerName>>(json);
    }
    List<int> list = new List<int>();
    Queue<PlayerName> queue = new Queue<PlayerName>();
    public void AddPlayerName(PlayerName playerName)
    {

        // Marks index 0 as used, so AI picks skip that entry.
        list.Add(0);
        queue.Enqueue(playerName);
    }

    public PlayerName AddAIPlayerName()
    {
        int i = Random.Range(1, playerNames.Count);
        while (list.Contains(i))
        {
            i = Random.Range(0, playerNames.Count);
        }
        list.Add(i);

        // Higher levels see more config names: level 1 gives 0.915, level 24 gives 0.11, and level
        // 25 onward is clamped to 0.1.
        var probability = 0.95f-0.035f*StaticConstVariable.gameData.playerLevel;
        if(probability<0.1f)
        {
            probability = 0.1f;
        }

        PlayerName playerName ;
        if (Random.Range(0f, 1f) < probability)
        {

            // The random name keeps the config entry's Id.
            playerName = new PlayerName();
            playerName.Id = playerNames[i].Id;
            playerName.Name = "玩家#" + Random.Range(100000, 999999);
            queue.Enqueue(playerName);
        }
        else
        {
            playerName = playerNames[i];
            queue.Enqueue(playerName);
        }
        return playerName;
    }

    public void ClearName()
    {
        list.Clear();
        queue.Clear();
    }

    public PlayerName GetPlayerName()
    {
        if (queue.Count > 0)
        {
            return queue.Dequeue();
        }
        return null;
    }
}
