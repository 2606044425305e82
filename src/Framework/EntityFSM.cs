using UnityEngine;

/// <summary>
/// One state of a fighter's PlayerFSM. Enter and Exit add and remove the state's listeners.
/// </summary>
public class EntityFSM
{
    protected Transform transform;
    protected PlayerFSM fsm;

    public virtual void Enter()
    {
        AddListener();
    }

    public virtual void Exit()
    {
        RemoveListener();
    }

    public virtual void Update()
    {
    }

    public virtual void AddListener()
    {
    }

    public virtual void RemoveListener()
    {
    }

    /// <summary>
    /// Keeps the fighter upright, turned only about y, and inside the arena: x within ±14, and z
    /// within the half it stands on, split where PlayerBase.ResetFree splits the sides: [13, 40] on
    /// the enemy side (z > 11), else [-20, 3.5].
    /// </summary>
    protected void SetPosAndRotation()
    {
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        Vector3 position = transform.position;
        position.x = Mathf.Clamp(position.x, -14, 14);
        if (position.z > 11)
        {
            position.z = Mathf.Clamp(position.z, 13, 40);
        }
        else
        {
            position.z = Mathf.Clamp(position.z, -20, 3.5f);
        }
        transform.position = position;
    }
}
