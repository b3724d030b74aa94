/*
 * Drives what happens when this object enters a trigger collider tagged "Start" or "Finish", and
 * the rules depend on Preferences.Instance.Level. A matching trigger makes the object snap to the
 * trigger's position and rotation. Its Rigidbody is frozen, the trigger and its minimap item are
 * removed, and the animator's "Open" trigger fires. Timed coroutines then decide what comes next.
 * LateContinue releases the object and re-arms the isFirst latch for the next trigger, while
 * LateLevelComplete hands off to GameLogic. GameManager.objectiveCount is the state shared across
 * triggers, and its per-level threshold (4, 6 or 8) chooses between those two paths.
 */
using UnityEngine;
using System.Collections;

public class PlayerTask : MonoBehaviour
{
    /// <summary>
    /// Latch for levels 4 to 6: it is set when a trigger is accepted and cleared only in
    /// LateContinue's non-level-2 branch, so a second trigger touched during the animation is
    /// ignored.
    /// </summary>
    bool isFirst;
    /// <summary>
    /// Pool for Run, which activates one random entry; it must hold at least one object by the time
    /// Run executes.
    /// </summary>
    public GameObject[] People;
    int rand;

    void Start()
    {
        // Lets physics move the body until a trigger freezes it by setting isKinematic back to
        // true.
        this.gameObject.GetComponent<Rigidbody>().isKinematic = false;
    }

