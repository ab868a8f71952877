using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage info dialog: the stage's name, description, best steps and stars, with play and close
/// buttons.
/// </summary>
public class dialogController : MonoBehaviour {

    [SerializeField]
    Text stageNameText;
    [SerializeField]
    Text infoText;
    [SerializeField]
    Text stepText;
    [SerializeField]
    GameObject[] stars;

    public void setInfoText(string info) {
        infoText.text = info;
    }

    public void setStepAndStarNum(int step, int rating) {
        stepText.text = step.ToString();
        for (int i = 0; i < stars.Length; i++)
            stars[i].SetActive(i < rating);
    }

    public void setStageName(int lv, int num) {
        stageNameText.text = lv.ToString().PadLeft(2, '0') + "-" + num.ToString().PadLeft(2, '0');
    }

    public void gotoStage() {
        menuController.Instance.gotoStage();
    }

    public void closeDialog() {
        Destroy(gameObject);
    }
}
