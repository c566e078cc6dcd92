using System.Collections.Generic;

/// <summary>
/// 角色行为树: 每帧按优先级(死亡 > 受控 > 技能 > 移动 > 闲置)选出第一个满足条件的选择节点执行
/// </summary>
public class BHTreeManager : System.IDisposable
{
    private List<BHTreeSelectorBase> _selectorList;
    private BHTreeSelectorBase _currSelector;

    public BHTreeManager(Fighter fighter)
    {
        _selectorList = new List<BHTreeSelectorBase>();
        _selectorList.Add(new BHTreeDeadSeletor(fighter));
        _selectorList.Add(new BHTreeCtrlSelector(fighter));
        _selectorList.Add(new BHTreeSkillSelector(fighter));
        _selectorList.Add(new BHTreeMoveSeletor(fighter));
        _selectorList.Add(new BHTreeIdleSeletor(fighter));
    }

    public void Update()
    {
        if (_selectorList == null)
        {
            return;
        }

        BHTreeSelectorBase next = null;
        for (int i = 0; i < _selectorList.Count && next == null; i++)
        {
            next = _selectorList[i].DoCheck();
        }
        ChangeSelector(next);

        if (_currSelector != null)
        {
            _currSelector.Update();
        }
    }

    //强制切换到某个行为
    public void ChangeSelectorByType(BHTreeSelectorType type)
    {
        if (_selectorList == null)
        {
            return;
        }
        ChangeSelector(_selectorList.Find(s => s.SelectorType == type));
    }

    public bool IsInSelector(BHTreeSelectorType type)
    {
        return _currSelector != null && _currSelector.SelectorType == type;
    }

    private void ChangeSelector(BHTreeSelectorBase next)
    {
        if (next == _currSelector)
        {
            return;
        }
        if (_currSelector != null)
        {
            _currSelector.OnEnd();
        }
        _currSelector = next;
        if (_currSelector != null)
        {
            _currSelector.OnBegin();
        }
    }

    public void Dispose()
    {
        if (_selectorList == null)
        {
            return;
        }
        foreach (BHTreeSelectorBase item in _selectorList)
        {
            item.Dispose();
        }
        _selectorList.Clear();
        _selectorList = null;
        _currSelector = null;
    }
}