    void OnTriggerEnter(Collider col)
    {
        // Only levels 1 to 6 have cases, so on any other level every trigger is ignored.
        switch (Preferences.Instance.Level)
        {
            case 1:
                // Level 1 also waits for the tutorial flag and has no isFirst latch; a single
                // Finish leads straight to level completion.
                if (col.tag == "Finish" && GameManager.Instance.isToturialComplete)
                {
                    Fader.Instance.FadeIn(1);
                    this.gameObject.transform.position = col.transform.position;
                    this.gameObject.transform.rotation = col.transform.rotation;
                    // Unity's Destroy takes effect at the end of the frame, so col and its
                    // components can still be used on the following lines.
                    Destroy(col.gameObject);
                    col.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    // Holding the body kinematic keeps it at the snapped pose while the Open/Close
                    // animation and fades play.
                    this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                    StartCoroutine(LateLevelComplete());
                }
                break;
            case 2:
                if (col.tag == "Finish")
                {
                    // In level 2, LateContinue sees Level == 2 and chains into LateLevelComplete,
                    // so one Finish ends the level about 4 seconds later (1.5 s plus 2.5 s).
                    GameManager.Instance.isWalkingStart = true;
                    Destroy(col.gameObject);
                    col.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    this.gameObject.transform.position = col.transform.position;
                    this.gameObject.transform.rotation = col.transform.rotation;
                    this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                    // The animator runs at double speed from here on, because nothing in this
                    // class resets it.
                    this.gameObject.GetComponent<Animator>().speed = 2;
                    this.gameObject.GetComponent<Animator>().SetTrigger("Open");
                    StartCoroutine(LateContinue());
                }
                break;
            case 3:
                if (col.tag == "Finish")
                {
                    Fader.Instance.FadeIn(1);
                    Destroy(col.gameObject);
                    col.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    this.gameObject.transform.position = col.transform.position;
                    this.gameObject.transform.rotation = col.transform.rotation;
                    this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                    this.gameObject.GetComponent<Animator>().speed = 2;
                    this.gameObject.GetComponent<Animator>().SetTrigger("Open");
                    // Both coroutines run side by side: Run shows a person after 1.5 s, and
                    // LateLevelComplete reaches OnLevelComplete after 2.5 s.
                    StartCoroutine(Run());
                    StartCoroutine(LateLevelComplete());
                }
                break;
            case 4:
                // Level 4 tells its four triggers apart by name, and each one adds one to
                // objectiveCount because it is destroyed when handled.
                if (col.tag == "Start" && col.name == "StartPointOne" && !isFirst)
                {
                    isFirst = true;
                    Destroy(col.gameObject);
                    print("o inn k");
                    GameManager.Instance.objectiveCount++;
                    // Records which start point was reached (1 or 2), for use by GameManager.
                    GameManager.Instance.startCount = 1;
                    GameManager.Instance.isWalkingStart = true;
                    this.gameObject.transform.position = col.transform.position;
                    this.gameObject.transform.rotation = col.transform.rotation;
                    this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                    col.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    this.gameObject.GetComponent<Animator>().speed = 2;
                    this.gameObject.GetComponent<Animator>().SetTrigger("Open");
                    StartCoroutine(LateContinue());
                }
                else if (col.tag == "Start" && col.name == "StartPointTwo" && !isFirst)
                {
                    isFirst = true;
                    Destroy(col.gameObject);
                    print("o inn k");
                    GameManager.Instance.objectiveCount++;
                    GameManager.Instance.startCount = 2;
                    GameManager.Instance.isWalkingStart = true;
                    this.gameObject.transform.position = col.transform.position;
                    this.gameObject.transform.rotation = col.transform.rotation;
                    this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                    col.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    this.gameObject.GetComponent<Animator>().speed = 2;
                    this.gameObject.GetComponent<Animator>().SetTrigger("Open");
                    StartCoroutine(LateContinue());
                }
                else if (col.tag == "Finish" && col.name == "FinishPointOne" && !isFirst)
                {
                    isFirst = true;
                    Destroy(col.gameObject);
                    print("o inn k");
                    GameManager.Instance.objectiveCount += 1;
                    // Reaching a finish clears the walking flag that a start point set.
                    GameManager.Instance.isWalkingStart = false;
                    col.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    this.gameObject.transform.position = col.transform.position;
                    this.gameObject.transform.rotation = col.transform.rotation;
                    this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                    this.gameObject.GetComponent<Animator>().speed = 2;
                    this.gameObject.GetComponent<Animator>().SetTrigger("Open");
                    // The level ends on the fourth trigger. For example, StartPointOne (count 1),
                    // FinishPointOne (2, continue), StartPointTwo (3), then FinishPointTwo (4,
                    // complete). The comparison only happens at finish points.
                    if (GameManager.Instance.objectiveCount == 4)
                    {
                        StartCoroutine(Run());
                        StartCoroutine(LateLevelComplete());
                    }
                    else
                    {
                        StartCoroutine(Run());
                        StartCoroutine(LateContinue());
                    }
                }
                else if (col.tag == "Finish" && col.name == "FinishPointTwo" && !isFirst)
                {
                    isFirst = true;
                    Destroy(col.gameObject);
                    print("o inn k");
                    GameManager.Instance.objectiveCount += 1;
                    GameManager.Instance.isWalkingStart = false;
                    col.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    this.gameObject.transform.position = col.transform.position;
                    this.gameObject.transform.rotation = col.transform.rotation;
                    this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                    this.gameObject.GetComponent<Animator>().speed = 2;
                    this.gameObject.GetComponent<Animator>().SetTrigger("Open");
                    if (GameManager.Instance.objectiveCount == 4)
                    {
                        StartCoroutine(Run());
                        StartCoroutine(LateLevelComplete());
                    }
                    else
                    {
                        StartCoroutine(Run());
                        StartCoroutine(LateContinue());
                    }
                }
                break;
            case 5:
                // Level 5 accepts any Start or Finish tag regardless of name, and also raises
                // isChecked on GameManager.
                if (col.tag == "Start" && !isFirst)
                {
                    isFirst = true;
                    GameManager.Instance.isChecked = true;
                    GameManager.Instance.objectiveCount++;
                    Destroy(col.gameObject);
                    GameManager.Instance.isWalkingStart = true;
                    col.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    this.gameObject.transform.position = col.transform.position;
                    this.gameObject.transform.rotation = col.transform.rotation;
                    this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                    this.gameObject.GetComponent<Animator>().speed = 2;
                    this.gameObject.GetComponent<Animator>().SetTrigger("Open");
                    StartCoroutine(LateContinue());
                }
                else if (col.tag == "Finish" && !isFirst)
                {
                    isFirst = true;
                    GameManager.Instance.isChecked = true;
                    GameManager.Instance.objectiveCount++;
                    Destroy(col.gameObject);
                    // Unlike level 4, a finish here sets isWalkingStart to true, not false.
                    GameManager.Instance.isWalkingStart = true;
                    col.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    this.gameObject.transform.position = col.transform.position;
                    this.gameObject.transform.rotation = col.transform.rotation;
                    this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                    this.gameObject.GetComponent<Animator>().speed = 2;
                    this.gameObject.GetComponent<Animator>().SetTrigger("Open");
                    // Six triggers, for example three start and finish pairs, end the level; any
                    // earlier finish only continues.
                    if (GameManager.Instance.objectiveCount == 6)
                    {
                        StartCoroutine(Run());
                        StartCoroutine(LateLevelComplete());
                    }
                    else
                    {
                        StartCoroutine(Run());
                        StartCoroutine(LateContinue());
                    }
                }
                break;
            case 6:
                // Level 6 uses the same rules as level 5, but with a threshold of eight.
                if (col.tag == "Start" && !isFirst)
                {
                    print("okk");
                    Destroy(col.gameObject);
                    isFirst = true;
                    GameManager.Instance.isChecked = true;
                    GameManager.Instance.objectiveCount++;
                    GameManager.Instance.isWalkingStart = true;
                    col.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    this.gameObject.transform.position = col.transform.position;
                    this.gameObject.transform.rotation = col.transform.rotation;
                    this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                    this.gameObject.GetComponent<Animator>().speed = 2;
                    this.gameObject.GetComponent<Animator>().SetTrigger("Open");
                    StartCoroutine(LateContinue());
                }
                else if (col.tag == "Finish" && !isFirst)
                {
                    print("okk");
                    Destroy(col.gameObject);
                    isFirst = true;
                    GameManager.Instance.isChecked = true;
                    GameManager.Instance.objectiveCount++;
                    GameManager.Instance.isWalkingStart = true;
                    col.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    this.gameObject.transform.position = col.transform.position;
                    this.gameObject.transform.rotation = col.transform.rotation;
                    this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                    this.gameObject.GetComponent<Animator>().speed = 2;
                    this.gameObject.GetComponent<Animator>().SetTrigger("Open");
                    // For example, after three pairs plus a fourth start the count is 7, so this
                    // finish makes it 8 and completes the level.
                    if (GameManager.Instance.objectiveCount == 8)
                    {
                        StartCoroutine(Run());
                        StartCoroutine(LateLevelComplete());
                    }
                    else
                    {
                        StartCoroutine(Run());
                        StartCoroutine(LateContinue());
                    }
                }
                break;
        }
    }

