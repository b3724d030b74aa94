/*
 * In career mode at scene start, enables the level object for the current level number, moves
 * every player transform to that level's spawn point, and freezes time behind that level's story
 * board. Each array is indexed by level minus one, so index 0 belongs to level 1. The public
 * methods close or reopen the story board and set the shared start flag, which gates fuel drain in
 * GameLogic.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
    public GameObject[] storyBoard;
    public List<GameObject> Levels = new List<GameObject>();
    public Transform[] playerSpown;
    public Transform[] player;
    void Awake()
    {
        if(Preferences.Instance.Mode == "Carrer")
        {
            if (Preferences.Instance.Level <= Levels.Count)
            {
                Levels[Preferences.Instance.Level - 1].gameObject.SetActive(true);
                foreach (Transform p in player)
                {
                    p.transform.position = playerSpown[Preferences.Instance.Level - 1].transform.position;
                    p.transform.rotation = playerSpown[Preferences.Instance.Level - 1].transform.rotation;
                }
                storyBoard[Preferences.Instance.Level - 1].SetActive(true);
                // Time stays frozen until closeObjective restores a scale of 1.
                Time.timeScale = 0;
                GameManager.Instance.isStart = false;
            }
            else
            {
                // A level number beyond the list falls back to the last level object, with no
                // spawn move, story board or time freeze.
                Levels[Levels.Count - 1].gameObject.SetActive(true);
            }
        }
    }
    public void closeObjective()
    {
        StopAllCoroutines();
        storyBoard[Preferences.Instance.Level - 1].SetActive(false);
        Time.timeScale = 1;
        GameManager.Instance.isToturialComplete = true;
    }
    public void showStory()
    {
        GameManager.Instance.isStart = false;
        storyBoard[Preferences.Instance.Level - 1].SetActive(true);
        Time.timeScale = 0;
    }
    public void EngineStart()
    {
        GameManager.Instance.isStart = true;
    }
    public void EngineStop()
    {
        GameManager.Instance.isStart = false;
    }
}
