/// <summary>
/// 行为节点执行状态
/// </summary>
public enum BHTreeNodeStatus
{
    None,
    Start,
    Running,
    End,
    Dispose,
}
