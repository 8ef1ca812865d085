/*
 * Rebuilds the leaderboard rows from a list of scores. BindRank clears earlier rows, sorts highest
 * score first and instantiates one RankRecord copy per entry, filling its child texts by child
 * name and stacking the rows down the panel. The player name stored in PlayerPrefs is shown in
 * green.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using GameObj;

public class BuildRankView : MonoBehaviour
{
    public GameObject RankRecord;
    float Yposition = 850f;
    float StepDown = 75;
    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
        if (RankRecord == null)
        {
            NoInternetAccess();
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
    public void BindRank(List<GlobalScore> scoreBoard)
    {
        // Clears rows from an earlier bind so repeated calls don't stack them.
        var oldRecords = GameObject.FindGameObjectsWithTag("RankedRecordz");
        foreach (var oldRecord in oldRecords)
        {
            Destroy(oldRecord);
        }
        // GameObject.Find sees only active objects, so RankPanel must be active when this runs.
        GameObject ContentPanel = GameObject.Find("RankPanel");

        List<GlobalScore> orderedScoreBoard = scoreBoard.OrderByDescending(x => x.Score).ToList();

        // i runs from 1 to Count and doubles as the shown rank, so entries are read at i - 1.
        for (var i = 1; i < orderedScoreBoard.Count() + 1; i++)
        {
            GameObject record = GameObject.Instantiate(RankRecord) as GameObject;
            foreach (Transform x in record.transform)
            {
                switch (x.gameObject.name)
                {
                    case "RankNr":
                        x.GetComponent<Text>().text = i.ToString();
                        break;
                    case "Name":
                        if (PlayerPrefs.GetString(GameEnums.PlayerName.ToString()) == orderedScoreBoard[i - 1].User)
                        {
                            x.GetComponent<Text>().color = Color.green;
                        }
                        x.GetComponent<Text>().text = orderedScoreBoard[i - 1].User;
                        break;
                    case "Result":

                        // E.g. 75.3 seconds gives minutes 1, seconds 15 and hundredths 7530 % 100
                        // = 30, shown as "1:15:30".
                        var roundedTime = Mathf.Round(orderedScoreBoard[i - 1].Score * 100f) / 100f;
                        var minutes = (roundedTime / 60f);
                        var seconds = roundedTime % 60;
                        var hundredths = (roundedTime * 100f) % 100f;
                        x.GetComponent<Text>().text = string.Format("{0:0}:{1:00}:{2:00}", Mathf.Abs((int)minutes), Mathf.Abs((int)seconds), Mathf.Abs(hundredths));
                        break;
                }
            }
            record.transform.parent = ContentPanel.transform;
            var recordRect = record.GetComponent<RectTransform>();
            // For i = 1 the y is 850 - (75 - 1) = 776, and for i = 2 it is 701.
            recordRect.position = new Vector3(340, Yposition - (StepDown * i - 1), 0f);
        }

    }
    private void NoInternetAccess()
    {
    }
}
