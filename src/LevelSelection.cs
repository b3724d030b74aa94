/*
 * Shows each level button as usable or locked according to the stored unlock count, and starts a
 * level by storing its number and loading the car selection scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelSelection : MonoBehaviour {

    //Get Refference For All Selection Buttons
    public List<Button> selectionButtons = new List<Button>();

    //Get Image Of Lock
    public Sprite lockSprite;
    void Start()
    {
        for (int x = 0; x < selectionButtons.Count; x++)
        {
            // Button index x stands for level x+1, so with LevelUnlock at 3 the first three
            // buttons stay enabled and every later one is disabled and shows the lock sprite.
            if (x < Preferences.Instance.LevelUnlock)
            {
                selectionButtons[x].enabled = true;
            }
            else
            {
                selectionButtons[x].enabled = false;
                selectionButtons[x].gameObject.transform.FindChild("Lock").GetComponent<Image>().sprite = lockSprite;
                selectionButtons[x].gameObject.transform.FindChild("Lock").GetComponent<Image>().enabled = true;
            }
        }
    }
    void LateUpdate()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
        }
    }

    //Function For Levels Common
    public void LevelsCommon(int LevelNumber)
    {
        //Load Level According To LevelNumber
        Preferences.Instance.Level = LevelNumber;
        // The stored level number is what LevelManager, PlayerActivation and GameLogic read once
        // gameplay starts.
        Application.LoadLevel("CarSelection");
    }
}
