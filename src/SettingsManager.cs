/*
 * Loads the settings save at startup, falling back to the Settings defaults when none exists. It
 * publishes the result through StaticConstVariable.settings and writes it straight back so the
 * file exists.
 */
using UnityEngine;

public class SettingsManager : MonoSingleton<SettingsManager>
{
    private const string settingsFile = "settings";
    void Awake()
    {
        Read();
    }
    public void Read()
    {
        var setting = MonoSingleton<ModuleManager>.Instance.iOManager.ReadToObjectFromFile<Settings>(settingsFile);
        if (setting == null)
        {
            setting = new Settings();
        }
        StaticConstVariable.settings = setting;

        Write();
    }

    public void Write()
    {
        MonoSingleton<ModuleManager>.Instance.iOManager.WriteToJsonAndSave(StaticConstVariable.settings, settingsFile);
    }
}
