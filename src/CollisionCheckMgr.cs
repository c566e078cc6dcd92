/*
 * Runs the client-side collision pass for the hero: a scene check against grid data, then unit
 * checks against nearby NPC blocks and all bombs. Init must run before use, loading scene cells
 * from SceneInterface.GridData and unit colliders by the current map id, and Clear resets both.
 * SrvMoveMgr.Update drives Update, which does nothing while MainEntry.MoveByServer is true.
 * GetNextPosClient predicts the hero's next position, and OnClearCollider strips Unity colliders
 * from a GameObject and its children.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class CollisionCheckMgr
{
    public ColliderUnit m_ColliderUnit;

    public ColliderScene m_ColliderScene;

    public CollisionCheckMgr()
    {
        m_ColliderUnit = ColliderUnit.Instance;
        m_ColliderScene = new ColliderScene();

    }
    private static CollisionCheckMgr m_instance = null;
    /// <summary>
    /// Created on first access; the constructor takes the shared ColliderUnit and a fresh
    /// ColliderScene.
    /// </summary>
    public static CollisionCheckMgr Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new CollisionCheckMgr();

            return m_instance;
        }
    }

    public void Update()
    {
        if (MainEntry.MoveByServer == false)
        {
            TestHero();
        }
    }

    private void TestHero()
    {
        Hero hero = PlayerMgr.Instance.m_hero;

        // Without a hero or its behaviour data there is nothing to move, so the pass is skipped.
        if (hero == null || hero.BHTreeData == null)
        {
            return;
        }


        bool ishit = m_ColliderScene.CheckScene(hero);


        // With no scene hit, the collision direction falls back to the normal move direction, so
        // the unit check starts from the intended heading.
        if (ishit == false)
        { 
            //走正常的usercmd.MsgAIMove
            hero.BHTreeData.m_vectCollisionMoveDir = hero.BHTreeData.m_vectNormalMoveDir;
        }

       

        // The hero's grid cell is needed for the neighbour lookup below.
        if (hero == null || hero.m_astarNode == null)
        {
            return;
        }

        //获取周围9个格子的index
        List<int> checkList = SceneInterface.Instance.GetNearNodes(hero.m_astarNode.m_cellX, hero.m_astarNode.m_cellZ);

        //获取周围9个格子的碰撞块
        List<Rectangle> recList = new List<Rectangle>();
        foreach (int item in checkList)
        {
            FixedNpc npc = NpcMgr.Instance.GetCollideNpc(item);

            // A cell's rectangle is used only when a collide NPC also stands there, so cells
            // without an NPC add nothing.
            if (m_ColliderUnit.m_ColliderData.DicRect.ContainsKey(item) && npc != null)
            {
                recList.Add(m_ColliderUnit.m_ColliderData.DicRect[item]);
            }
        }

        // Every bomb's box joins the list, not only bombs in the neighbouring cells.
        foreach (var item in BombMgr.Instance._DicBombs)
        {
            recList.Add(item.Value.m_collideBox);
        }

        //主角碰撞检测
        m_ColliderUnit.CheckCollider(checkList, hero, recList, ishit);

        foreach (var item in BombMgr.Instance._DicBombs)
        {
            //子弹碰撞检测
            m_ColliderUnit.CheckBombCollider(item.Value, hero, recList);
            
        }
        
    }

    /// <summary>
    /// 客户端移动预判定
    /// </summary>
    /// <returns></returns>
    public Vector3 GetNextPosClient()
    {
        Vector3 nextpos = Vector3.zero;
        Hero hero = PlayerMgr.Instance.m_hero;

        if (hero == null || hero.BHTreeData == null) {
            return nextpos;  
        }


        bool ishit = m_ColliderScene.CheckScene(hero);


        ishit = false;


        if (ishit == false)
        {
            //走正常的usercmd.MsgAIMove
            hero.BHTreeData.m_vectCollisionMoveDir = hero.BHTreeData.m_vectNormalMoveDir;
        }

       

        // When the hero has no grid cell yet, null is passed in place of the neighbour list.
        if (hero.m_astarNode != null)
        {
            //获取周围9个格子的index
            List<int> checkList = SceneInterface.Instance.GetNearNodes(hero.m_astarNode.m_cellX, hero.m_astarNode.m_cellZ);
            nextpos = m_ColliderUnit.GetCheckColliderPos(checkList, hero, false);

            return nextpos;
        }

        nextpos = m_ColliderUnit.GetCheckColliderPos(null, hero, false);
        return nextpos;
    }


    public void Clear()
    {
        m_ColliderUnit.Clear();
        m_ColliderScene.Clear();
    }

    /// <summary>
    /// Needs SceneInterface grid data and the BallCmdModel map id to be ready before it is called.
    /// </summary>
    public void Init()
    {
        //初始化场景格子类,角色类
        //场景信息只是局部格子类型信息
        m_ColliderScene.Init(SceneInterface.Instance.GridData);

        //碰撞体的信息是全局的
        m_ColliderUnit.Init(BallCmdModel.Instance.m_mapID.ToString());
    }


    //外部调用清除布景，墙Box等的碰撞体
    public void OnClearCollider(GameObject obj)
    {
        // A null object returns at once; otherwise its own Mesh and Box colliders go first.
        if (obj != null)
        {
            MeshCollider mesh = obj.GetComponent<MeshCollider>();
            BoxCollider box = obj.GetComponent<BoxCollider>();
            if (mesh != null)
            {
                UnityEngine.Object.Destroy(mesh);
            }
            if(box != null)
            {
                UnityEngine.Object.Destroy(box);
            }

        }
        else
        {
            return;
        }

        // Only direct children are visited, so colliders on grandchildren stay; Object.Destroy
        // takes effect at the end of the frame.
        for (int e = 0; e < obj.transform.childCount; e++)
        {
            Transform son = obj.transform.GetChild(e);
            if (son != null)
            {
                MeshCollider chilmesh = son.GetComponent<MeshCollider>();
                BoxCollider chilbox = son.GetComponent<BoxCollider>();
                if (chilmesh != null)
                {
                    UnityEngine.Object.Destroy(chilmesh);
                }
                if (chilbox != null)
                {
                    UnityEngine.Object.Destroy(chilbox);
                }
            }

        }
    }

}
