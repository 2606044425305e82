/// <summary>
/// Serializable records of per-level AI tuning, attack chance and timing ranges, each row keyed by
/// its Level field.
/// </summary>
[System.Serializable]
public class AIBehaviour
{
    public int Level;
    public int Attack;                     //攻击概率
    public int MoveChangeTime;         //变本周期的开始时间（秒）
}

[System.Serializable]
public class AIAction
{
    public int Level;
    public float IdleMinTime;
    public float IdleMaxTime;
    public float AttackMinTime;
    public float AttackMaxTime;
    public float AttackToward;         //朝向越精准的概率
}
