using Google2u;

/// <summary>
/// Reads the stage table: a stage's description, floor and object strings, and its step limits.
/// </summary>
public class databaseManager {

    static databaseManager instance = null;

    public static databaseManager Instance {
        get {
            if (instance == null)
                instance = new databaseManager();
            return instance;
        }
    }

    stageDBRow getRow(int lv, int num) {
        foreach (stageDBRow row in stageDB.Instance.Rows)
            if (row._stageLv == lv && row._stageNum == num)
                return row;
        return null;
    }

    public void getStageData(int lv, int num, out string info, out string floor, out string obj) {
        stageDBRow row = getRow(lv, num);
        info = row._description;
        floor = row._floorData;
        obj = row._objectData;
    }

    /// <summary>
    /// rate1 is the most steps and rate3 the fewest; a clear within rate3 earns three stars.
    /// </summary>
    public void getRating(int lv, int num, out int step1, out int step2, out int step3) {
        stageDBRow row = getRow(lv, num);
        step1 = row._rate1;
        step2 = row._rate2;
        step3 = row._rate3;
    }
}
