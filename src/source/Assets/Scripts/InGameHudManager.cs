/*
 * Drives the in-game HUD for one level. Awake reads the level's goals, score marks and move count
 * from PlayerPrefs and lays out the goal slots, and Update then redraws the score, moves, progress
 * bar and remaining goal counts every frame. Candy and sugar objects report each destruction
 * through the static instance via CandyDestroyed and SugarDestroyed, which only bump counters that
 * Update compares against the goal maxima. When moves reach zero, a coroutine chain waits on
 * GameManager's animationIsPlaying and isBusy flags, then judges the goals and opens the success
 * or fail popup, saving progress on success.
 */
using UnityEngine;
using System.Collections;

// singleton class, called on InGame scene
public class InGameHudManager : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened HUD; callers must not use it before
    /// this scene's Awake has run.
    /// </summary>
    public static InGameHudManager instance;
    /// <summary>
    /// Shown by CallSuccessScreen with its stars and points filled in.
    /// </summary>
    public LevelPopupManager successPopup;
    /// <summary>
    /// Shown by CallFailScreen with a check or fail mark for each active goal.
    /// </summary>
    public LevelPopupManager failPopup;
    public Sprite[] candies;

    //states
    public TMPro.TextMeshPro points;
    /// <summary>
    /// candyNQtd labels show remaining counts; each label's parent is the slot that Awake positions
    /// or hides, and its sibling candyNCheck replaces the count once the goal is met.
    /// </summary>
    public TMPro.TextMeshPro moves;
    public UnityEngine.UI.Image candy1;
    public UnityEngine.UI.Image candy2;
    public UnityEngine.UI.Image candy3;
    public UnityEngine.UI.Image candy4;
    public UnityEngine.UI.Image candy5;
    public UnityEngine.UI.Image candy6;
    public UnityEngine.UI.Text candy1Qtd;
    public UnityEngine.UI.Text candy2Qtd;
    public UnityEngine.UI.Text candy3Qtd;
    public UnityEngine.UI.Text candy4Qtd;
    public UnityEngine.UI.Text candy5Qtd;
    public UnityEngine.UI.Text candy6Qtd;
	/// <summary>
	/// candy7 and candy8 labels and checks belong to the two sugar goals, not to candy types.
	/// </summary>
	public UnityEngine.UI.Text candy7Qtd;
    public UnityEngine.UI.Text candy8Qtd;
	public GameObject candy1Check;
    public GameObject candy2Check;
    public GameObject candy3Check;
    public GameObject candy4Check;
    public GameObject candy5Check;
    public GameObject candy6Check;
	public GameObject candy7Check;
    public GameObject candy8Check;
    /// <summary>
    /// Markers placed along the progress bar in Awake at the fractions mark1points/mark3points and
    /// mark2points/mark3points, with mark3 at the full width.
    /// </summary>
    public RectTransform mark1;
	public RectTransform mark2;
	public RectTransform mark3;
	public UnityEngine.UI.Image progressBar;
    /// <summary>
    /// Score shown on the HUD and compared against the three marks to award stars in
    /// CallSuccessScreen.
    /// </summary>
    public int currentPoints = 0;
    /// <summary>
    /// Score thresholds for one, two and three stars, loaded from PlayerPrefs; mark3points is also
    /// the full scale of the progress bar.
    /// </summary>
    private int mark1points = 0;
    private int mark2points = 0;
    private int mark3points = 0;
    /// <summary>
    /// Candy type ids matched in CandyDestroyed; candy1Type keeps the int default 0, so the six
    /// slots track types 0 to 5.
    /// </summary>
    private int candy1Type;
	private int candy2Type = 1;
    private int candy3Type = 2;
    private int candy4Type = 3;
    private int candy5Type = 4;
    private int candy6Type = 5;
    /// <summary>
    /// Destruction counters, only ever incremented, so a goal whose max is 0 counts as met from the
    /// start.
    /// </summary>
    private int candy1get = 0;
	private int candy2get = 0;
    private int candy3get = 0;
    private int candy4get = 0;
    private int candy5get = 0;
    private int candy6get = 0;
    /// <summary>
    /// Required amounts per goal; 0 means the goal is not part of this level, and its slot is
    /// hidden.
    /// </summary>
    private int candy1max = 0;
	private int candy2max = 0;
    private int candy3max = 0;
    private int candy4max = 0;
    private int candy5max = 0;
    private int candy6max = 0;
    /// <summary>
    /// Sugar counters and goals, matched to sugar types 1 and 2 in SugarDestroyed.
    /// </summary>
    private int sugar1get = 0;
	private int sugar2get = 0;
    private int sugar1max = 0;
	private int sugar2max = 0;
	/// <summary>
	/// Loaded from the "Moves" key in Awake; Update ends the level as soon as it is zero or less.
	/// </summary>
	[HideInInspector]
	public int movesLeft;
    /// <summary>
    /// Guards the end-of-level handling so the coroutines start only once, even though Update keeps
    /// running.
    /// </summary>
    private bool ended;
    /// <summary>
    /// Selects which end-of-level branch Update takes: wait for animations and a delay before
    /// judging, or judge at once.
    /// </summary>
    private bool waitForMovesToEnd = true;
    /// <summary>
    /// Makes the goal-complete animation play at most once per level.
    /// </summary>
    private bool completedObjective = false;

    // called before Start()
    public void Awake()
    {
        // Assigned first so other objects can report destructions through the static instance as
        // soon as the scene starts.
        instance = this;

        //recovering game goals
        candy1max = PlayerPrefs.GetInt("Candy1N", 0);
		// Each key holds one goal amount; a missing key yields 0, which disables that goal.
		candy2max = PlayerPrefs.GetInt("Candy2N", 0);
        candy3max = PlayerPrefs.GetInt("Candy3N", 0);
        candy4max = PlayerPrefs.GetInt("Candy4N", 0);
        candy5max = PlayerPrefs.GetInt("Candy5N", 0);
        candy6max = PlayerPrefs.GetInt("Candy6N", 0);
        sugar1max = PlayerPrefs.GetInt("Sugar1", 0);
		sugar2max = PlayerPrefs.GetInt("Sugar2", 0);

        //recovering marks
        mark1points = PlayerPrefs.GetInt("mark1points", 0);
        // Missing marks read as 0.
        mark2points = PlayerPrefs.GetInt("mark2points", 0);
        mark3points = PlayerPrefs.GetInt("mark3points", 0);

        //recovering moves
        movesLeft = PlayerPrefs.GetInt("Moves", 0);

        //marks positioning
        mark1.anchoredPosition = new Vector2(progressBar.rectTransform.rect.width * (mark1points*100/mark3points) * 0.01f, 0);
        // Positions use whole percentages from integer division; e.g. mark2points 600 and
        // mark3points 1000 give 600*100/1000 = 60, so the marker sits at 0.6 of the bar width.
        mark2.anchoredPosition = new Vector2(progressBar.rectTransform.rect.width * (mark2points*100/mark3points) * 0.01f, 0);
        mark3.anchoredPosition = new Vector2(progressBar.rectTransform.rect.width, 0);

		// Counts hidden goal slots; with eight slots, the hidden count and the shown count always
		// have the same parity, which picks the offset table below.
		int count = 0;
		if(candy1max == 0)
			count++;
		if(candy2max == 0)
			count++;
		if(candy3max == 0)
			count++;
		if(candy4max == 0)
			count++;
		if(candy5max == 0)
			count++;
		if(candy6max == 0)
			count++;
		if(sugar1max == 0)
			count++;
		if(sugar2max == 0)
			count++;

		// Horizontal offsets for shown slots in order: par when an even number of goals is shown,
		// impar when an odd number is shown.
		int[] par = new int[] {0,110,-110,220,-220,330};
		int[] impar = new int[] {50,-60,160,-170,270};
		int pos = 0;
		// All goal slots share this vertical position.
		float top = -45f;

		// Each shown goal takes the next offset, so hidden goals leave no gap; e.g. with goals
		// only in candy2, candy5 and sugar1, five are hidden (odd), so those three get x = 50, -60
		// and 160.
		if(candy1max == 0)
		{
			candy1Qtd.transform.parent.gameObject.SetActive(false);
		}
		else
		{ 
			// Parity of the hidden count chooses the table; for eight slots, an even hidden count
			// means an even number shown.
			if(count % 2 == 0)
			{ 
				candy1Qtd.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(par[pos], top);
			} else{
				candy1Qtd.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(impar[pos], top);
			}
			// Advances only for shown goals, so pos ends equal to the number of active goals.
			pos++;
		}
		if(candy2max == 0)
		{
			candy2Qtd.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			if(count % 2 == 0)
			{ 
				candy2Qtd.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(par[pos], top);
			} else{
				candy2Qtd.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(impar[pos], top);
			}
			pos++;
		}
		if(candy3max == 0)
		{
			candy3Qtd.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			if(count % 2 == 0)
			{ 
				candy3Qtd.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(par[pos], top);
			} else{
				candy3Qtd.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(impar[pos], top);
			}
			pos++;
		}
		if(candy4max == 0)
		{
			candy4Qtd.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			if(count % 2 == 0)
			{ 
				candy4Qtd.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(par[pos], top);
			} else{
				candy4Qtd.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(impar[pos], top);
			}
			pos++;
		}
		if(candy5max == 0)
		{
			candy5Qtd.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			if(count % 2 == 0)
			{ 
				candy5Qtd.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(par[pos], top);
			} else{
				candy5Qtd.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(impar[pos], top);
			}
			pos++;
		}
		if(candy6max == 0)
		{
			candy6Qtd.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			if(count % 2 == 0)
			{ 
				candy6Qtd.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(par[pos], top);
			} else{
				candy6Qtd.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(impar[pos], top);
			}
			pos++;
		}
		if(sugar1max == 0)
		{
			candy7Qtd.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			if(count % 2 == 0)
			{ 
				candy7Qtd.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(par[pos], top);
			} else{
				candy7Qtd.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(impar[pos], top);
			}
			pos++;
		}
		if(sugar2max == 0)
		{
			candy8Qtd.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			if(count % 2 == 0)
			{ 
				candy8Qtd.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(par[pos], top);
			} else{
				candy8Qtd.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(impar[pos], top);
			}
			pos++;
		}
	}

    // Called from Candy when it was destroyed
    public void CandyDestroyed(int type)
    {        
		// Separate if statements rather than else-if, so a type matching several slots would
		// increment each of them.
		if(type == candy1Type)
			candy1get++;
		if(type == candy2Type)
            candy2get++;
        if (type == candy3Type)
            candy3get++;
        if (type == candy4Type)
            candy4get++;
        if (type == candy5Type)
            candy5get++;
        if (type == candy6Type)
            candy6get++;
    }

    // Called from Sugar when it was destroyed
    public void SugarDestroyed(int type)
    {
        // Any other sugar type is ignored.
        if(type == 1)
            sugar1get++;
		if(type == 2)
            sugar2get++;
    }

    /// <summary>
    /// Runs every frame. The progress bar fill uses the same whole-percent rounding as the marks,
    /// e.g. 455 points of 1000 gives 45 and a fill of 0.45. It also refreshes the goal labels, may
    /// trigger the one-time completion animation, and starts the end-of-level flow.
    /// </summary>
    public void Update()
    {
        // update progress bar
        progressBar.fillAmount = (currentPoints*100/mark3points)*0.01f;
        // Score and moves text are rebuilt every frame, whether or not they changed.
        points.text = currentPoints.ToString();        
        moves.text = movesLeft + string.Empty;

        // update candy goals
        if (candy1get < candy1max)
        {
            // Shows what is still needed; e.g. max 20 with 13 destroyed shows 7.
            candy1Qtd.text = (candy1max - candy1get) + string.Empty;
            candy1Qtd.gameObject.SetActive(true);
            candy1Check.SetActive(false);
        }
        else
        {
            // When the counter reaches or passes the max, the number is hidden and the check
            // shown; a goal with max 0 lands here, though Awake has hidden its slot.
            candy1Qtd.gameObject.SetActive(false);
            candy1Check.SetActive(true);
        }
		if (candy2get < candy2max)
		{
			candy2Qtd.text = (candy2max - candy2get) + string.Empty;
			candy2Qtd.gameObject.SetActive(true);
			candy2Check.SetActive(false);
		}
		else
		{
			candy2Qtd.gameObject.SetActive(false);
			candy2Check.SetActive(true);
		}
        if (candy3get < candy3max)
        {
            candy3Qtd.text = (candy3max - candy3get) + string.Empty;
            candy3Qtd.gameObject.SetActive(true);
            candy3Check.SetActive(false);
        }
        else
        {
            candy3Qtd.gameObject.SetActive(false);
            candy3Check.SetActive(true);
        }
        if (candy4get < candy4max)
        {
            candy4Qtd.text = (candy4max - candy4get) + string.Empty;
            candy4Qtd.gameObject.SetActive(true);
            candy4Check.SetActive(false);
        }
        else
        {
            candy4Qtd.gameObject.SetActive(false);
            candy4Check.SetActive(true);
        }
        if (candy5get < candy5max)
        {
            candy5Qtd.text = (candy5max - candy5get) + string.Empty;
            candy5Qtd.gameObject.SetActive(true);
            candy5Check.SetActive(false);
        }
        else
        {
            candy5Qtd.gameObject.SetActive(false);
            candy5Check.SetActive(true);
        }
        if (candy6get < candy6max)
        {
            candy6Qtd.text = (candy6max - candy6get) + string.Empty;
            candy6Qtd.gameObject.SetActive(true);
            candy6Check.SetActive(false);
        }
        else
        {
            candy6Qtd.gameObject.SetActive(false);
            candy6Check.SetActive(true);
        }

        // update sugar goals
        if (sugar1get < sugar1max)
        {
            // Sugar goals reuse the seventh and eighth slots.
            candy7Qtd.text = (sugar1max - sugar1get) + string.Empty;
            candy7Qtd.gameObject.SetActive(true);
            candy7Check.SetActive(false);
        }
        else
        {
            candy7Qtd.gameObject.SetActive(false);
            candy7Check.SetActive(true);
        }
        if (sugar2get < sugar2max)
        {
            candy8Qtd.text = (sugar2max - sugar2get) + string.Empty;
            candy8Qtd.gameObject.SetActive(true);
            candy8Check.SetActive(false);
        }
        else
        {
            candy8Qtd.gameObject.SetActive(false);
            candy8Check.SetActive(true);
        }

        // Checked every frame until all goals are met; the flag then stops the animation from
        // replaying.
        if (!completedObjective)
        {
            // All eight goals must be met; goals with max 0 pass automatically because counters
            // start at 0.
            if (candy1get >= candy1max && candy2get >= candy2max && candy3get >= candy3max && candy4get >= candy4max && candy5get >= candy5max && candy6get >= candy6max && sugar1get >= sugar1max && sugar2get >= sugar2max)
            {
                completedObjective = true;
                // Finds the overlay by object name and child name; both must exist in the scene or
                // this lookup fails.
                GameObject.Find("OverlayCanvas").transform.FindChild("Animacao").gameObject.SetActive(true);
                // Setting this flag makes CheckEndState keep waiting while the animation plays, so
                // the final result is not judged mid-animation.
                GameManager.instance.animationIsPlaying = true;
                GameObject.Find("OverlayCanvas").transform.FindChild("Animacao").gameObject.GetComponent<Animator>().Play("New Animation");
                GameManager.instance.DisableAnim();
            }
        }

        // game ends
        if (waitForMovesToEnd)
        {
            // game ends when moves were consumed
            if (movesLeft <= 0 && !ended)
            {
                // Marks the end before starting the coroutine so later frames do not start it
                // again.
                ended = true;
                StartCoroutine(CheckEndState());
            }
        }
        else
        {
            // ends when player completes his goals
            if (movesLeft <= 0 && !ended)
            {
                // In this branch the result is decided in the same frame moves run out, with no
                // wait for animations.
                ended = true;
                // Same all-goals condition as the completion check above.
                if (candy1get >= candy1max && candy2get >= candy2max && candy3get >= candy3max && candy4get >= candy4max && candy5get >= candy5max && candy6get >= candy6max && sugar1get >= sugar1max && sugar2get >= sugar2max)
                {
                    Debug.Log("oi3");
                    StartCoroutine(CallSuccessScreen());
                }
                else
                {
                    Debug.Log("oi4");
                    StartCoroutine(CallFailScreen());
                }
            }
        }
    }

    // wait for the moves to end so the last destroyed candies in the grid can count
    private IEnumerator CheckEndState()
    {
        // Polls every 0.1 s until GameManager clears animationIsPlaying, so the completion
        // animation can finish first.
        while (GameManager.instance.animationIsPlaying)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // The extra 3 s lets the last cascades of destroyed candies report through CandyDestroyed
        // before the goals are judged.
        yield return new WaitForSeconds(3f);
        // Decides success only after the waits, so destructions reported during them still count.
        if (candy1get >= candy1max && candy2get >= candy2max && candy3get >= candy3max && candy4get >= candy4max && candy5get >= candy5max && candy6get >= candy6max && sugar1get >= sugar1max && sugar2get >= sugar2max)
        {
            Debug.Log("oi1");
            StartCoroutine(CallSuccessScreen());
        }
        else
        {
            Debug.Log("oi2");
            Debug.Log(candy1get >= candy1max);
            Debug.Log(candy2get >= candy2max);
            Debug.Log(candy3get >= candy3max);
            Debug.Log(candy4get >= candy4max);
            Debug.Log(candy5get >= candy5max);
            Debug.Log(candy6get >= candy6max);
            Debug.Log(sugar1get >= sugar1max);
            Debug.Log(sugar2get >= sugar2max);
            StartCoroutine(CallFailScreen());
        }
    }

    public IEnumerator CallSuccessScreen()
    {
        // Waits at least one second, then keeps polling each second while GameManager is busy, so
        // the popup does not open during board activity.
        yield return new WaitForSeconds(1);
        while (GameManager.instance.isBusy)
            yield return new WaitForSeconds(1);

        // Defaults to level 1 when no current level is stored.
        int level = PlayerPrefs.GetInt("CurrentLevel", 1);

        // saving new level to continue next time
        if (level > PlayerPrefs.GetInt("LastUnlockedLevel", 0))
        {
            // Only raises the stored value, so replaying an earlier level never lowers progress.
            PlayerPrefs.SetInt("LastUnlockedLevel", level);
            PlayerPrefs.Save();
        }

        // saving progress
        int candy1 = PlayerPrefs.GetInt("Level" + level + "Candy1", 0);
        // Per-level keys are built as "Level" + level + suffix; e.g. level 4 reads "Level4Candy2"
        // and "Level4Score".
        int candy2 = PlayerPrefs.GetInt("Level" + level + "Candy2", 0);
        int candy3 = PlayerPrefs.GetInt("Level" + level + "Candy3", 0);
        int score = PlayerPrefs.GetInt("Level" + level + "Score", 0);
        // Keeps the best score only.
        if (currentPoints > score)
            PlayerPrefs.SetInt("Level" + level + "Score", currentPoints);
        // A star already earned (stored as 1) is never rewritten, so stars from earlier plays are
        // kept; a 0 is re-evaluated against this play's score.
        if (candy1 == 0)
            PlayerPrefs.SetInt("Level" + level + "Candy1", currentPoints >= mark1points ? 1 : 0);
        if (candy2 == 0)
            PlayerPrefs.SetInt("Level" + level + "Candy2", currentPoints >= mark2points ? 1 : 0);
        if (candy3 == 0)
            PlayerPrefs.SetInt("Level" + level + "Candy3", currentPoints >= mark3points ? 1 : 0);

        // sending score to facebook
        if (FacebookConnect.instance != null && FacebookConnect.instance.isConnected)
        {
            // Sends a score only when the Facebook connection object exists and reports a
            // connection; the value comes from RankingBoxManager, not directly from currentPoints.
            FacebookConnect.instance.SendScore(RankingBoxManager.instance.CalculateUserScore());
        }

        // activating candies
        successPopup.star1.SetActive(currentPoints >= mark1points);
        // Stars shown reflect only this play's score, not the stars saved from earlier plays.
        successPopup.star2.SetActive(currentPoints >= mark2points);
        successPopup.star3.SetActive(currentPoints >= mark3points);
        successPopup.points.text = currentPoints.ToString();
        // Activated last so the popup appears with its stars and points already filled in.
        successPopup.gameObject.SetActive(true);
    }

    public IEnumerator CallFailScreen()
    {
        // Same wait as the success path: one second, then poll each second while GameManager is
        // busy.
        yield return new WaitForSeconds(1);
        while (GameManager.instance.isBusy)
            yield return new WaitForSeconds(1);
		
        // Recounts hidden goals to repeat the Awake layout inside the fail popup.
        int count = 0;
		if(candy1max == 0)
			count++;
		if(candy2max == 0)
			count++;
		if(candy3max == 0)
			count++;
		if(candy4max == 0)
			count++;
		if(candy5max == 0)
			count++;
		if(candy6max == 0)
			count++;
		if(sugar1max == 0)
			count++;
		if(sugar2max == 0)
			count++;

		int[] par = new int[] {0,110,-110,220,-220,330};
		// This impar table holds six entries, one more than the one in Awake.
		int[] impar = new int[] {50,-60,160,-170,270,-280};
		int pos = 0;
		// Lower vertical position than the HUD slots, used inside the popup.
		float top = -110f;

		if(candy1max == 0)
		{
			failPopup.candy1Check.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			// Explicitly shown here, unlike in Awake, since the popup's slot parents are not
			// otherwise activated in this code.
			failPopup.candy1Check.transform.parent.gameObject.SetActive(true);
			if(count % 2 == 0)
			{ 
				failPopup.candy1Check.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(par[pos], top);
			} else{
				failPopup.candy1Check.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(impar[pos], top);
			}
			pos++;
		}
		if(candy2max == 0)
		{
			failPopup.candy2Check.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			failPopup.candy2Check.transform.parent.gameObject.SetActive(true);
			if(count % 2 == 0)
			{ 
				failPopup.candy2Check.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(par[pos], top);
			} else{
				failPopup.candy2Check.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(impar[pos], top);
			}
			pos++;
		} 
		if(candy3max == 0)
		{
			failPopup.candy3Check.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			failPopup.candy3Check.transform.parent.gameObject.SetActive(true);
			if(count % 2 == 0)
			{ 
				failPopup.candy3Check.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(par[pos], top);
			} else{
				failPopup.candy3Check.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(impar[pos], top);
			}
			pos++;
		} 
		if(candy4max == 0)
		{
			failPopup.candy4Check.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			failPopup.candy4Check.transform.parent.gameObject.SetActive(true);
			if(count % 2 == 0)
			{ 
				failPopup.candy4Check.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(par[pos], top);
			} else{
				failPopup.candy4Check.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(impar[pos], top);
			}
			pos++;
		} 
		if(candy5max == 0)
		{
			failPopup.candy5Check.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			failPopup.candy5Check.transform.parent.gameObject.SetActive(true);
			if(count % 2 == 0)
			{ 
				failPopup.candy5Check.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(par[pos], top);
			} else{
				failPopup.candy5Check.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(impar[pos], top);
			}
			pos++;
		} 
		if(candy6max == 0)
		{
			failPopup.candy6Check.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			failPopup.candy6Check.transform.parent.gameObject.SetActive(true);
			if(count % 2 == 0)
			{ 
				failPopup.candy6Check.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(par[pos], top);
			} else{
				failPopup.candy6Check.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(impar[pos], top);
			}
			pos++;
		} 
		if(sugar1max == 0)
		{
			failPopup.candy7Check.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			failPopup.candy7Check.transform.parent.gameObject.SetActive(true);
			if(count % 2 == 0)
			{ 
				failPopup.candy7Check.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(par[pos], top);
			} else{
				failPopup.candy7Check.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(impar[pos], top);
			}
			pos++;
		} 
		if(sugar2max == 0)
		{
			failPopup.candy8Check.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			failPopup.candy8Check.transform.parent.gameObject.SetActive(true);
			if(count % 2 == 0)
			{ 
				failPopup.candy8Check.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(par[pos], top);
			} else{
				failPopup.candy8Check.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(impar[pos], top);
			}
			pos++;
		} 

		// activating candies
		failPopup.candy1Check.SetActive(candy1get >= candy1max);
        // Check and fail marks are exact opposites per goal; a hidden goal (max 0) gets its check
        // set but stays invisible because its parent is off.
        failPopup.candy1Fail.SetActive(candy1get < candy1max);
		failPopup.candy2Check.SetActive(candy2get >= candy2max);
        failPopup.candy2Fail.SetActive(candy2get < candy2max);
		failPopup.candy3Check.SetActive(candy3get >= candy3max);
        failPopup.candy3Fail.SetActive(candy3get < candy3max);
        failPopup.candy4Check.SetActive(candy4get >= candy4max);
        failPopup.candy4Fail.SetActive(candy4get < candy4max);
        failPopup.candy5Check.SetActive(candy5get >= candy5max);
        failPopup.candy5Fail.SetActive(candy5get < candy5max);
        failPopup.candy6Check.SetActive(candy6get >= candy6max);
        failPopup.candy6Fail.SetActive(candy6get < candy6max);
        failPopup.candy7Check.SetActive(sugar1get >= sugar1max);
        failPopup.candy7Fail.SetActive(sugar1get < sugar1max);
        failPopup.candy8Check.SetActive(sugar2get >= sugar2max);
        failPopup.candy8Fail.SetActive(sugar2get < sugar2max);
        // Opened only after the layout and marks are set.
        failPopup.gameObject.SetActive(true);
    }
}
