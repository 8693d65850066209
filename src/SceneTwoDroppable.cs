/* This script is attached with the box collider which will take care of the collision with the garbage bags ... melt-away...*/
using UnityEngine;
using UnityEngine.UI;
public class SceneTwoDroppable : MonoBehaviour {
    public GameObject Particles;
    /// <summary>
    /// One trigger handler serves several targets. Each branch pairs the entering object's name, or
    /// its parent's name, with this object's name. It then raises a GameManager counter, and
    /// reaching that counter's threshold plays the particles and the completion sound.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D other)
    {
        // The dustbin disables itself along with the bag, so each Dustbin object takes only one
        // bag. The completion effect plays once the shared count reaches 8.
        if (other.transform.parent.name == "Garbage" && this.gameObject.name == "Dustbin")
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.ItemClick);
            other.gameObject.SetActive(false);
            this.gameObject.SetActive(false);
            GameManager.Instance.ItemsForHankerchief++;
            if (GameManager.Instance.ItemsForHankerchief >= 8)
            {
                Particles.SetActive(true);
                Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.LevelCompleted);
            }
        }
        if (other.gameObject.name == "TeaCup1" && this.gameObject.name == "Cup3")
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[4]);
            GameManager.Instance.SceneTwoCupsPlaced++;
            other.gameObject.SetActive(false);
            // Color is a struct, so the copy is changed and then assigned back to the Image.
            // Setting the alpha this high makes the placed cup fully visible.
            Color color = this.GetComponent<Image>().color;
            color.a = 255;
            this.GetComponent<Image>().color = color;
            // Cup3 and Cup4 share SceneTwoCupsPlaced, so whichever cup is placed second triggers
            // completion.
            if (GameManager.Instance.SceneTwoCupsPlaced >= 2)
            {
                Debug.Log("CupScene");
                Particles.SetActive(true);
                Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.LevelCompleted);
            }
        }
        if (other.gameObject.name == "TeaCup2" && this.gameObject.name == "Cup4")
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[3]);
            GameManager.Instance.SceneTwoCupsPlaced++;
            other.gameObject.SetActive(false);
            Color color = this.GetComponent<Image>().color;
            color.a = 255;
            this.GetComponent<Image>().color = color;
            if (GameManager.Instance.SceneTwoCupsPlaced >= 2)
            {
                Debug.Log("CupScene");
                Particles.SetActive(true);
                Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.LevelCompleted);
            }
        }
        if (other.gameObject.name == "Hankerchief" && this.gameObject.name == "FridgeStain")
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[0]);
            this.gameObject.SetActive(false);
            GameManager.Instance.StainsRemoved++;
            // The fridge and door stains share StainsRemoved. Whichever stain is wiped second, in
            // either order, also hides the cloth.
            if (GameManager.Instance.StainsRemoved >= 2)
            {
                other.gameObject.SetActive(false);
                Particles.SetActive(true);
                Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.LevelCompleted);
            }
        }
        if (other.gameObject.name == "Hankerchief" && this.gameObject.name == "DoorStain")
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[2]);
            this.gameObject.SetActive(false);
            GameManager.Instance.StainsRemoved++;
            if (GameManager.Instance.StainsRemoved >= 2)
            {
                other.gameObject.SetActive(false);
                Particles.SetActive(true);
                Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.LevelCompleted);
            }
        }
        // Any child of a Crockery parent counts when it is dropped on Front. After two pieces, the
        // completion effect plays.
        if (other.gameObject.transform.parent.name == "Crockery" && this.gameObject.name == "Front")
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[1]);
            GameManager.Instance.SceneTwoCrockeryPlaced++;
            other.gameObject.SetActive(false);
            if (GameManager.Instance.SceneTwoCrockeryPlaced >= 2)
            {
                Particles.SetActive(true);
                Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.LevelCompleted);
            }
        }
    }
}
