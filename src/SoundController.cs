/*
 * Plays sound effects through a pool of AudioSource instances, so several clips can sound at once.
 * Awake keeps one controller reachable through Instance and destroys any later duplicate. Start
 * creates the holder object and fetches the SoundLibrary, so playback has to wait until Start has
 * run. PlaySoundEffect looks up a clip by group and name, then takes a queued source or
 * instantiates one from the prefab and lists it as active. Each frame, Update deactivates sources
 * that have stopped playing and returns them to the queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SoundLibrary))]
public class SoundController : MonoBehaviour
{
	//pooled audiosource system, for when you need the system to play multiple sound effects at the same time
    [Header("Audio Source Pool System")]
    [SerializeField] private int defaultSoundEffectAmount = 5;
    [SerializeField] private int defaultMusicAmount = 1;
    [SerializeField] private AudioSource audioSourcePrefab;
    /// <summary>
    /// Idle sources waiting for reuse; they stay deactivated while queued.
    /// </summary>
    Queue<AudioSource> pooledAudioSource = new Queue<AudioSource>();
    /// <summary>
    /// Sources currently playing; Update moves finished ones back into the queue.
    /// </summary>
    List<AudioSource> activePooledAudioSource = new List<AudioSource>();

    private SoundLibrary soundLibrary;

    private GameObject poolObjectHolder;

    private static SoundController _instance;
    public static SoundController Instance => _instance;

    private void Awake()
    {

        // A second controller destroys its whole GameObject, and the first one stays the instance.
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        _instance = this;
    }

    void Start()
    {
        poolObjectHolder = new GameObject("Pooled AudioSource Holder");
        poolObjectHolder.transform.SetParent(this.gameObject.transform);

        soundLibrary = this.gameObject.GetComponent<SoundLibrary>();
    }

    void Update()
    {
        if(activePooledAudioSource.Count > 0)
        {
            for (int i = 0; i < activePooledAudioSource.Count; i++)
            {
                if(!activePooledAudioSource[i].isPlaying)
                {
                    pooledAudioSource.Enqueue(activePooledAudioSource[i]);
                    activePooledAudioSource[i].gameObject.SetActive(false);
                    activePooledAudioSource.RemoveAt(i);
                    i--;//the next source now stands at i
                }
            }
        }
    }

    public void PlaySoundEffect(Vector3 position, string group, string name)
    {
        PlayAudioClip(position, GetSoundEffect(group, name));
    }

    private void PlayAudioClip(Vector3 position, AudioClip audioClip)
    {
        AudioSource tempAudioSource;

        // The pool grows on demand: when the queue is empty, a new source is made from the prefab
        // and parented under the holder, so it can be reused later.
        if (pooledAudioSource.Count == 0)
        {
            tempAudioSource = Instantiate(audioSourcePrefab);
            tempAudioSource.transform.SetParent(poolObjectHolder.transform);
        }
        else
        {
            tempAudioSource = pooledAudioSource.Dequeue();
            tempAudioSource.gameObject.SetActive(true);
        }

        activePooledAudioSource.Add(tempAudioSource);
        tempAudioSource.transform.position = position;
        tempAudioSource.clip = audioClip;
        tempAudioSource.Play();
    }

    private AudioClip GetRandomSoundEffectFromGroup(string groupName)
    {
        for (int i = 0; i < soundLibrary.SoundEffectGroup.Length; i++)
        {
            if(soundLibrary.SoundEffectGroup[i].Name == groupName)
            {
                // Picks one clip at random; integer Random.Range excludes its upper bound, so with
                // 3 effects the index is 0, 1 or 2.
                return soundLibrary.SoundEffectGroup[i].SoundEffects[Random.Range(0, soundLibrary.SoundEffectGroup[i].SoundEffects.Length)].File;
            }
        }

        // Null when no group has that name.
        return null;
    }

    public AudioClip GetSoundEffect(string group, string name)
    {
        for (int i = 0; i < soundLibrary.SoundEffectGroup.Length; i++)
        {
            // The first match wins; if this group lacks the name, the search goes on through later
            // groups with the same name.
            if (soundLibrary.SoundEffectGroup[i].Name == group)
            {
                for (int j = 0; j < soundLibrary.SoundEffectGroup[i].SoundEffects.Length; j++)
                {
                    if (soundLibrary.SoundEffectGroup[i].SoundEffects[j].Name == name)
                    {
                        return soundLibrary.SoundEffectGroup[i].SoundEffects[j].File;
                    }
                }
            }
        }

        return null;
    }

    private AudioClip GetMusic(string group, string name)
    {
        for (int i = 0; i < soundLibrary.MusicGroup.Length; i++)
        {
            if (soundLibrary.MusicGroup[i].Name == group)
            {
                for (int j = 0; j < soundLibrary.MusicGroup[i].Music.Length; j++)
                {
                    if (soundLibrary.MusicGroup[i].Music[j].Name == name)
                    {
                        return soundLibrary.MusicGroup[i].Music[j].File;
                    }
                }
            }
        }

        return null;
    }

}
