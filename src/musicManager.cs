using UnityEngine;

public class musicManager : MonoBehaviour
{
    AudioSource musicAudio;

    // Start is called before the first frame update
    void Start()
    {
        // Requires an AudioSource on the same object, or Update throws.
        musicAudio = this.gameObject.GetComponent<AudioSource>();
     

    }

    // Update is called once per frame
    void Update()
    {
        // Re-applied each frame so a change to GlobalValues.isMusicON takes effect without any
        // notification.
        if(!GlobalValues.isMusicON){
            musicAudio.mute = true;
        }
        else{
            musicAudio.mute = false;
        }
    }
}
