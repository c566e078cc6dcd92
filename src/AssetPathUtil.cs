/// <summary>
/// 资源路径: Resources下的相对路径(开发模式), 资源包地址
/// </summary>
public static class AssetPathUtil
{
    //资源包目录
    public const string AB_ROOT = "AssetBundles/";

    //场景npc资源包
    public const string NPC_RES_URL = AB_ROOT + "npc";

    public static string GetGameUIPath(string name)
    {
        return "UI/" + name;
    }

    public static string GetGameNpcPath(string name)
    {
        return "Npc/" + name;
    }

    public static string GetIconPath(string name)
    {
        return "Icon/" + name;
    }

    public static string GetSkillPreviewPath(string name)
    {
        return "SkillPreview/" + name;
    }

    public static string GetGameXmlPath(string name)
    {
        return "Xml/" + name;
    }

    public static string GetSoundPath(string name)
    {
        return "Sound/" + name;
    }

    public static string GetMaterialPath(string name)
    {
        return "Material/" + name;
    }

    public static string GetGameScenePath(string mapId)
    {
        return AB_ROOT + "scene_" + mapId;
    }
}
