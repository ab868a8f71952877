/*
 * Serializable record of a stage level, stage number, step count and rating, all set together by
 * setParams.
 */
using System;
using UnityEngine;

[Serializable]
public class GameData
{
	public int stageLv;
	public int stageNum;
	public int stepNum;
	public int ratingNum;
	
	public GameData ()
	{

	}
	
	public void setParams(int lv, int stage, int step, int rate) {
		stageLv = lv;
		stageNum = stage;
		stepNum = step;
		ratingNum = rate;
	}
}
