/*
 * Maps each SoundType to a list of clip names and caches loaded AudioClips by name. Init fills the
 * table with one name per type; GetClip loads from Resources on first request and reuses the
 * cached clip after that; GetRandom picks a random name for a type. Access goes through the lazily
 * created Instance because the constructor is private.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SoundData
{
    public Dictionary<SoundType, List<string>> resDic;
    public Dictionary<string, AudioClip> audioClipDic;

    private SoundData()
    {
        resDic = new Dictionary<SoundType, List<string>>();
        audioClipDic = new Dictionary<string, AudioClip>();
        // Runs from the constructor; a second Init would throw, because Dictionary.Add rejects
        // existing keys.
        Init();
    }

    private static SoundData _instance = null;
    public static SoundData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SoundData();
            }
            return _instance;
        }
    }

    public void Init()
    {
        List<string> nameList = new List<string>();
        nameList.Add("BG");
        resDic.Add(SoundType.Bk, nameList);

        nameList = new List<string>();
        nameList.Add("death");
        resDic.Add(SoundType.Death, nameList);

        nameList = new List<string>();
        nameList.Add("blast");
        resDic.Add(SoundType.Explode, nameList);

        nameList = new List<string>();
        nameList.Add("put");
        resDic.Add(SoundType.Put, nameList);

        nameList = new List<string>();
        nameList.Add("buff");
        resDic.Add(SoundType.Buff, nameList);
    }

    public AudioClip GetClip(string soundName)
    {
        AudioClip clip;
        if (audioClipDic.ContainsKey(soundName))
        {
            clip = audioClipDic[soundName];
        }
        else
        {
            // A failed load is not cached, so each later request for that name loads and logs
            // again.
            clip = Resources.Load<AudioClip>(AssetPathUtil.GetSoundPath(soundName));
            if (clip != null)
            {
                audioClipDic.Add(soundName, clip);
            }
            else
                Debuger.Log("找不到音频：" + soundName);
        }
        return clip;
    }

    public AudioClip GetClip(SoundType type, int resID)
    {
        // Only a known type with an index inside its list reaches the name lookup.
        if (resDic.ContainsKey(type) && resID < resDic[type].Count)
        {
            return GetClip(resDic[type][resID]);
        }
        // An unknown type or too large an index yields a new AudioClip rather than null.
        return new AudioClip();
    }

    public AudioClip GetRandom(SoundType type)
    {
        if (resDic.ContainsKey(type))
        {
            // Range(int, int) excludes the upper bound, so with one name per type the index is
            // always 0.
            return GetClip(type, UnityEngine.Random.Range(0, resDic[type].Count));
        }
        // An unknown type gives null, which playMusicSound treats as clearing the source.
        return null;
    }
}
