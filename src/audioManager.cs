using UnityEngine;

/// <summary>
/// Plays the BGM and the sounds; kept through scene loads, found by name as "audioManager".
/// </summary>
public class audioManager : MonoBehaviour {

    [SerializeField]
    AudioSource bgmSource;
    [SerializeField]
    AudioSource soundSource;
    [SerializeField]
    AudioClip[] bgmClips;
    [SerializeField]
    AudioClip[] soundClips;

    static audioManager instance = null;

    void Awake() {
        // The title scene brings a new copy each time it loads; only the first one stays.
        if (instance == null)
            instance = this;
        else {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    void Start() {
        // The volumes saved by the setting dialog: BGM first, then sound.
        if (ES2.Exists("monsterWorksSettings")) {
            float[] settings = ES2.LoadArray<float>("monsterWorksSettings");
            bgmVolumeChange(settings[0]);
            soundVolumeChange(settings[1]);
        }
    }

    public void playBGM(int num) {
        bgmSource.clip = bgmClips[num];
        bgmSource.loop = true;
        bgmSource.Play();
    }

    public void playSound(int num) {
        soundSource.PlayOneShot(soundClips[num]);
    }

    public void bgmVolumeChange(float volume) {
        bgmSource.volume = volume;
    }

    public void soundVolumeChange(float volume) {
        soundSource.volume = volume;
    }
}
