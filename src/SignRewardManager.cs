/*
 * Keeps the daily sign-in record: Awake loads the sign-reward table, then Read restores the saved
 * TodaySign and rolls it over when the stored date differs from today. A rollover either advances
 * the day counter and zeroes every daily counter and flag, or, after day 7, starts a fresh record.
 * The result is stored in StaticConstVariable.todaySign and saved immediately.
 */
using System.Collections.Generic;
using System;

public class SignRewardManager : MonoSingleton<SignRewardManager>
{
    /// <summary>
    /// The same name keys both the reward config and the save file, which are read through
    /// different managers.
    /// </summary>
    const string SignReward = "SignReward";
    void Awake()
    {
        var json = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig(SignReward);
        StaticConstVariable.signRewardList = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<List<SignReward>>(json);
        Read();
    }

    public void Read()
    {
        var todaySing = MonoSingleton<ModuleManager>.Instance.iOManager.ReadToObjectFromFile<TodaySign>(SignReward);
        if (todaySing == null)
        {
            // On first run this is a new record dated today, on day 1.
            todaySing = new TodaySign();
            StaticConstVariable.todaySign = todaySing;
        }
        else
        {
            //reset day
            StaticConstVariable.todaySign = todaySing;
            // Any date change counts as one day, however many days passed and whether or not the
            // previous day was signed.
            if (StaticConstVariable.todaySign.today != DateTime.Now.ToString("yyyy-MM-dd"))
            {
                // When the 7-day cycle is complete, a fresh record starts at day 1, keeping only the
                // guide flag.
                if (StaticConstVariable.todaySign.signDays == 7)
                {
                    if(StaticConstVariable.todaySign.isGuide)
                    {
                        StaticConstVariable.todaySign = new TodaySign();
                        StaticConstVariable.todaySign.isGuide = true;
                    }
                    else
                    {
                        StaticConstVariable.todaySign = new TodaySign();
                    }
                }
                else
                {
                    // For example, a record on signDays 3 becomes signDays 4, unsigned, with the
                    // turntable cost back to 30 and all match, ad and turntable counts at 0.
                    StaticConstVariable.todaySign.today = DateTime.Now.ToString("yyyy-MM-dd");
                    StaticConstVariable.todaySign.todayIsSign = false;
                    StaticConstVariable.todaySign.todayTwice = false;
                    StaticConstVariable.todaySign.signDays++;
                    StaticConstVariable.todaySign.click_turntable_times = 0;
                    StaticConstVariable.todaySign.isTodayLucky = false;
                    StaticConstVariable.todaySign.turntableDecreaseDiamond = 30;
                    StaticConstVariable.todaySign.normal_5v5_tuanzhan = 0;
                    StaticConstVariable.todaySign.normal_5v5_miaosha = 0;
                    StaticConstVariable.todaySign.normal_20v20_hunluan = 0;
                    StaticConstVariable.todaySign.normal_1v1_dantiao = 0;
                    StaticConstVariable.todaySign.random_5v5_tuanzhan = 0;
                    StaticConstVariable.todaySign.random_5v5_miaosha = 0;
                    StaticConstVariable.todaySign.random_20v20_hunluan = 0;
                    StaticConstVariable.todaySign.random_1v1_dantiao = 0;
                    StaticConstVariable.todaySign.wathchRewardVideo = 0;
                    StaticConstVariable.todaySign.wathcInterstitial = 0;
                }
            }
        }

        // Saves even when nothing changed.
        Write();
    }

    public void Write()
    {
        MonoSingleton<ModuleManager>.Instance.iOManager.WriteToJsonAndSave(StaticConstVariable.todaySign, SignReward);
    }

}
