/*
 * Sits on wall marks and on the bag. A cloth entering a mark under "WallMarks" removes and counts
 * that mark, and a book under "Books" entering the bag removes and counts that book, feeding the
 * totals SceneFour.Update checks.
 */
using UnityEngine;

public class SceneFourDroppable : MonoBehaviour {

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.name == "Cloth" && this.gameObject.transform.parent.name == "WallMarks")
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Scrubing);
            // The mark deactivates itself before counting, so the same mark cannot trigger twice.
            gameObject.SetActive(false);
            Singleton<GameManager>.Instance.TotalMarksOnTheWall += 1;
            // The fourth wiped mark also hides the cloth.
            if(Singleton<GameManager>.Instance.TotalMarksOnTheWall >=4)
            {
                other.gameObject.SetActive(false);
            }
        }
        if (this.gameObject.name == "Bag" && other.gameObject.transform.parent.name == "Books")
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[1]);
            other.gameObject.SetActive(false);
            this.gameObject.transform.parent.Find("BagHighlighted").gameObject.SetActive(true);
            // The bag highlight flashes for half a second.
            Invoke("DelayForBagHighlight", 0.5f);
            Singleton<GameManager>.Instance.BooksRemoved += 1;
        }
    }
    public void DelayForBagHighlight()
    {

        this.gameObject.transform.parent.Find("BagHighlighted").gameObject.SetActive(false);

    }

}
