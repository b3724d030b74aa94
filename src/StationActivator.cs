/*
 * Shows and hides objective markers and traffic for the current saved level, coordinating with
 * shared counters on GameManager. On scene start it resets objectiveCount and isChecked, then sets
 * up the objects for levels 1 to 6. Each frame it watches those counters and, for levels 4 to 6,
 * reveals the next objects through LateActivate after a five-second wait. For levels 5 and 6,
 * isChecked acts as a gate: Update clears it before starting a reveal, so only one reveal is
 * queued until other code sets it true again.
 */
using System.Collections;
using UnityEngine;

public class StationActivator : MonoBehaviour {

    [Header("For All Levels")]
    public GameObject traffic;
    [Header("Level 4 Objectives")]
    public GameObject startOne;
    public GameObject startTwo;    
    public GameObject endOne;
    public GameObject endTwo;
    public GameObject manA;
    public GameObject manB;
    [Header("Level 5 Objectives")]
    public GameObject[] stationObjectives;
    [Header("Level 6 Objectives")]
    public GameObject[] stationObjectivesLast;

    void Start()
    {
        // Seeding objectiveCount at 0 and isChecked true lets levels 5 and 6 schedule their first
        // station on the first Update.
        GameManager.Instance.objectiveCount = 0;
		GameManager.Instance.isChecked = true;
        switch (Preferences.Instance.Level)
        {
	        // Levels 1 to 3 only hide traffic, and a level outside 1 to 6 changes nothing here.
	        case 1:            
	            traffic.SetActive(false);
	            break;
			case 2:            
				traffic.SetActive(false);
				break;
			case 3:            
				traffic.SetActive(false);
				break;
            // Level 4 starts with only startOne visible; the other markers appear as
            // GameManager.startCount changes.
            case 4:
                startOne.SetActive(true);
                startTwo.SetActive(false);
                endOne.SetActive(false);
                endTwo.SetActive(false);
                traffic.SetActive(false);        
                manB.SetActive(false);
                break;
            case 5:
            	traffic.SetActive(true);
				foreach(GameObject station in stationObjectives)
				{
					station.SetActive(false);
				}
				break;
			case 6:
				traffic.SetActive(true);
				foreach(GameObject station in stationObjectivesLast)
				{
					station.SetActive(false);
				}
				break;
        }
    }

    void Update()
    {
        switch (Preferences.Instance.Level)
        {
            case 4:
                // startCount is set back to 0 after handling, so each value triggers its branch
                // once; value 1 also schedules startTwo and manB.
                if (GameManager.Instance.startCount == 1)
                {
                    endOne.SetActive(true);
                    GameManager.Instance.startCount = 0;
                    StartCoroutine(LateActivate());
                    print(" one");
                }
                else if (GameManager.Instance.startCount == 2)
                {
                    print(" two");
                    endTwo.SetActive(true);
                    GameManager.Instance.startCount = 0;
                }
                break;
            case 5:
                // For example, with three stations and objectiveCount 0, the reveal activates
                // index 0; once objectiveCount reaches 3, no further reveals start.
                if (GameManager.Instance.objectiveCount < stationObjectives.Length && GameManager.Instance.isChecked)
                {
					GameManager.Instance.isChecked = false;
                    StartCoroutine(LateActivate());
                }
                break;
			case 6:
				if (GameManager.Instance.objectiveCount < stationObjectivesLast.Length && GameManager.Instance.isChecked)
				{
					GameManager.Instance.isChecked = false;
					StartCoroutine(LateActivate());
				}
				break;
        }
    }

    /// <summary>
    /// Level and objectiveCount are read after the wait, so the station shown is the one at the
    /// count's value five seconds later, not when the coroutine began.
    /// </summary>
    IEnumerator LateActivate()
    {
        yield return new WaitForSeconds(5f);
        switch (Preferences.Instance.Level)
        {
            case 4:
                startTwo.SetActive(true);
                manB.SetActive(true);
                GameManager.Instance.isWalkingStart = false;
                break;
            case 5:
                stationObjectives[GameManager.Instance.objectiveCount].SetActive(true);
                GameManager.Instance.isWalkingStart = false;
                break;
			case 6:
				stationObjectivesLast[GameManager.Instance.objectiveCount].SetActive(true);
				GameManager.Instance.isWalkingStart = false;
				break;
        }
    }
}
