/*
 * Holds one stage's counters and stage strings as a ScriptableObject, and clears every field each
 * time the asset is enabled.
 */
using UnityEngine;

[System.Serializable]
public class scoreManager : ScriptableObject {

    public int stepNum;
    public int moveNum;
    public int damageNum;
    public int stageLv;
    public int stageNum;
    public string stageDescription;
    public string stageFloorData;
    public string stageObjectData;



	/// <summary>
	/// OnEnable runs each time the object is loaded or created, so values written at runtime are
	/// reset to zero and empty strings here.
	/// </summary>
	void OnEnable () {
		stepNum = 0;
		moveNum = 0;
		damageNum = 0;
		stageLv = 0;
		stageNum = 0;
		stageDescription = string.Empty;
		stageFloorData = string.Empty;
		stageObjectData = string.Empty;
	}

}
