using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviour
{
    public Slider volumeSlider;
    public Toggle volumeMute;

    void Start()
    {


        // Missing key returns 0, so a first run starts with volume at zero.
        volumeSlider.value = PlayerPrefs.GetFloat("volume");
        bool sound;
        // Muted is stored as int 1/0 because PlayerPrefs has no bool.
        if (PlayerPrefs.GetInt("muted") == 1)
        {
            sound=true;
        }
        else
        {
            sound = false;
        }

        volumeMute.isOn = sound;


        //Add listeners
        volumeSlider.onValueChanged.AddListener(val => AudioManager.AudioInstance.Volume(val));
        volumeMute.onValueChanged.AddListener(val => AudioManager.AudioInstance.Mute(val));

        //Description for the add listener stuff:
        //grabs the volume value from the slider and gives it to the function on return.

        volumeSlider.onValueChanged.AddListener(val => SaveVolume());
        volumeMute.onValueChanged.AddListener(val => SaveMuted());

        // Applies the stored volume and mute at startup, before the slider or toggle is ever moved.
        AudioManager.AudioInstance.Volume(volumeSlider.value);
        if (sound)
        {
            AudioManager.AudioInstance.Mute(true);
        }

        // Start runs first so listeners and saved values are set up, then the menu hides until
        // opened.
        gameObject.SetActive(false);
    }



    
    void SaveVolume()
    {
        PlayerPrefs.SetFloat("volume", volumeSlider.value);
    }

    void SaveMuted()
    {
        int sound;
        if (volumeMute.isOn)
            sound = 1;
        else
            sound = 0;

        PlayerPrefs.SetInt("muted", sound);
    }



}
