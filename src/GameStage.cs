/*
 * Base for the stages GameStageMachine switches between; Begin, Update and End are empty hooks for
 * subclasses.
 */
using UnityEngine;

//阶段基类
public class GameStage
{
    protected GameStageMachine.StageType _stageType;

    public GameStage()
    {
        _stageType = GameStageMachine.StageType.None;
    }
    public virtual void Begin()
    {

    }
    public virtual void Update()
    {

    }

    public virtual void End()
    {

    }
}
