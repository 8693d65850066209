/*
 * Collects garbage in the dustbin and reacts to tools. Each garbage drop decrements GarbageCount.
 * When the count reaches zero, the broom and particles appear and DelayOff hides the bin.
 */
using UnityEngine;

public class SceneOneDustbinDroppable : MonoBehaviour
{

    #region Variables

    public bool InvokeCheck;

    public GameObject Broom;
    public GameObject Particles;
    #endregion
    #region Trigger

    void OnTriggerEnter2D(Collider2D other)
    {
        // InvokeCheck locks the bin for 0.5 s after each drop, so garbage arriving in that window
        // is ignored. The touching object must have a parent, or the name check throws.
        if (other.gameObject.transform.parent.name == "Garbage" && !InvokeCheck && gameObject.name == "DustBin")
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[1]);
            InvokeCheck = true;
            other.gameObject.SetActive(false);
            Singleton<GameManager>.Instance.GarbageCount--;
            if (Singleton<GameManager>.Instance.GarbageCount <= 0)
            {
                Broom.SetActive(true);
                Particles.SetActive(true);
                Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.LevelCompleted);

            }
            Invoke("DelayOff", 0.5f);
        }
        else if (other.gameObject.transform.parent.name == "Tools")
        {
            Debug.Log("For Broom");
            gameObject.GetComponent<TweenScale>().enabled = true;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            Singleton<GameManager>.Instance.SceneOneWaterPuddles--;

        }
    }

    public void DelayOff()
    {
        // Hides this object itself once the last piece of garbage has gone in.
        gameObject.SetActive(Singleton<GameManager>.Instance.GarbageCount > 0);
        InvokeCheck = false;
    }
    #endregion
}
