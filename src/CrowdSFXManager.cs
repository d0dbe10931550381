/*
 * Plays crowd audio clips through a pool of AudioSource GameObjects and keeps their volume in step
 * with the global crowd volume. Awake orders the inspector specs to match strSounds, so a
 * CrowdSoundEffect cast to int indexes its spec, and prebuilds three inactive sources. Playing
 * moves a source from the inactive to the active list, and stopping moves finished ones back.
 * Volume is static, and changes to it rescale active sources and notify observers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Implemented by anything that must react to crowd volume changes; it receives the previous and
/// the new level.
/// </summary>
public interface CrowdSFXManagerObserver
{
    void CrowdSFXManagerVolumeChanged(float oldVolume, float newVolume);
}

public class CrowdSFXManager : MonoBehaviour
{
    // clip specs arranged in the order of strSounds
    private Crowd_Sound_Specs[] sounds_specs_Ordered;
    // to check that userdefied volume has been changed
    private float tempVol;

    public Crowd_Sound_Specs[] sounds_specs = new Crowd_Sound_Specs[0];

    private int PoolSize = 3;
    private List<GameObject> activePool = new List<GameObject>();
    private List<GameObject> deactivePool = new List<GameObject>();
    private List<CrowdSFXManagerObserver> observers = new List<CrowdSFXManagerObserver>();

    // sequence of sound clips are important 
    private string[] strSounds =
    {
        "wrb_sfx_crowd_intro",
        "wrb_sfx_crowd_ingame",
        "wrb_sfx_crowd_atom_chants",
    };


    private void Awake()
    {
        SetVolume(Globals.gCrowdVol);
        tempVol = Globals.gCrowdVol;

        // Slots with no matching clip name stay null, and PlaySoundAtPoint then returns null;
        // names are compared case-insensitively through ToLower.
        sounds_specs_Ordered = new Crowd_Sound_Specs[strSounds.Length];
        // to arrange clip file Specs in order 
        for(int i=0; i< strSounds.Length; i++)
        {
            string s = strSounds[i].ToLower();
            foreach (Crowd_Sound_Specs mClipFile in sounds_specs)
            {
                if (mClipFile.soundclip == null) continue;
                if (mClipFile.soundclip.name.ToLower() == s)
                {
                   sounds_specs_Ordered[i] = mClipFile;
                   break;
                }
            }
        }

        // create object buffer 
        for (int i = 0; i < PoolSize; i++)
        {
            GameObject go = new GameObject();
            go.name = "SoundGO_empty";
            go.AddComponent<AudioSource>();
            go.SetActive(false);
            deactivePool.Add(go);
        }
    }

    private void Update()
    {
        // Polling the global each frame lets other code change Globals.gCrowdVol directly; tempVol
        // makes SetVolume run only when the value changes.
        if(Globals.gCrowdVol != tempVol)
        {
            SetVolume(Globals.gCrowdVol);
            tempVol = Globals.gCrowdVol;
        }
    }

    //----
    public void AddObserver(CrowdSFXManagerObserver o)
    {
        observers.Add(o);
    }

    public void RemoveObserver(CrowdSFXManagerObserver o)
    {
        observers.Remove(o);
    }

    //-----
    public Crowd_Sound_Specs GetSoundSpecs(CrowdSoundEffect snd)
    {
        // The enum value is used as an index, so the CrowdSoundEffect order must match strSounds;
        // a null slot is returned as is.
        return sounds_specs_Ordered[(int)snd];
    }

    public bool IsAlreadyPlaying(CrowdSoundEffect snd, out GameObject aSrcGO) // Added new function, to check looping sound playing 
    {
        aSrcGO = null;
        foreach (GameObject go in activePool)
        {
            if (go == null) continue;
            AudioSource src = go.GetComponent<AudioSource>();
            if (src.clip == sounds_specs_Ordered[(int)snd].soundclip && src.isPlaying)
            {
                aSrcGO = go;
                return true;
            }
        }
        return false;
    }

    public void Stop(CrowdSoundEffect snd)
	{
        foreach (GameObject go in activePool)
		{
            if (go == null) continue;
            AudioSource src = go.GetComponent<AudioSource>();
            if (src.clip == sounds_specs_Ordered[(int)snd].soundclip && src.isPlaying)
			{
				src.Stop();
			}
		}
        // Returns at most one finished source per call to the inactive list, as described at
        // MoveToDeactivePool.
        MoveToDeactivePool();
    }

    public void StopAll()
    {
        foreach (GameObject go in activePool)
        {
            if (go == null) continue;
            AudioSource src = go.GetComponent<AudioSource>();
            if (src.isPlaying)
            {
                src.Stop();
            }
        }
        MoveToDeactivePool();
    }

    //----
    public GameObject PlaySoundAtPoint(CrowdSoundEffect snd, Vector3 pt)
    {
        if (sounds_specs_Ordered[(int)snd] == null)
            return null;
        if (sounds_specs_Ordered[(int)snd].soundclip == null)
            return null;
        // Bypass play for a sound that is already playing, unless it allows multiple play
        GameObject src = null;
        Crowd_Sound_Specs snd_specs = sounds_specs_Ordered[(int)snd];
        // A non-multiplePlay effect that is already running gets its existing source back, so a
        // looping chant is not layered; its position is left unchanged.
        if (!snd_specs.multiplePlay && IsAlreadyPlaying(snd, out src))
        {
            return src;   
        }

        src = GetUnusedGameObject();
        if (src == null)
        {
            src = new GameObject();
            src.AddComponent<AudioSource>();
        }
        src.SetActive(true);
        src.name = "SoundGO_" + snd;
        src.transform.position = pt;
        AudioSource source = src.GetComponent<AudioSource>();
        source.clip = snd_specs.soundclip;
        // The final level is the spec's level times the shared Volume, e.g. 0.8 × 0.5 = 0.4, and
        // SetVolume later rescales it by a ratio.
        source.volume = snd_specs.sound_volume*Volume;
        source.minDistance = snd_specs.minDist;
        source.maxDistance = snd_specs.maxDist;
        source.rolloffMode = snd_specs.rolloffMode;
        source.priority = snd_specs.priority;
        source.loop = snd_specs.loop;
        source.Play();
        activePool.Add(src);
        return src;
    }

    private GameObject GetUnusedGameObject()
    {
        if (deactivePool.Count > 0)
        {
            GameObject go = deactivePool[0];
            deactivePool.Remove(go);
            return go;
        }
        return null;
    }

    /// <summary>
    /// Moves only the first active source that has stopped; the break is needed because removing
    /// from activePool inside its own foreach would make the enumerator throw on the next step.
    /// </summary>
    private void MoveToDeactivePool()
    {
        foreach(GameObject go in activePool)
        {
            AudioSource src = go.GetComponent<AudioSource>();
            if(!src.isPlaying)
            {
                go.SetActive(false);
                deactivePool.Add(go);
                activePool.Remove(go);
                break; // can run infinite loop & crash
            }
        }
    }

    public GameObject PlaySound(CrowdSoundEffect snd)
    {
        return PlaySoundAtPoint(snd, Vector3.zero);
    }

    //---
    static float Volume = 1.0f;

    public static float GetVolume()
    {
        return Volume;
    }

    public void SetVolume(float vol)
    {
        // Zero or negative input becomes 0.01 rather than 0, so later ratios never divide by zero
        // and sources can be scaled back up.
        if (vol <= 0) vol = 0.01f;
        if (Volume == vol) return;
        // Example: going from 1.0 to 0.5 gives a ratio of 0.5, so a source at 0.4 drops to 0.2.
        float ratio = (vol / Volume);
        // Observers hear of the change before Volume is updated, so GetVolume inside the callback
        // still returns the old level.
        foreach (CrowdSFXManagerObserver o in observers)
        {
            o.CrowdSFXManagerVolumeChanged(Volume, vol);
        }

        Volume = vol;
        foreach (GameObject go in activePool)
        {
            if (go == null) continue;
            AudioSource src = go.GetComponent<AudioSource>();
            src.volume *= ratio;
        }
    }
}
