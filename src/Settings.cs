/*
 * Volume settings panel. On enable it loads the saved music and sound volumes, applies them to the
 * audio mixer and sets the sliders. Slider changes preview live through OnValueChange. Save writes
 * the slider values to PlayerPrefs, while Close reapplies the volumes loaded on enable, undoing
 * the preview; both then hide the panel.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    /// <summary>
    /// Mirrors MainMenu's enum; only the names matter, because they form the mixer parameter names.
    /// </summary>
    public enum EVolumeType
    {
        Master,
        Music,
        SFX
    }
    

    
    public AudioMixer audioMixer;
    public Slider musicSlider;
    public Slider soundSlider;
    float musicVolume;
    float soundVolume;




	
	void Start ()
    {
	}
    void  OnEnable()
    {
        musicVolume = PlayerPrefs.GetFloat("musicVolume",0);
        soundVolume = PlayerPrefs.GetFloat("soundVolume",0);

        SetVolumeByType(EVolumeType.Music, musicVolume);
        SetVolumeByType(EVolumeType.SFX, soundVolume);
        // Sliders start at the saved values, so Close and Save compare against the same starting
        // point.
        soundSlider.value = soundVolume;
        musicSlider.value= musicVolume;

    }

    // Update is called once per frame
    void Update ()
    {
	    
	}
    /// <summary>
    /// The index picks the slider: 0 is music and 1 is sound; any other value does nothing.
    /// </summary>
    public void OnValueChange(int value)
    {
        switch(value)
        {
        case 0:
            SetVolumeByType(EVolumeType.Music, this.musicSlider.value);
            break;
        case 1:
            SetVolumeByType(EVolumeType.SFX, this.soundSlider.value);
            break;
            
        }
    }
    public void Close()
    {

        SetVolumeByType(EVolumeType.Music, this.musicVolume);
        SetVolumeByType(EVolumeType.SFX,this. soundVolume);

        this.gameObject.SetActive(false);
    }
    public void Save()
    {
        SetVolumeByType(EVolumeType.Music, this.musicSlider.value);
        SetVolumeByType(EVolumeType.SFX, this.soundSlider.value);
        // Raw slider values are stored and passed straight to the mixer, so whatever range the
        // sliders use is the range the mixer receives.
        PlayerPrefs.SetFloat("musicVolume",musicSlider.value);
        PlayerPrefs.SetFloat("soundVolume", soundSlider.value);

        
        
        this.gameObject.SetActive(false);
    }
    public void SetVolumeByType(EVolumeType volumeType, float value)
    {
        // Uses the same naming as MainMenu, so SFX becomes "SFXVolume".
        audioMixer.SetFloat(volumeType+ "Volume", value);
    }
    
}
