/* This Script is attched with the fillmeter transform.. Upon collision with the appropriate object, the meter fills... */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class SceneTwoDishWashingDroppable : MonoBehaviour {
    public GameObject FillMeterSponge;
    public GameObject FillMeterCloth;
    public GameObject TestPoints;
    public GameObject DirtyUtensils;
    public GameObject Sponge;
    public GameObject IconSponge;
    public GameObject IconCloth;
    public GameObject ITemText;
    public GameObject TextForHankerCheif;
    /// <summary>
    /// This runs on every physics step while a collider overlaps, so each branch is gated by a
    /// GameManager flag that it clears when it runs. Without that, a resting sponge or cloth would
    /// repeat its step every frame. TestDroppable sets the flags when a meter reaches 1, which
    /// gives the order: fill the sponge meter, sponge here, fill the cloth meter, cloth here.
    /// </summary>
    public void OnTriggerStay2D(Collider2D other)
    {
            if (other.gameObject.name == "Sponge" && GameManager.Instance.SceneTwoMeterFillSponge) {
                Debug.Log("Object is in washed box collider ...");
                GameManager.Instance.SceneTwoMeterFillSponge = false;
                gameObject.transform.Find("Bubble1").gameObject.SetActive(true);
                gameObject.transform.Find("Bubble2").gameObject.SetActive(true);                
                GameManager.Instance.IsSponged = true;
                FillMeterSponge.transform.parent.gameObject.SetActive(false);
                FillMeterCloth.transform.parent.gameObject.SetActive(true);
                // Disabling the sponge's collider stops it from adding to the meters while the
                // cloth step runs. It is re-enabled once the utensil is finished.
                Sponge.GetComponent<BoxCollider2D>().enabled = false;
                TextForHankerCheif.SetActive(true);
                IconSponge.SetActive(false);
                IconCloth.SetActive(true);
            }
            if (other.gameObject.name == "Hankerchief" && GameManager.Instance.SceneTwoMeterFillCloth && GameManager.Instance.IsSponged) {
                Debug.Log("HankerChief");
                // Counts one finished utensil, then resets the meters, flags, buttons and icons so
                // the next utensil starts again from the sponge step.
                GameManager.Instance.TotalObjectsInSceneDishWash++;
                gameObject.transform.Find("Bubble1").gameObject.SetActive(false);
                gameObject.transform.Find("Bubble2").gameObject.SetActive(false);
                gameObject.transform.Find("Dirt").gameObject.SetActive(false);
                GetComponent<TweenPosition>().PlayForward();
                // The prompt text shows only after each of the first three utensils. When the
                // count reaches 4, it is skipped.
                if (GameManager.Instance.TotalObjectsInSceneDishWash < 4)
                {
                    StartCoroutine(ShowText());
                }
                FillMeterCloth.gameObject.GetComponent<Image>().fillAmount = 0;
                FillMeterSponge.gameObject.GetComponent<Image>().fillAmount = 0;
                TestPoints.gameObject.SetActive(false);
                // Re-enables the buttons on the first six children of DirtyUtensils, so that
                // object needs at least six children.
                for(int i=0;i<6;i++)
                {
                    DirtyUtensils.transform.GetChild(i).GetComponent<Button>().enabled = true;
                }
                FillMeterSponge.transform.parent.gameObject.SetActive(true);
                FillMeterCloth.transform.parent.gameObject.SetActive(false);
                GameManager.Instance.SceneTwoMeterFillCloth = false;
                GameManager.Instance.SceneTwoMeterFillSponge = false;
                GameManager.Instance.IsSponged = false;
                Sponge.GetComponent<BoxCollider2D>().enabled = true;
                IconSponge.SetActive(true);
                IconCloth.SetActive(false);
            }
    }

    /// <summary>
    /// Delays the prompt by half a second, which leaves time for the position tween started just
    /// before it.
    /// </summary>
    IEnumerator ShowText()
    {
        yield return new WaitForSeconds(0.5f);
        ITemText.SetActive(true);
    }
}
