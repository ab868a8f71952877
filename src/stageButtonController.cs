/*
 * Sets up one stage-select button from its place in the hierarchy. The button derives its stage
 * number from its sibling order and its level from the stagePanelController two parents up. It
 * then looks up the step count, works out a zero-to-three star rating from the database
 * thresholds, and shows that many stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class stageButtonController : MonoBehaviour {
	
	private menuController mc;
	private databaseManager dm;

    private audioManager am;

    [SerializeField]
    private int buttonSoundNum=2;

	[SerializeField]
	private stepDatas sd;

	//--- HUD用のテキスト ---
	public Text starText;

	//各面の情報
	public int stageLv, stageNum, stepNum, ratingNum;

	//ゲームデータ用のクラス
	public GameData gd;

	//--- Textを代入 ---
	public Text stageText;

	//星
	[SerializeField]
	private GameObject[] stars;

	// Use this for initialization
	void Start () {
		mc = menuController.Instance;
		dm = databaseManager.Instance;

        am = GameObject.Find("audioManager").GetComponent<audioManager>();

        // Sibling order is zero-based, so the fifth child becomes stage 5, which is displayed as
        // "05".
        stageNum = gameObject.transform.GetSiblingIndex()+1;
        stageText.text = stageNum.ToString().PadLeft(2, '0');

		stageLv = transform.parent.parent.GetComponent<stagePanelController> ().getStageNum ();

		// For example, level 2 and stage 5 give the name "0205Button".
		gameObject.name = stageLv.ToString().PadLeft(2, '0')+stageNum.ToString().PadLeft(2, '0')+"Button";

		gd = new GameData ();

		getStepData ();

		getRatingData ();

		setStarNum (ratingNum);

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void showStageInfoDialog(){
		mc.showStageInfoDialog (stageLv, stageNum, stepNum, ratingNum, transform.position);
	}

	public void setStarNum(int num){
		// Values outside 0 to 3 leave the star objects as they are.
		switch (num) {
		case 0:
			setStar (false, false, false);
			break;
		case 1:
			setStar (true, false, false);
			break;
		case 2:
			setStar (true, true, false);
			break;
		case 3:
			setStar (true, true, true);
			break;
		default:
			break;
		}
	}

	private void setStar(bool s1, bool s2, bool s3){
		stars [0].SetActive (s1);
		stars [1].SetActive (s2);
		stars [2].SetActive (s3);
	}

	private void getStepData(){
		// Levels outside 1 to 5 leave stepNum at 0. A stageNum larger than its level's array
		// length would go out of range.
		switch (stageLv) {
		case 1:
			stepNum = sd.stage1Steps [stageNum - 1];
			break;
		case 2:
			stepNum = sd.stage2Steps [stageNum - 1];
			break;
		case 3:
			stepNum = sd.stage3Steps [stageNum - 1];
			break;
		case 4:
			stepNum = sd.stage4Steps [stageNum - 1];
			break;
		case 5:
			stepNum = sd.stage5Steps [stageNum - 1];
			break;
		default:
			break;
		}
	}

	private void getRatingData(){
		int step1, step2, step3;
		dm.getRating(stageLv, stageNum, out step1, out step2, out step3);

		// A stepNum of 0 keeps ratingNum at 0. Otherwise, with step3 at 10 and step2 at 15, a
		// stepNum of 12 fails the first test and passes the second, which gives 2 stars.
		if (stepNum > 0) {
			if (stepNum <= step3) {
				ratingNum = 3;
			} else if (stepNum <= step2) {
				ratingNum = 2;
			} else {
				ratingNum = 1;
			}
		}
	}

    public void playButtonSound() {

        am.playSound(buttonSoundNum);

    }
}
