using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// First instance survives scene loads and owns all audio sources; later instances only hand their
/// clip to it and destroy themselves.
/// </summary>
public class BackgroundMusic : MonoBehaviour {


    //Prefab template
    //(Drag and drop this prefab in the level pages and set "musicForThisScene"); 
    //(musicForThisScene is an AudioClip)

    //Volume goes between 0-1. For example 0.2 is for a decent overall volume for music clips.
    public float volume = 0.7f;

    
    //Global static helpers, to control if app is minimized.
    public static bool muteOnPause = false; // Integrate this to your pause controlls. This is only a helper to set.

    //Stuff for fade drawn from previous levels background music
    const float fadeTime = 1.5f;
    /// <summary>
    /// Volumes within this distance of their target stop fading, so fades end without overshoot
    /// jitter.
    /// </summary>
    const float snapRange = 0.01f;

    public AudioClip musicForThisScene;
    public bool startImmediately;

    /// <summary>
    /// Only the singleton creates this list; other instances never use theirs.
    /// </summary>
    List<AudioSource> sources;
    static BackgroundMusic singleton = null;
    bool callSingletonAfterLoad;

    float tempVolume;
   

    void Start () {
        // Values read here use 1 as off and 0 as on, matching the checks in FixedUpdate.
        GameController.soundOnOff = PlayerPrefs.GetInt("soundOnOff");
        GameController.musicOnOff = PlayerPrefs.GetInt("musicOnOff");
        tempVolume = volume;

        //This code makes the first instance the only instance, and just carry on the music clip
        if (singleton == null) {
            singleton = this;
            sources = new List<AudioSource>();
            callSingletonAfterLoad = true; // came from 1st scene
            DontDestroyOnLoad(gameObject);
        } else if (singleton != this) {
            callSingletonAfterLoad = true; // came from 2nd or later scenes
            
        }
    }

    /// <summary>
    /// Adds a looping source for a new clip; startNow drops all old sources, otherwise the new one
    /// fades in from silence.
    /// </summary>
    public void startTrack(AudioClip _music, float _volume, bool startNow) {
        tempVolume = _volume;
        
        // Same clip already playing keeps its source, so music continues across scenes.
        if (musicForThisScene != _music || sources.Count == 0) {
            musicForThisScene = _music;
            if (_music != null) {
                //new source
                GameObject g = new GameObject();
                g.transform.parent = transform;
                g.AddComponent<AudioSource>();
				g.GetComponent<AudioSource>().volume = startNow ? volume : 0;
				g.GetComponent<AudioSource>().clip = _music;
				g.GetComponent<AudioSource>().loop = true;
				g.GetComponent<AudioSource>().Play();
                
                //immediate
                if (startNow) {
                    foreach (AudioSource s in sources) {
                        s.Stop();
                        Destroy(s.gameObject);
                    }
                    sources.Clear();
                }

                //add new source to list
                sources.Add(g.GetComponent<AudioSource>());
            }
        }            
    }

    void OnApplicationPause(bool paused) {
        muteOnPause = paused;
    }

    void OnApplicationFocus(bool focused) {
        muteOnPause = !focused;
    }

    void FixedUpdate () {
        if (GameController.musicOnOff == 0 && !muteOnPause) {
            volume = tempVolume;
        }
        
        if (GameController.musicOnOff == 1 || muteOnPause) {
            volume = 0;
        }
        
        if (callSingletonAfterLoad) {
            if (!Application.isLoadingLevel) {
                // Waits for the level to finish loading; the very first track starts at full
                // volume since nothing is playing.
                singleton.startTrack (musicForThisScene, tempVolume, startImmediately || (this == singleton && sources.Count == 0));
                if (singleton == this) 
                    callSingletonAfterLoad = false;
                else
                    Destroy (gameObject);
            }
        } else {   
            
            //Fade it in
            float amount = volume / fadeTime * Time.fixedDeltaTime;
            List<AudioSource> remove = new List<AudioSource>();
            foreach (AudioSource s in sources) {
                bool audible = s.clip == musicForThisScene;
                float targetVol = audible ? volume : 0;

                // With one source left there is nothing to cross-fade, so it snaps to its target
                // or is dropped.
                if (sources.Count > 1) {
                    float currentVol = s.volume;
                    float dif = targetVol - currentVol;

                    if (Mathf.Abs(dif) > snapRange) {
                        float change = Mathf.Sign(dif) * amount;
                        float newVol = currentVol + change;

                        // remove silenced clips
                        if (!audible && newVol < snapRange)
                            remove.Add(s);

                        // Clamping to volume means a volume change also caps sources already
                        // fading.
                        newVol = Mathf.Clamp(newVol, 0.0f, volume);
                        s.volume = newVol;
                    }
                } else if (audible) {
                    s.volume = targetVol;
                } else {
                    remove.Add(s);
                }
            }

            // clean up removed audio sources
            foreach (AudioSource r in remove) {
                r.Stop();
                Destroy(r.gameObject);
                sources.Remove(r);
            }
        }
    }

}
