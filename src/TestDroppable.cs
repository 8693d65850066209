/* This script is attached with the Test collider it will have all the code to compare the related items in the game ... e.g bottle with the bottle ...*/
using UnityEngine;
using UnityEngine.UI;
public class TestDroppable : MonoBehaviour {
    public GameObject FillMeterSponge;
    public GameObject FillMeterCloth;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "Sponge") {                
                // Each entry adds the fill rate, which is 0.01 from GameManager.Start, so about
                // 100 passes fill the meter. Image clamps fillAmount to 1, so the equality check
                // is reached.
                FillMeterSponge.GetComponent<Image>().fillAmount += GameManager.Instance.SceneTwoDishWashBarFillRate;
                if ( FillMeterSponge.GetComponent<Image>().fillAmount== 1)
                {
                    GameManager.Instance.SceneTwoMeterFillSponge = true;
                }
            }
        // Cloth passes count only after the sponge phase is done.
        if (other.gameObject.name == "Hankerchief"&& GameManager.Instance.IsSponged) { 
                FillMeterCloth.GetComponent<Image>().fillAmount += GameManager.Instance.SceneTwoDishWashBarFillRate;
            if (FillMeterCloth.GetComponent<Image>().fillAmount == 1)
            {
                GameManager.Instance.SceneTwoMeterFillCloth = true;
            }
        }
    }
}
