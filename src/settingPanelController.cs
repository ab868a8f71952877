/*
 * Runs the settings dialog. It loads two saved volumes, or uses 0.5 defaults, into the BGM and
 * sound sliders. It saves the pair again on every slider change, passes volume changes to the
 * audioManager, and forwards reset requests to menuController.
 */
using UnityEngine;
using UnityEngine.UI;

public class settingPanelController : MonoBehaviour {

    private audioManager am;

	private menuController mc;

	//--- Sliderを代入 ---
	[SerializeField]
	private Slider bgmSlider, soundSlider;

	/// <summary>
	/// Index 0 holds the BGM volume and index 1 holds the sound volume, and both are stored
	/// together under a single save key.
	/// </summary>
	private float[] settings = new float[] { 0.5f, 0.5f };

	// Use this for initialization
	void Start () {
		mc = menuController.Instance;

		// This requires a scene object named exactly "audioManager" that has an audioManager
		// component.
		am = GameObject.Find ("audioManager").GetComponent<audioManager> ();
		if (ES2.Exists("monsterWorksSettings")) {

			settings=ES2.LoadArray<float>("monsterWorksSettings");

			if (bgmSlider!=null&&soundSlider!=null) {
				setSliderValue (settings[0],settings[1]);
			}

		} else {
			if (bgmSlider!=null&&soundSlider!=null) {
				setSliderValue (0.5f,0.5f);
			}
		}

	}

	public void closeDialog(){
		Destroy (gameObject);
	}

	public void setSliderValue(float bgm, float sound){
		bgmSlider.value = bgm;
		soundSlider.value = sound;
	}

	public void bgmValueChanged () {
		settings[0] = bgmSlider.value;
		ES2.Save(settings,"monsterWorksSettings");
	}
	public void soundValueChanged () {
		settings[1] = soundSlider.value;
		ES2.Save(settings,"monsterWorksSettings");
		// Sound number 5 plays after every sound-slider change, so it is heard at the new volume.
		am.playSound(5);
	}

	public void setBgmValue (float value){
		am.bgmVolumeChange (value);
	}
	public void setSoundValue (float value){
		am.soundVolumeChange (value);
	}

    public void showConfirmationDialog()
    {
        mc.showConfirmationDialog();
    }

	public void resetSaveData(){
		mc.resetData ();
	}
}
