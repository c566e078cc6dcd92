/*
 * MonoBehaviour that publishes itself through a static instance in Awake and, in Start, builds
 * four AudioSources under a child SoundParent: a looping background source and non-looping sources
 * for explosion, death and put sounds. Play calls pick the source for a sound type, fetch a random
 * clip from SoundData and restart the source with it. Base volumes are 0.1 for background and 0.5
 * for effects, and setAllVol scales all of them together.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance { get; private set; }
    public AudioSource ASBackGround;
    public AudioSource m_asExplode;
    public AudioSource m_asDeath;
    public AudioSource m_asPut;

    void Awake()
    {
        // If more than one exists, the last Awake sets the instance.
        instance = this;
    }

    void Start()
    {
        // The sources exist only after Start has run.
        GameObject soundParent = new GameObject("SoundParent");
        soundParent.transform.parent = this.transform;
        GameObject soundSource = new GameObject("SourceBackGround");
        soundSource.transform.parent = soundParent.transform;
        ASBackGround = soundSource.AddComponent<AudioSource>();
        ASBackGround.loop = true;
        ASBackGround.volume = 0.1f;
        soundSource = new GameObject("ExplodeSource");
        soundSource.transform.parent = soundParent.transform;
        m_asExplode = soundSource.AddComponent<AudioSource>();
        m_asExplode.loop = false;
        m_asExplode.playOnAwake = false;
        m_asExplode.volume = 0.5f;

        soundSource = new GameObject("DeadthSource");
        soundSource.transform.parent = soundParent.transform;
        m_asDeath = soundSource.AddComponent<AudioSource>();
        m_asDeath.loop = false;
        m_asDeath.playOnAwake = false;
        m_asDeath.volume = 0.5f;

        soundSource = new GameObject("PutSource");
        soundSource.transform.parent = soundParent.transform;
        m_asPut = soundSource.AddComponent<AudioSource>();
        m_asPut.playOnAwake = false;
        m_asPut.loop = false;
        m_asPut.volume = 0.5f;
    }

    public void PlayBack(SoundType type)
    {
        playMusicSound(ASBackGround, SoundData.Instance.GetRandom(type));
    }

    private void playMusicSound(AudioSource source, AudioClip clip, bool force = false)
    {
        // Whatever the source is playing is cut off, so a new explosion replaces one still
        // sounding.
        if (source.isPlaying)
            source.Stop();

        // A null clip leaves the source silent with no clip assigned.
        if (clip != null)
        {
            source.clip = clip;
            source.Play();
        }
        else
            source.clip = null;
    }

    public void PlayEffectSound(SoundType type)
    {
        AudioSource source = GetEffectAudioSource(type);
        if (source == null)
            return;
        playMusicSound(source, SoundData.Instance.GetRandom(type));
    }

    AudioSource GetEffectAudioSource(SoundType type)
    {
        // Death and buff sounds share one source, so each interrupts the other.
        if (type == SoundType.Death || type == SoundType.Buff)
            return m_asDeath;
        if (type == SoundType.Explode)
            return m_asExplode;
        if (type == SoundType.Put)
            return m_asPut;
        // Background and any other type have no effect source and are ignored.
        return null;
    }

    public void setAllVol(float vol)
    {
        Debuger.Log("setAllVol:" + vol);
        // A vol of 0.8 gives background 0.08 and each effect 0.4.
        ASBackGround.volume = vol * 0.1f;
        m_asExplode.volume = vol * 0.5f;
        m_asDeath.volume = vol * 0.5f;
        m_asPut.volume = vol * 0.5f;
    }
}
