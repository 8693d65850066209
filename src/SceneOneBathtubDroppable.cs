/*
 * Runs the three-step bathtub scrub on whatever object carries it, choosing the step from that
 * object's name and the name of the tool that touches it. Brush on OuterLiquidStains fades the
 * stain out, then unlocks the CleanerLiquid collider and raises CheckForBathBrush. CleanerLiquid
 * on CleaningLiquid sets CleaningLiquidAppliedFirst and fades the liquid in, then unlocks
 * WashingFoam and raises CheckForBathLiquid. WashingFoam on InnerDirt works only after that flag
 * is set: it shows the bubbles, slides the shower in and hides the dirt. Each step starts the
 * tool's Animator and stops it later with a timed Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneOneBathtubDroppable : MonoBehaviour
{

    #region Variables
    public GameObject LiquidStains;
    public GameObject CleaningLiquid;
    public GameObject InnerDirt;
    public GameObject Shower;
    public GameObject OuterDirt;
    public GameObject Brush;
    public GameObject CleanerLiquidBottle;
    public GameObject Sponge;

    public bool RemovingLiquidStains;
    public bool ApplyingCleaningLiquid;
    #endregion

    #region Bilt_In Function

    // Update is called once per frame
    void Update()
    {
        // Alpha drops by 0.01 per frame, so a fully opaque stain takes about 100 frames to vanish.
        // OuterDirt is hidden on the first faded frame.
        if (RemovingLiquidStains)
        {

            Color myColour = LiquidStains.GetComponent<Image>().color;
            myColour.a = myColour.a - 0.01f;
            LiquidStains.GetComponent<Image>().color = myColour;

            if (LiquidStains.GetComponent<Image>().color.a <= 0)
            {
                RemovingLiquidStains = false;
            }
            OuterDirt.SetActive(false);

        }
        // Alpha rises by 0.05 per frame, so from 0 it reaches 1 after 20 frames and the fade
        // stops.
        if (ApplyingCleaningLiquid)
        {
            Color myColour = CleaningLiquid.GetComponent<Image>().color;
            myColour.a = myColour.a + 0.05f;
            CleaningLiquid.GetComponent<Image>().color = myColour;
            if (CleaningLiquid.GetComponent<Image>().color.a >= 1f)
            {
                ApplyingCleaningLiquid = false;
            }
        }
    }
    #endregion

    #region Triggers
    void OnTriggerEnter2D(Collider2D other)
    {

        // Fading starts at 2 s and the brush animation stops at 2.15 s. The stain's collider is
        // turned off so the brush cannot start the step again.
        if (gameObject.name == "OuterLiquidStains" && other.gameObject.name == "Brush")
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Scrubing);
            Brush = other.gameObject;
            other.gameObject.GetComponent<Animator>().enabled = true;
            Invoke("StopBrushAnimation", 2.15f);
            LiquidStains = this.gameObject;
            Invoke("DelayForLiquidStains", 2f);
            LiquidStains.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        if (gameObject.name == "CleaningLiquid" && other.gameObject.name == "CleanerLiquid")
        {
            Singleton<SoundManager>.Instance.PlayBackGround(4);
            CleanerLiquidBottle = other.gameObject;
            CleanerLiquidBottle.GetComponent<Animator>().enabled = true;
            Invoke("StopCleanerBottleAnimation", 1.7f);
            // The InnerDirt branch checks this flag, so the sponge does nothing until the liquid
            // has been applied.
            Singleton<GameManager>.Instance.CleaningLiquidAppliedFirst = true;
            CleaningLiquid = this.gameObject;
            Invoke("DelayForCleaningLiquid", 1.5f);
            CleaningLiquid.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }

        if (gameObject.name == "InnerDirt" && other.gameObject.name == "WashingFoam" && Singleton<GameManager>.Instance.CleaningLiquidAppliedFirst)
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Scrubing);
            Sponge = other.gameObject;
            Sponge.GetComponent<Animator>().enabled = true;
            Invoke("StopSpongeAnimation", 2.3f);
            InnerDirt = this.gameObject;
            // Bubbles is found as a child of InnerDirt's grandparent, so the hierarchy must keep
            // that shape.
            InnerDirt.transform.parent.parent.Find("Bubbles").gameObject.SetActive(true);
            Invoke("DelayForInnerDirt", 3.5f);
            Invoke("DelayForShower", 3f);

        }
    }

    #endregion

    #region Public Functions

    public void StopSpongeAnimation()
    {
        Singleton<SoundManager>.Instance.StopOneShots(Singleton<SoundManager>.Instance.Scrubing);
        Sponge.GetComponent<Animator>().enabled = false;
    }

    public void StopCleanerBottleAnimation()
    {
        // GameObject.Find returns only active objects, so WashingFoam must be active, with its
        // collider disabled, until this call unlocks it.
        GameObject.Find("WashingFoam").gameObject.GetComponent<BoxCollider2D>().enabled = true;
        Singleton<GameManager>.Instance.CheckForBathLiquid = true;

        Singleton<SoundManager>.Instance.StopBackGround(4);
        CleanerLiquidBottle.GetComponent<Animator>().enabled = false;
    }

    public void StopBrushAnimation()
    {
        GameObject.Find("CleanerLiquid").gameObject.GetComponent<BoxCollider2D>().enabled = true;
        Singleton<GameManager>.Instance.CheckForBathBrush = true;
        Singleton<SoundManager>.Instance.StopOneShots(Singleton<SoundManager>.Instance.Scrubing);
        Brush.GetComponent<Animator>().enabled = false;
    }
    public void DelayForLiquidStains()
    {
        RemovingLiquidStains = true;
    }

    public void DelayForCleaningLiquid()
    {
        ApplyingCleaningLiquid = true;
    }

    public void DelayForInnerDirt()
    {
        InnerDirt.SetActive(false);
    }

    public void DelayForShower()
    {
        Shower.GetComponent<TweenPosition>().enabled = true;
    }
    #endregion
}
