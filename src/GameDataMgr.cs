/*
 * Loads the saved player progress at startup and publishes it with the GameInit config through
 * StaticConstVariable. With no save it builds a first one from the config's coin and diamond
 * values, then saves again so the file exists.
 */
using UnityEngine;

public class GameDataMgr : MonoSingleton<GameDataMgr>
{
    private const string gameDataFile = "gameData";
    private const string GameInitFile = "GameInit";
    void Awake()
    {
        Read();
    }
    public void Read()
    {
        var gameData = MonoSingleton<ModuleManager>.Instance.iOManager.ReadToObjectFromFile<GameData>(gameDataFile);
       
        var json = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig(GameInitFile);
        var gameInit = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<GameInit>(json);
        StaticConstVariable.gameInit= gameInit;
        // With no save, only coin and diamond come from GameInit; the other fields keep the
        // GameData defaults.
        if (gameData == null)
        {
            gameData = new GameData();
            gameData.coin = gameInit.coin;
            gameData.diamond = gameInit.diamond;
        }

        StaticConstVariable.gameData = gameData;
      
        Write();
    }

    public void Write(bool isUpdate=true)
    {
        MonoSingleton<ModuleManager>.Instance.iOManager.WriteToJsonAndSave(StaticConstVariable.gameData, gameDataFile);
        // Passing false saves silently and skips the gameData event.
        if(isUpdate)
        {
            MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
        }
    }
}
