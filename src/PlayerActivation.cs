/*
 * At scene load, sets the steering mode on all three cars and activates only the car that matches
 * the stored player ID, pointing the camera and the minimap at it. Level 1 always uses button
 * steering, whatever control type is chosen, and other levels follow the stored control setting.
 * Running in Awake puts the camera and minimap targets in place before any Start method in the
 * scene runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerActivation : MonoBehaviour {


    public GameObject Player1;
    public GameObject Player2;
    public GameObject Player3;
	void Awake () 
	{
        if (Preferences.Instance.Level == 1)
        {
            Player1.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            Player2.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            Player3.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
        }
        else
        {
            // A control value other than Tilt or Buttons leaves each car's steering setting
            // unchanged.
            if (Preferences.Instance.Controlls == "Tilt")
            {
                Player1.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
                Player2.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
                Player3.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
            }
            else if (Preferences.Instance.Controlls == "Buttons")
            {
                Player1.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
                Player2.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
                Player3.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            }
        }

        // An ID outside 1 to 3 changes no car's active state and leaves the camera and minimap
        // targets as they were.
        switch (Preferences.Instance.PlayerID)
        {
            case 1:
                Player1.SetActive(true);
                Player2.SetActive(false);
                Player3.SetActive(false);
                // The camera and minimap objects are found by name, so those scene objects must
                // keep these exact names.
                GameObject.Find("RCCMainCamera").GetComponent<RCCCarCamera>().playerCar = Player1.transform;
                GameObject.Find("MiniMap").GetComponent<bl_MiniMap>().m_Target = Player1;
                break;
            case 2:
                Player1.SetActive(false);
                Player2.SetActive(true);
                Player3.SetActive(false);
                GameObject.Find("RCCMainCamera").GetComponent<RCCCarCamera>().playerCar = Player2.transform;
                GameObject.Find("MiniMap").GetComponent<bl_MiniMap>().m_Target = Player2;
                break;
            case 3:
                Player1.SetActive(false);
                Player2.SetActive(false);
                Player3.SetActive(true);
                GameObject.Find("RCCMainCamera").GetComponent<RCCCarCamera>().playerCar = Player3.transform;
                GameObject.Find("MiniMap").GetComponent<bl_MiniMap>().m_Target = Player3;
                break;
        }
    }

    /// <summary>
    /// Clears every rigidbody constraint on all three cars, including the inactive ones, which
    /// removes any position or rotation lock on them.
    /// </summary>
    public void ReleaseSpeed()
    {
        Player1.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        Player2.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        Player3.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
    }
}
