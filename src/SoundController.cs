using UnityEngine;

public class SoundController : MonoBehaviour
{
    public AudioSource source;
    public AudioClip clip;
    [Range(0f, 1f)]
    public float volume;

    // Start is called before the first frame update
    void Start()
    {
        source.PlayOneShot(clip, volume);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
