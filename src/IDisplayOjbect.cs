using UnityEngine;

/// <summary>
/// 有显示对象的接口
/// </summary>
public interface IDisplayOjbect
{
    GameObject DisplayObject { get; set; }
}
