using UnityEngine;
using System.Linq;

[System.Serializable]
public class AudioSequence
{
    public string ID;
    public AudioClip[] Clips;
}

/// <summary>
/// Gestisce una sequenza audio
/// </summary>
public class AudioSequenceManager : MonoBehaviour
{
    public bool AutoPlay = true;
    public AudioSequence[] AudioSequences;

    #region Private Fields

    private AudioSource audioSource;
    private AudioSequence currentAudioSequence;
    private int currentAudioClip;
    private bool isPlaying;

    #endregion

    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();

        if (AutoPlay)
        {
            if (AudioSequences.Length > 0)
            {
                Play(AudioSequences[0].ID);
            }            
        }
    }

    /// <summary>
    /// Riproduce la seguenza audio alla posizione 0
    /// </summary>
    public void Play()
    {
        if (AudioSequences.Length > 0)
        {
            Play(AudioSequences[0].ID, 0);
        }        
    }

    /// <summary>
    /// Riproduce la sequenza audio alla posizione indicata
    /// </summary>
    /// <param name="index"></param>
    public void Play(int index)
    {
        if (AudioSequences.Length > 0)
        {
            // Always plays from the first sequence in the array.
            Play(AudioSequences[0].ID, index);
        }        
    }

    /// <summary>
    /// Riproduce la sequenza indicata (per id)
    /// </summary>
    /// <param name="sequenceID"></param>
    public void Play(string sequenceID)
    {
        Play(sequenceID, 0);
    }

    /// <summary>
    /// Riproduce la sequenza indicata (per id) alla posizione indicata
    /// </summary>
    /// <param name="sequenceID"></param>
    /// <param name="index"></param>
    public void Play(string sequenceID, int index)
    {
        // FirstOrDefault gives null when no sequence has this ID; the call then changes nothing
        // and any clip already playing carries on.
        AudioSequence audioSequence = this.AudioSequences.FirstOrDefault(a => a.ID == sequenceID);

        if (audioSequence != null)
        {
            currentAudioSequence = audioSequence;

            // An index at or past the clip count is ignored, leaving the current sequence and clip
            // as they were.
            if (currentAudioSequence.Clips.Length > index)
            {
                //Campiono è per playliste con un solo file in riproduzione, evito chiamate ripetute di play()

                currentAudioClip = index;

                audioSource.clip = currentAudioSequence.Clips[currentAudioClip];

                audioSource.Play();

                // Only the last clip loops. Earlier clips play once, so FixedUpdate can move on
                // when they stop. A one-clip sequence loops at once.
                if (currentAudioSequence.Clips.Length == 1 || currentAudioClip == currentAudioSequence.Clips.Length - 1)
                {
                    audioSource.loop = true;
                }
                else
                {
                    audioSource.loop = false;
                }

                isPlaying = true;
            }
        }
    }

    void FixedUpdate()
    {
        //Campiono è per playliste con un solo file in riproduzione, evito chiamate ripetute di play()

        if (isPlaying && !audioSource.isPlaying && currentAudioClip < this.currentAudioSequence.Clips.Length - 1)
        {
            currentAudioClip++;

            if (currentAudioClip == this.currentAudioSequence.Clips.Length - 1)
            {
                audioSource.loop = true;
            }
            else
            {
                audioSource.loop = false;
            }

            audioSource.clip = currentAudioSequence.Clips[currentAudioClip];

            audioSource.Play();
        }
    }
}
