/*
 * Creates one parent transform per unit category under a SceneParent object and attaches units to
 * them. InitScene must run before AddUnit, which picks the root by unit type and moves the unit to
 * its born position. ClearSceneData only drops the references.
 */
using UnityEngine;

public class SceneUtils : Singleton<SceneUtils>
{
    public SceneUtils()
    { }

    public Transform m_fixedNpcRootTransform
    {
        get;
        private set;
    }

    public Transform m_npcRootTransform
    {
        get;
        private set;
    }

    public Transform m_playerRootTransform
    {
        get;
        private set;
    }

    public Transform m_otherRootTransform
    {
        get;
        private set;
    }

    public Transform m_resPoolRootTransform
    {
        get;
        private set;
    }

    public void AddUnit(UnitBase unit)
    {
        Transform parent = null;
        // Hero and Player share the player root. Every type without its own case, bombs and
        // explodes included, goes under the other root.
        switch (unit.Type)
        {
            case UnitType.FixedNpc:
            {
                parent = m_fixedNpcRootTransform;
                break;
            }
            case UnitType.Player:
            case UnitType.Hero:
            {
                parent = m_playerRootTransform;
                break;
            }
            case UnitType.Npc:
            {
                parent = m_npcRootTransform;
                break;
            }
            default:
            {
                parent = m_otherRootTransform;
                break;
            }
        }

        unit.transform.parent = parent;
        // Placement uses m_bornPosition, so InitData must have set it first, as UnitFactory does.
        unit.position = unit.m_bornPosition;
    }

    public void InitScene()
    {
        InitRootTransform();
    }

    #region private methods

    private void InitRootTransform()
    {
        // Requires a "GameOnly" object in the scene; without it gameOnly is null and this throws.
        GameObject gameOnly = GameObject.Find("GameOnly");
        var sceneParent = new GameObject("SceneParent");
        sceneParent.transform.parent = gameOnly.transform;
        Transform root = sceneParent.transform;

        m_fixedNpcRootTransform = CreateUnitRoot("FixedNpcRoot", root);
        m_npcRootTransform = CreateUnitRoot("NpcRoot", root);
        m_playerRootTransform = CreateUnitRoot("PlayerRoot", root);
        m_otherRootTransform = CreateUnitRoot("OtherRoot", root);
        m_resPoolRootTransform = CreateUnitRoot("ResPoolRoot", root);
    }

    private Transform CreateUnitRoot(string rootName, Transform rootParent)
    {
        // The object initializer sets the new object's transform parent, so each root becomes a
        // child of rootParent.
        return new GameObject(rootName)
        {
            transform = { parent = rootParent }
        }.transform;
    }

    #endregion

    public void ClearSceneData()
    {
        // Only the references are cleared; the GameObjects are not destroyed here. AddUnit
        // afterwards gets null parents until InitScene runs again.
        m_fixedNpcRootTransform = null;
        m_npcRootTransform = null;
        m_playerRootTransform = null;
        m_otherRootTransform = null;
        m_resPoolRootTransform = null;
    }
}
