/*
 * Runs the three flush-cleaning steps on whatever object carries it, choosing the step from the
 * object's name or its parent's name and the name of the touching tool. The order is germ cleaner
 * on a child of Germs, then cleaner liquid on LiquidStains, then sponge on LidStains. Each step
 * plays the tool's animation for 2 s. After 3 s its delay method increments ShowerCheck, the count
 * SceneOneFlush waits to see reach 3. The first two steps also unlock the next tool's collider and
 * raise a hint flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneOneFlushDroppable : MonoBehaviour
{

    #region Variables
    public GameObject Sponge;
    public GameObject GermCleanerBottle;
    public GameObject CleanerLiquidBottle;
    #endregion

    #region Triggers
    void OnTriggerEnter2D(Collider2D other)
    {
        if (gameObject.name == "LidStains" && other.gameObject.name == "Sponge")
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Scrubing);
            Sponge = other.gameObject;
            Sponge.GetComponent<Animator>().enabled = true;
            Invoke("StopSpongeAnimation", 2f);
            // Disabling the collider keeps a second touch from counting the same step twice.
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            Invoke("DelayInBubbles", 3f);
        }
        if (gameObject.transform.parent.name == "Germs" && other.gameObject.name == "GermCleaner")
        {
            Singleton<SoundManager>.Instance.PlayBackGround(5);
            GermCleanerBottle = other.gameObject;
            GermCleanerBottle.GetComponent<Animator>().enabled = true;
            Invoke("StopGermCleanerAnimation", 2f);
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            Invoke("DelayForGerms", 3f);
        }
        if (gameObject.name == "LiquidStains" && other.gameObject.name == "CleanerLiquid")
        {
            Singleton<SoundManager>.Instance.PlayBackGround(4);
            CleanerLiquidBottle = other.gameObject;
            CleanerLiquidBottle.GetComponent<Animator>().enabled = true;
            Invoke("StopLiquidCleanerAnimation", 2f);
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            Invoke("DelayInApplyingCleaner", 3f);
        }

    }
    #endregion

    public void DelayInBubbles()
    {
        Singleton<GameManager>.Instance.ShowerCheck++;
        transform.parent.Find("Bubbles").gameObject.SetActive(true);
    }

    public void DelayForGerms()
    {
        // GameObject.Find sees only active objects, so CleanerLiquid must be active, with its
        // collider off, until this call. Hiding the Germs parent removes every germ at once.
        GameObject.Find("CleanerLiquid").gameObject.GetComponent<BoxCollider2D>().enabled = true;
        Singleton<GameManager>.Instance.CheckForFlushGermsCleaner = true;
        Singleton<GameManager>.Instance.ShowerCheck++;
        gameObject.transform.parent.gameObject.SetActive(false);
    }

    public void DelayInApplyingCleaner()
    {
        GameObject.Find("Sponge").gameObject.GetComponent<BoxCollider2D>().enabled = true;
        Singleton<GameManager>.Instance.CheckForFlushLiquid = true;
        Singleton<GameManager>.Instance.ShowerCheck++;
        // Only this stain object is hidden; its transform still reaches the parent, which shows
        // the LiquidCleaner sibling.
        gameObject.SetActive(false);
        transform.parent.Find("LiquidCleaner").gameObject.SetActive(true);
    }

    #region Public Functions
    public void StopSpongeAnimation()
    {
        Singleton<SoundManager>.Instance.StopOneShots(Singleton<SoundManager>.Instance.Scrubing);
        Sponge.GetComponent<Animator>().enabled = false;
    }

    public void StopGermCleanerAnimation()
    {
        Singleton<SoundManager>.Instance.StopBackGround(5);
        GermCleanerBottle.GetComponent<Animator>().enabled = false;
    }

    public void StopLiquidCleanerAnimation()
    {
        Singleton<SoundManager>.Instance.StopBackGround(4);
        CleanerLiquidBottle.GetComponent<Animator>().enabled = false;
    }
    #endregion
}
