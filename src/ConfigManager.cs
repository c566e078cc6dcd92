/*
 * Loads configuration tables from XML on first use and keeps one dictionary per record type.
 * GetTable gets the document named after the type from GameResMgr. ParseTable turns each item
 * element into an instance by copying its attributes into public fields of the same name, and the
 * caller's key selector indexes the results. The typed getters look up one record through Find.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;

/// <summary>
/// 配置表管理: 每张表是 Xml/表名.xml, 表名即配置类名, 每个 item 节点一条记录, 属性名即字段名.
/// 表在第一次用到时加载.
/// </summary>
public class ConfigManager : Singleton<ConfigManager>
{
    /// <summary>
    /// Keyed by record type; the key type K is fixed by the first GetTable call for that T, and a
    /// later call with a different K fails the cast.
    /// </summary>
    private Dictionary<Type, object> _dictTables = new Dictionary<Type, object>();

    public Dictionary<K, T> GetTable<K, T>(Func<T, K> getKey) where T : new()
    {
        object table;
        if (!_dictTables.TryGetValue(typeof(T), out table))
        {
            Dictionary<K, T> dict = new Dictionary<K, T>();
            XmlDocument xml = Singleton<GameResMgr>.Instance.GetXmlByName(typeof(T).Name);
            if (xml == null)
            {
                Debuger.LogError("[ConfigManager.GetTable() => 配置表:" + typeof(T).Name + "未找到!!!]");
            }
            else
            {
                foreach (T cfg in ParseTable<T>(xml))
                {
                    // The indexer is used rather than Add, so when two rows share a key the later
                    // row in the file wins: two items with Id="7" leave only the second.
                    dict[getKey(cfg)] = cfg;
                }
            }
            // A missing file is logged once, but an empty dictionary is still cached, so later
            // lookups find nothing and never try to load again.
            table = dict;
            _dictTables.Add(typeof(T), table);
        }
        return (Dictionary<K, T>)table;
    }

    /// <summary>
    /// 根节点下的 item 节点
    /// </summary>
    public static List<XmlElement> GetItems(XmlDocument xml)
    {
        List<XmlElement> items = new List<XmlElement>();
        foreach (XmlNode node in xml.DocumentElement.ChildNodes)
        {
            if (node is XmlElement && node.Name == "item")
            {
                items.Add((XmlElement)node);
            }
        }
        return items;
    }

    /// <summary>
    /// 属性按名字写入同名公有字段, 类里没有的属性(服务器用的)跳过
    /// </summary>
    public static List<T> ParseTable<T>(XmlDocument xml) where T : new()
    {
        List<T> list = new List<T>();
        foreach (XmlElement item in GetItems(xml))
        {
            T cfg = new T();
            foreach (XmlAttribute attr in item.Attributes)
            {
                FieldInfo field = typeof(T).GetField(attr.Name);
                if (field != null)
                {
                    // The invariant culture makes "1.5" parse to 1.5 on every locale; a value that
                    // cannot convert throws out of GetTable, and then nothing is cached.
                    field.SetValue(cfg, Convert.ChangeType(attr.Value, field.FieldType, CultureInfo.InvariantCulture));
                }
            }
            list.Add(cfg);
        }
        return list;
    }

    /// <summary>
    /// The class constraint lets an unknown key come back as null, which every getter below passes
    /// on.
    /// </summary>
    private static V Find<K, V>(Dictionary<K, V> dict, K key) where V : class
    {
        V value;
        dict.TryGetValue(key, out value);
        return value;
    }

    public RoleConfig GetRoleConfig(int career)
    {
        return Find(RoleConfig.Get(), career);
    }

    public SkillConfig GetSkillConfig(int id)
    {
        return Find(SkillConfig.Get(), id);
    }

    public BuffConfig GetBuffConfig(int id)
    {
        return Find(GetTable<int, BuffConfig>(c => c.Id), id);
    }

    public NPCConfig GetNPC(int id)
    {
        return Find(GetTable<int, NPCConfig>(c => c.Id), id);
    }

    public BombConfig GetBombConfig(int templateid)
    {
        return Find(GetTable<int, BombConfig>(c => c.Id), templateid);
    }

    public PropConfig GetPropConfig(int templateid)
    {
        return Find(GetTable<int, PropConfig>(c => c.Id), templateid);
    }

    public Dictionary<int, ServerConfig> GetServerConfigDic()
    {
        return GetTable<int, ServerConfig>(c => c.Key);
    }

    public GameConfig GetGameConfig(string key)
    {
        return Find(GetTable<string, GameConfig>(c => c.Key), key);
    }

    public CountryConfig GetCountryConfig(int id)
    {
        return Find(GetTable<int, CountryConfig>(c => c.Id), id);
    }
}
