/*
 * Adds the shared dish-wash fill rate to a sponge meter each time an object named Sponge enters,
 * and marks the cat scene's sponge meter as full once the meter reaches exactly 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestPointsDroppableSceneFive : MonoBehaviour {
    public GameObject FillMeterSponge;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "Sponge")
        {
            FillMeterSponge.GetComponent<Image>().fillAmount += GameManager.Instance.SceneTwoDishWashBarFillRate;
            if (FillMeterSponge.GetComponent<Image>().fillAmount == 1)
            {
                GameManager.Instance.CatSceneSpongeMeterFill = true;
            }
        }
    }
}
