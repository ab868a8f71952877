/*
 * Keeps, for five levels of 24 stages each, the best (lowest) step count and its rate. It saves a
 * level's two arrays through ES2 whenever a result is recorded, and it sums every rate into a star
 * total. OnEnable runs resetStepData, which zeroes everything, so a zero step entry means no
 * record yet.
 */
using UnityEngine;

public class stepDatas : ScriptableObject {

	/// <summary>
	/// This is a cached sum of all rates that only checkTotalStarNum refreshes, so direct edits to
	/// the public arrays leave it stale.
	/// </summary>
	[SerializeField]
	private int totalStarNum;
	/// <summary>
	/// There is one slot per stage at index stage - 1, and the loops use stage1Steps.Length, so all
	/// ten arrays must keep the same length.
	/// </summary>
	public int[] stage1Steps = new int[24];
	public int[] stage2Steps = new int[24];
	public int[] stage3Steps = new int[24];
	public int[] stage4Steps = new int[24];
	public int[] stage5Steps = new int[24];
	public int[] stage1Rates = new int[24];
	public int[] stage2Rates = new int[24];
	public int[] stage3Rates = new int[24];
	public int[] stage4Rates = new int[24];
	public int[] stage5Rates = new int[24];

	void OnEnable () {
		resetStepData ();
	}

	public void resetStepData () {
		for (int i = 0; i < stage1Steps.Length; i++) {
			stage1Steps [i] = 0;
			stage2Steps [i] = 0;
			stage3Steps [i] = 0;
			stage4Steps [i] = 0;
			stage5Steps [i] = 0;
			stage1Rates [i] = 0;
			stage2Rates [i] = 0;
			stage3Rates [i] = 0;
			stage4Rates [i] = 0;
			stage5Rates [i] = 0;
		}
		checkTotalStarNum ();
	}

	/// <summary>
	/// lv picks level 1-5, and stage is 1-based (1-24); a stage outside that range throws. The
	/// method returns true when the slot was empty or step is lower. For example, with 12 stored,
	/// step 10 replaces it and returns true, while step 12 keeps it and returns false. For any
	/// other lv, nothing is stored or saved, and the method returns true.
	/// </summary>
	public bool setStepData (int lv, int stage, int step, int rate) {
		bool IsBetterRecord = true;
		switch (lv) {
		case 1:
			// A zero slot takes any first result. Afterwards only a strictly smaller step replaces
			// the record, so a tie keeps the old rate even if the new rate is higher.
			if (stage1Steps [stage - 1] == 0) {
				stage1Steps [stage - 1] = step;
				stage1Rates [stage - 1] = rate;
			} else if (stage1Steps [stage - 1] > step) {
				stage1Steps [stage - 1] = step;
				stage1Rates [stage - 1] = rate;
			} else {
				IsBetterRecord = false;
			}
			// Both of the level's arrays are saved on every call, even when nothing changed.
			ES2.Save (stage1Steps, "saveData?tag=stage1stepDatas");
			ES2.Save (stage1Rates, "saveData?tag=stage1rateDatas");
			break;
		case 2:
			if (stage2Steps [stage - 1] == 0) {
				stage2Steps [stage - 1] = step;
				stage2Rates [stage - 1] = rate;
			} else if (stage2Steps [stage - 1] > step) {
				stage2Steps [stage - 1] = step;
				stage2Rates [stage - 1] = rate;
			} else {
				IsBetterRecord = false;
			}
			ES2.Save (stage2Steps, "saveData?tag=stage2stepDatas");
			ES2.Save (stage2Rates, "saveData?tag=stage2rateDatas");
			break;
		case 3:
			if (stage3Steps [stage - 1] == 0) {
				stage3Steps [stage - 1] = step;
				stage3Rates [stage - 1] = rate;
			} else if (stage3Steps [stage - 1] > step) {
				stage3Steps [stage - 1] = step;
				stage3Rates [stage - 1] = rate;
			} else {
				IsBetterRecord = false;
			}
			ES2.Save (stage3Steps, "saveData?tag=stage3stepDatas");
			ES2.Save (stage3Rates, "saveData?tag=stage3rateDatas");
			break;
		case 4:
			if (stage4Steps [stage - 1] == 0) {
				stage4Steps [stage - 1] = step;
				stage4Rates [stage - 1] = rate;
			} else if (stage4Steps [stage - 1] > step) {
				stage4Steps [stage - 1] = step;
				stage4Rates [stage - 1] = rate;
			} else {
				IsBetterRecord = false;
			}
			ES2.Save (stage4Steps, "saveData?tag=stage4stepDatas");
			ES2.Save (stage4Rates, "saveData?tag=stage4rateDatas");
			break;
		case 5:
			if (stage5Steps [stage - 1] == 0) {
				stage5Steps [stage - 1] = step;
				stage5Rates [stage - 1] = rate;
			} else if (stage5Steps [stage - 1] > step) {
				stage5Steps [stage - 1] = step;
				stage5Rates [stage - 1] = rate;
			} else {
				IsBetterRecord = false;
			}
			ES2.Save (stage5Steps, "saveData?tag=stage5stepDatas");
			ES2.Save (stage5Rates, "saveData?tag=stage5rateDatas");
			break;
		default:
			break;
		}
		checkTotalStarNum ();
		return IsBetterRecord;
	}

	/// <summary>
	/// Adds every rate across all five levels; for example, rates 3 and 2 with all others zero give
	/// 5.
	/// </summary>
	public void checkTotalStarNum () {
		int totalStarNumTemp = 0;
		for (int i = 0; i < stage1Steps.Length; i++) {
			totalStarNumTemp += stage1Rates [i];
			totalStarNumTemp += stage2Rates [i];
			totalStarNumTemp += stage3Rates [i];
			totalStarNumTemp += stage4Rates [i];
			totalStarNumTemp += stage5Rates [i];
		}
		totalStarNum = totalStarNumTemp;
	}

	public int getTotalStarNum () {
		return totalStarNum;
	}
}
