/*
 * Sets up the start menu scene. It opens the start and game-data windows, clears time-manager
 * events and player names, and schedules a task 100 ms later. That task clears events again,
 * collects effects and audio, clears double-kill state if that manager exists, may open the
 * level-reward window, and spawns the store scene. Game-data listeners are notified at once and
 * every 10 seconds, and a home.show analytics event is uploaded with a source field.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class StartScene : SingletonMono<StartScene>
{
    private void Start()
    {
        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.StartWindow);
        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.GameDataWindow);
        MonoSingleton<ModuleManager>.Instance.timeManager.RemoveEvent();

        MonoSingleton<ModuleManager>.Instance.playerNameMgr.ClearName();

        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
        {

            MonoSingleton<ModuleManager>.Instance.timeManager.RemoveEvent();
            MonoSingleton<ModuleManager>.Instance.effectManager.CollectAllEffect();
                MonoSingleton<ModuleManager>.Instance.audioManger.CollectAllEffect();
            if (SingletonMono<DoubleKillManager>.Instance != null)
            {
                SingletonMono<DoubleKillManager>.Instance.Clear();
            }
            
            // The reward window opens only when IsCurrentReward is false and the player's level is
            // not 1.
            if (!MonoSingleton<ModuleManager>.Instance.playerLevelManager.IsCurrentReward() && StaticConstVariable.gameData.playerLevel != 1)
            {
                MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.LevelRewardWindow);
            }
            // The StoreScene object is created here, and its own Start hides it straight away.
            Instantiate(MonoSingleton<ModuleManager>.Instance.resManager.Load3DGameObject("StoreScene"));
        }), 100);

        // The first call comes without delay and then repeats every 10 seconds while the scene
        // lives.
        InvokeRepeating("UpdateUIGameData", 0, 10);
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("source", "二级页面");
        MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("home.show", data);

        
    }
    void UpdateUIGameData()
    {
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
    }
}
