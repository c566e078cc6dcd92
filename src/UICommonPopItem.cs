/*
 * Common pop-up: loads the COMMON prefab and, when shown, slides up from y 160 to 245 over 0.8
 * seconds.
 */
using UnityEngine;

public class UICommonPopItem : UIPopItemBase
{
    public UICommonPopItem(string content)
        : base(content)
    { }

    protected override void OnInitDisplayObject()
    {
        _resName    = GamePopItemResName.COMMON;
        _popType    = PopType.Common;
        // Name and type must be set before the base call, which loads the prefab by that name.
        base.OnInitDisplayObject();

        _uiLabel = _transform.Find("Label_Pop").GetComponent<UILabel>();
    }

    public override void Show()
    {
        _startPosition  = new Vector3(0, 160, 0);
        _targetPosition = new Vector3(0, 245, 0);
        _animationTime  = 0.8f;
        base.Show();

        _uiLabel.text = _content;
    }
}
