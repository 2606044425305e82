/*
 * Serializable stat record for one player, loaded from a per-mode config into
 * StaticConstVariable.playerData; PlayerCtrl reads moveSpeed and resumeHp back from that template
 * to end the Wild buff.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    public int picId=0;
    public int playerId;
    public float maxHP = 1000;
    public float hp = 1000;
    public float upgradeHp = 100f;
    public float atk = 50f;
    public float upgradeAtk = 50f;
    public float localScale = 1f;
    public float upgradeLocalScale = 0.08f;
    public bool isWild = false;
    public int killEnemyCount=0;
    public int hookEnemyCount = 0;
    public int doubleKill=0;
    public bool isInvincible=false;
    public bool isAtOpposite=false;
    public int hookId=0;
    public int weaponId=0;
    public float moveSpeed=10;
    public float rotateSpeed = 5;
    public int teamId = 1;  
    public string playerName = "";
    public float resumeHp = 0.02f;
    /// <summary>
    /// Wild buff length in seconds; PlayerCtrl multiplies it by 1000 for the scheduler.
    /// </summary>
    public float wildTime = 10;
    public int level = 1;
    public bool isBeHelp = false;
    public float InvincibleTime = 5;
}
