using UnityEngine;
using System.Collections;

// singleton class, called on InGame scene
public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public bool animationIsPlaying;
    // set by the board while pieces move
    public bool isBusy;

    public void Awake()
    {
        instance = this;
    }

    // lets the goals animation play out, then hides it
    public void DisableAnim()
    {
        StartCoroutine(HideAnim());
    }

    private IEnumerator HideAnim()
    {
        // length of the goals animation clip
        yield return new WaitForSeconds(2f);
        // Find sees only active objects, so OverlayCanvas must be active; FindChild finds Animacao
        // even while inactive.
        GameObject.Find("OverlayCanvas").transform.FindChild("Animacao").gameObject.SetActive(false);
        animationIsPlaying = false;
    }
}
