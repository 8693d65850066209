/*
 * Dirt piece that disappears when an object named "Broom" enters its 2D trigger, playing a scrub
 * sound and adding one to GameManager.DirtRemovedCount.
 */
using UnityEngine;

public class SceneThreeDroppable : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "Broom")
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Scrubing);
            this.gameObject.SetActive(false);
            Singleton<GameManager>.Instance.DirtRemovedCount++;
        }
    }
}
