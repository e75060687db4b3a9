/*
 * Holds references only: InGame.Load fills each field from the same-named object below that popup,
 * so the success popup gets stars and points, the fail popup the Check and Fail markers, and the
 * other fields stay null.
 */
using UnityEngine;

// success and fail popups of the InGame scene
public class LevelPopupManager : MonoBehaviour
{
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public UnityEngine.UI.Text points;
    public GameObject candy1Check;
    public GameObject candy2Check;
    public GameObject candy3Check;
    public GameObject candy4Check;
    public GameObject candy5Check;
    public GameObject candy6Check;
    public GameObject candy7Check;
    public GameObject candy8Check;
    public GameObject candy1Fail;
    public GameObject candy2Fail;
    public GameObject candy3Fail;
    public GameObject candy4Fail;
    public GameObject candy5Fail;
    public GameObject candy6Fail;
    public GameObject candy7Fail;
    public GameObject candy8Fail;
}
