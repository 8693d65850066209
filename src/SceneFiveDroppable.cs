/*
 * Plays the washing sequence when the sponge stays over this trigger, chaining timed steps through
 * Invoke: bubbles appear at once, water two seconds later, dirt and water are removed five seconds
 * after that, and one second later the pipe moves away. The last step sets GameManager.CatCleaned,
 * which SceneFive.Update waits for.
 */
using UnityEngine;

public class SceneFiveDroppable : MonoBehaviour {


    public GameObject Bubbles, WaterEffects, Dirt, WaterPipe, ItemBar,TestPoints , FillMeterSponge;
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.name == "Sponge" && Singleton<GameManager>.Instance.CatSceneSpongeMeterFill)
        {
            // OnTriggerStay2D fires on every physics step while the sponge overlaps, so clearing
            // the flag first makes the sequence start only once.
            Singleton<GameManager>.Instance.CatSceneSpongeMeterFill = false;
            Bubbles.SetActive(true);
            other.gameObject.GetComponent<TweenScale>().enabled = true;
            TestPoints.SetActive(false);
            Invoke("TurnOnWaterEffect",2f);
        }
    }
    public void TurnOnWaterEffect()
    {
        FillMeterSponge.SetActive(false);

        WaterEffects.SetActive(true);
        Invoke("TurnOffBubblesAndDirt", 5f);
    }
    public void TurnOffBubblesAndDirt()
    {
        Bubbles.SetActive(false);
        Dirt.SetActive(false);
        WaterEffects.SetActive(false);
        Invoke("TurnOffPipe",1f);
    }
    public void TurnOffPipe()
    {
        Singleton<GameManager>.Instance.CatCleaned = true;
        WaterPipe.GetComponent<BoxCollider2D>().enabled = false;
        WaterPipe.GetComponent<TweenPosition>().enabled = true;
        ItemBar.SetActive(true);

    }
}
