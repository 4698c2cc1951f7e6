/*
 * Base component with audio helpers. Each call looks up the object tagged Sound or Music afresh,
 * puts a clip on that object's AudioSource and plays or stops it, so a new sound effect cuts off
 * the previous one on the shared source. CloseButton hides this component's own object.
 */
using UnityEngine;
public class MonoBehaviourBase : MonoBehaviour {
    public void playSoundEffect(string soundName)
    {
        GameObject soundObj=GameObject.FindGameObjectWithTag("Sound");
        if(soundObj != null)
        {
            AudioSource source = soundObj.GetComponent<AudioSource>();
            // The name is a path below a Resources/Sounds folder; for example "hit" loads
            // Sounds/hit.
            AudioClip audioClip= Resources.Load<AudioClip>("Sounds/"+soundName);
            source.clip = audioClip;
            source.Play();
        }
    }
    public void playSoundEffect(AudioClip clip)
    {
       GameObject soundObj = GameObject.FindGameObjectWithTag("Sound");
        if (soundObj != null)
        {
            AudioSource source = soundObj.GetComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }
    }
    /// <summary>
    /// This overload skips the tag lookup and uses the given source directly, so source must not be
    /// null.
    /// </summary>
    public void playSoundEffect(AudioSource source, AudioClip clip)
    {
        source.clip = clip;
        source.Play();
    }
    public void playBackGroundMusic(AudioClip clip)
    {
        GameObject musicObj = GameObject.FindGameObjectWithTag("Music");
        if (musicObj != null)
        {
            AudioSource source = musicObj.GetComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }
    }
    public void stopBackGroundMusic()
    {
        GameObject musicObj = GameObject.FindGameObjectWithTag("Music");
        if (musicObj != null)
        {
            AudioSource source = musicObj.GetComponent<AudioSource>();
            source.Stop();
        }
    }
    public void CloseButton()
    {
        gameObject.SetActive(false);
    }
}