    /// <summary>
    /// After one second it fades out and closes. The isGameOver check keeps OnGameOver from being
    /// called again once the game is already over.
    /// </summary>
    IEnumerator LateGameOver()
    {
        yield return new WaitForSeconds(1f);
        Fader.Instance.FadeOut(1);
        this.gameObject.GetComponent<Animator>().SetTrigger("Close");
        if (!GameManager.Instance.isGameOver)
        {
            FindObjectOfType<GameLogic>().OnGameOver();
        }
    }

    /// <summary>
    /// Timeline from start: fade in at 1 s, fade out and Close at 1.5 s, completion check at 2.5 s.
    /// The isLevelComplete guard stops a repeat OnLevelComplete call.
    /// </summary>
    IEnumerator LateLevelComplete()
    {
        yield return new WaitForSeconds(1f);
        Fader.Instance.FadeIn(1);
        yield return new WaitForSeconds(0.5f);
        Fader.Instance.FadeOut(1);
        this.gameObject.GetComponent<Animator>().SetTrigger("Close");
        yield return new WaitForSeconds(1f);
        if (!GameManager.Instance.isLevelComplete)
        {
            // Re-freezes the body, because in level 2 LateContinue has just released it before
            // starting this coroutine.
            this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            FindObjectOfType<GameLogic>().OnLevelComplete();
        }
    }

    /// <summary>
    /// At 1 s it fades in, and at 1.5 s it fades out, closes and returns the body to physics.
    /// </summary>
    IEnumerator LateContinue()
    {
        yield return new WaitForSeconds(1f);
        Fader.Instance.FadeIn(1);
        yield return new WaitForSeconds(0.5f);
        Fader.Instance.FadeOut(1);
        this.gameObject.GetComponent<Animator>().SetTrigger("Close");
        this.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        // Level 2 has no further objectives, so continuing here means completing the level.
        if (Preferences.Instance.Level == 2)
        {
            StartCoroutine(LateLevelComplete());
        }
        else
        {
            // In other levels a general on-screen message is raised through GameManager, and
            // isFirst is cleared so the next Start or Finish trigger is accepted.
            GameManager.Instance.isGeneral = true;
            GameManager.Instance.GeneralText = "Now Reach At Next Destination.";
            isFirst = false;
        }

    }

    /// <summary>
    /// Waits 1.5 s, then activates one random person. For example, with People.Length 3, the
    /// integer Random.Range(0, 3) gives 0, 1 or 2.
    /// </summary>
    IEnumerator Run()
    {
        yield return new WaitForSeconds(1.5f);
        rand = Random.Range(0, People.Length);
        Debug.Log("Run ");
        People[rand].SetActive(true);
        // Saves the position at activation so DeactiveMe can undo any movement during the three
        // seconds the person is shown.
        Vector3 temp = People[rand].transform.position;
        StartCoroutine(DeactiveMe(People[rand], temp));
    }

    /// <summary>
    /// Hides g after three seconds and puts it back at v, ready to be picked again by a later Run.
    /// </summary>
    IEnumerator DeactiveMe(GameObject g, Vector3 v)
    {
        yield return new WaitForSeconds(3);
        g.SetActive(false);
        g.transform.position = v;

    }



}
