/*
 * Moves a character forward along its own axis while the shared walking flag is set, and hides it
 * when the player touches it.
 */
using UnityEngine;

public class PapulationControll : MonoBehaviour {


    public int speed = 2;
	void Start () 
	{
        // Each instance clears the shared flag on start, so walking waits until other code sets
        // it.
        GameManager.Instance.isWalkingStart = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (GameManager.Instance.isWalkingStart)
        {
            // The collider is a trigger only while walking, so OnTriggerEnter can fire only then;
            // otherwise it blocks as a solid body.
            gameObject.GetComponent<CapsuleCollider>().isTrigger = true;
            transform.Translate(0, 0, Time.deltaTime * speed);
            gameObject.GetComponent<Animation>().Play("walk");
        }
        else
        {
            gameObject.GetComponent<CapsuleCollider>().isTrigger = false;
        }
	}
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            gameObject.SetActive(false);
        }
    }
}
