/*
 * Shows a name tag that follows a character's head. CreateNameBar puts the prefab under the UI
 * root and sets up its NamebarTool. LateUpdate then maps the followed transform into UI space
 * every frame and destroys the tag once that transform is gone.
 */
using UnityEngine;

/// <summary>
/// 头顶昵称条: 跟随角色模型显示在其头顶, 模型销毁后自己也销毁
/// </summary>
public class NamebarTool : MonoBehaviour
{
    //头顶高度
    private static readonly Vector3 HEAD_OFFSET = new Vector3(0, 2.0f, 0);

    private Transform _follow;
    private UILabel _nameLabel;
    private GameObject _helpObj;
    private GameObject _volObj;

    /// <summary>
    /// 创建昵称条, kind: 昵称条样式, 目前只有0(玩家)
    /// </summary>
    public static GameObject CreateNameBar(string text, Transform follow, int kind)
    {
        // Returns null when the prefab cannot be loaded, so callers must check the result.
        GameObject bar = Singleton<GameResMgr>.Instance.GetUIPrefabByName(GamePanelResName.NameBar);
        if (bar == null)
        {
            return null;
        }
        Singleton<UIManager>.Instance.AddChild(bar);

        NamebarTool tool = bar.GetComponent<NamebarTool>();
        if (tool == null)
        {
            tool = bar.AddComponent<NamebarTool>();
        }
        tool.Init(text, follow, kind);
        return bar;
    }

    private void Init(string text, Transform follow, int kind)
    {
        _follow = follow;
        // The prefab must have children named Label_Name, Sprite_Help and Sprite_Vol; otherwise
        // Find returns null and these lines throw.
        _nameLabel = transform.Find("Label_Name").GetComponent<UILabel>();
        _helpObj = transform.Find("Sprite_Help").gameObject;
        _volObj = transform.Find("Sprite_Vol").gameObject;
        _nameLabel.text = text;
        SetHelpObjStatu(false);
        SetVolObjStatu(false);
        UpdatePosition();
    }

    //求救图标(被禁锢)
    public void SetHelpObjStatu(bool value)
    {
        if (_helpObj != null)
        {
            _helpObj.SetActive(value);
        }
    }

    //说话图标
    public void SetVolObjStatu(bool value)
    {
        if (_volObj != null)
        {
            _volObj.SetActive(value);
        }
    }

    void LateUpdate()
    {
        //跟随的角色已销毁
        if (_follow == null)
        {
            Destroy(gameObject);
            return;
        }
        UpdatePosition();
    }

    private void UpdatePosition()
    {
        Camera sceneCamera = Camera.main;
        Camera uiCamera = UICamera.mainCamera;
        if (_follow == null || sceneCamera == null || uiCamera == null)
        {
            return;
        }
        // The head point goes through the scene camera to viewport coordinates and then back out
        // through the UI camera, so a head at viewport (0.5, 0.5) lands at the UI camera's centre;
        // z is set to 0 to keep the tag on the UI plane.
        Vector3 pos = uiCamera.ViewportToWorldPoint(sceneCamera.WorldToViewportPoint(_follow.position + HEAD_OFFSET));
        pos.z = 0;
        transform.position = pos;
    }
}
