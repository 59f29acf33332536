/*
 * Plays game audio through AudioSources that it adds to its own object at start: five sound
 * channels, one looping ambient channel and one looping music channel. Each frame the volumes are
 * reset from GameGlobals, so volume settings take effect without any other call. When a
 * System-tagged object holds LevelData, its settings choose the ambient clip and the scene name
 * chooses the music. The fades change the global AudioListener volume, so they affect every source
 * at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SfxPlayer : MonoBehaviour {

    GameObject systemObj;
    /// <summary>
    /// PlaySound expects a channelID from 0 to 4.
    /// </summary>
    AudioSource[] audioChannel = new AudioSource[5];    // SOUNDS
    AudioSource[] ambientChannel = new AudioSource[1];  // AMBIENT
    AudioSource[] musicChannel = new AudioSource[1];    // MUSIC

    void Start()
    {
        Init();
    }

    void Update()
    {
        audioChannel[0].volume = GameGlobals.sfxVolume;
        audioChannel[1].volume = GameGlobals.sfxVolume;
        audioChannel[2].volume = GameGlobals.sfxVolume;
        audioChannel[3].volume = GameGlobals.sfxVolume;
        audioChannel[4].volume = GameGlobals.sfxVolume;

        // Ambient plays at 70 percent of the sound volume, so a setting of 0.5 plays it at 0.35.
        ambientChannel[0].volume = 0.7f * GameGlobals.sfxVolume;

        musicChannel[0].volume = 1 * GameGlobals.musicVolume;
    }

    void Init()
    {
        AudioListener.volume = 1;
        systemObj = GameObject.FindGameObjectWithTag("System");
        audioChannel[0] = gameObject.AddComponent<AudioSource>();
        audioChannel[1] = gameObject.AddComponent<AudioSource>();
        audioChannel[2] = gameObject.AddComponent<AudioSource>();
        audioChannel[3] = gameObject.AddComponent<AudioSource>();
        audioChannel[4] = gameObject.AddComponent<AudioSource>();
        ambientChannel[0] = gameObject.AddComponent<AudioSource>();
        ambientChannel[0].loop = true;
        musicChannel[0] = gameObject.AddComponent<AudioSource>();
        musicChannel[0].loop = true;

        // Without a System object no ambient sound or music is started, though all the channels
        // still exist.
        if (systemObj != null)
        {
            int ambientSoundIndex = systemObj.GetComponent<LevelData>().levelSettings.environment;
            bool exterior =  systemObj.GetComponent<LevelData>().levelSettings.exterior;
            // if level is exterior then ambient sound is depending of envrironment
            if (exterior)
            {
                // Only environments 0 to 3 pick a clip; any other value leaves the ambient channel
                // silent on exterior maps.
                if (ambientSoundIndex == 0)     // beach
                    PlayAmbientSound(ResData.Sounds.GameSounds.ambient[0]);
                if (ambientSoundIndex == 1)     // jungle day
                    PlayAmbientSound(ResData.Sounds.GameSounds.ambient[1]);
                if (ambientSoundIndex == 2)     // desert
                    PlayAmbientSound(ResData.Sounds.GameSounds.ambient[2]);
                if (ambientSoundIndex == 3)     // jungle night
                    PlayAmbientSound(ResData.Sounds.GameSounds.ambient[3]);
            }
            else
            {   // level is interior. Play default ambient sound
                PlayAmbientSound(ResData.Sounds.GameSounds.ambient[0]);
            }

            if (SceneManager.GetActiveScene().name == "Menu")
                PlayMusic(ResData.Music.mainMenu, false);
            else
                PlayMusic(ResData.Music.inGameMusic[Random.Range(0, ResData.Music.inGameMusic.Length)],true);

        }
        

    }

    public void PlaySound(int channelID, AudioClip sound)
    {
        audioChannel[channelID].clip = sound;
        audioChannel[channelID].Play();
    }

    public void PlayAmbientSound(AudioClip sound)
    {
        ambientChannel[0].clip = sound;
        ambientChannel[0].Play();
    }

    public void PlayMusic(AudioClip sound, bool startAtRandomPosition)
    {
        musicChannel[0].clip = sound;
        if (startAtRandomPosition)
            musicChannel[0].time = Random.Range(0, 40);
        musicChannel[0].Play();
    }

    public void fadeIn()
    {
        StartCoroutine(SoundsFadeIn());
    }

    public void fadeOut()
    {
        StartCoroutine(SoundsFadeOut());
    }

    IEnumerator SoundsFadeIn()
    {
        AudioListener.volume = 0f;
        // Rises 0.5 per second, so reaching full volume takes about two seconds.
        while (AudioListener.volume < 1f)
        {
            AudioListener.volume += 0.5f * Time.deltaTime;
            yield return null;
        }
    }

    IEnumerator SoundsFadeOut()
    {
        AudioListener.volume = 1f;
        // Falls 0.3 per second, about 3.3 seconds from full volume to silence.
        while (AudioListener.volume > 0f)
        {
            AudioListener.volume -= 0.3f * Time.deltaTime;
            yield return null;
        }
    }
}
