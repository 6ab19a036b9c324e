/*
 * Stores the most recently awoken instance in Instance. PlayAudio plays a clip once through the
 * AudioSource on the same object.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public static AudioController Instance;

    public AudioClip coinSound;

    public AudioClip Explosion;

    public AudioClip shotSound;

    public AudioClip bounseSound;

    public AudioClip BounceSound;

    public AudioClip[] rimSound;

    public AudioClip[] PerfectSound;

    private void Awake()
    {
        Instance = this;
    }

    public void PlayAudio(AudioClip clip)
    {
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
