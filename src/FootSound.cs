/*
 * Foot plays the clip at the given index of FootSounds at the controller's position. Nothing plays
 * when the sound slider is at 0.05 or below.
 */
using UnityEngine;

public class FootSound : MonoBehaviour
{

    public AudioClip[] FootSounds;
    private void Start()
    {
        
    }

    private void Update()
    {
    
    }

    public void Foot(int index)
    {
        if (SetUpController.instance.SoundSlider.value>0.05f)
        {
            AudioSource.PlayClipAtPoint(FootSounds[index],GameController.Instance.transform.position,
                SetUpController.instance.SoundSlider.value);
        }
       
    }
}
