/*
 * Keeps a six-slot score table in PlayerPrefs under MyName, MyDistance and MyDay keys suffixed by
 * slot index, and shows the first five. SapXepMang loads all six slots, orders them by distance
 * from highest to lowest, puts the higher day first among equal distances, writes them back and
 * calls Init to refresh the labels. GetDataFieldName adds a player name with zero results, and
 * ChangedDistanceAnđay later writes a run's distance and day into slot count-1. Name, distance and
 * day arrays are always swapped together so each entry stays whole.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopScore : Singleton<TopScore> {
    public GameObject panelWriteName;
    public Text[] arrayName;
    public Text[] arrayDistance;
    public Text[] arrayDay;
    public Text dialog;
    public InputField fieldName;
    /// <summary>
    /// Must hold at least six entries, while the label arrays need at least five.
    /// </summary>
    public string[] myName;
    public int[] myDistance;
    public int[] myDay;
    /// <summary>
    /// Names entered so far, saved as "Count"; it never goes past 6.
    /// </summary>
    public int count;
    int tg;
    string strtg;
    int tgd;
	void Start () {
        SapXepMang();
	}
    public void SapXepMang()
    {
        for (int i=0;i<6;i++)
        {
            myName[i] = PlayerPrefs.GetString("MyName" + i + string.Empty);
            myDistance[i] = PlayerPrefs.GetInt("MyDistance" + i + string.Empty);
            myDay[i] = PlayerPrefs.GetInt("MyDay" + i + string.Empty);
        }
        // Swapping whenever slot i beats slot j leaves the table highest first, e.g. [3,9,5]
        // becomes [9,3,5] at i=1 and then [9,5,3] at i=2.
        for (int i=0;i<6;i++)
        {
            for (  int j=0;j<6;j++)
            {
                if (myDistance[i]>myDistance[j])
                {
                    tg = myDistance[i];
                    myDistance[i] = myDistance[j];
                    myDistance[j] = tg;

                    strtg = myName[i];
                    myName[i] = myName[j];
                    myName[j] = strtg;
                    tgd = myDay[i];
                    myDay[i] = myDay[j];
                    myDay[j] = tgd;
                }
            }
        }
        // Six passes over neighbouring slots 1 to 5 move the higher day ahead among equal
        // distances, e.g. days 2 and 5 at distance 40 become 5 and 2.
        for (int i=0;i<6;i++)
        {
            for (int j=1;j<5;j++)
            {
                if (myDistance[j]==myDistance[j+1]&& myDay[j]<myDay[j+1])
                {
                    tg = myDistance[j];
                    myDistance[j] = myDistance[j + 1];
                    myDistance[j+1] = tg;

                    strtg = myName[j];
                    myName[j] = myName[j +1];
                    myName[j+1] = strtg;
                    tgd = myDay[j];
                    myDay[j] = myDay[j + 1];
                    myDay[j + 1] = tgd;
                }
            }
        }
        // Writing the sorted arrays back makes each slot index its rank.
        for (int i = 0; i < 6; i++)
        {
            PlayerPrefs.SetString("MyName" + i + string.Empty ,myName[i]);
            PlayerPrefs.SetInt("MyDistance" + i + string.Empty,myDistance[i]);
            PlayerPrefs.SetInt("MyDay" + i + string.Empty,myDay[i]);
        }
        Init();
    }
    public void Init()
    {
        count = PlayerPrefs.GetInt("Count");
        for (int i= 0; i < 6; i++)
        {
            myName[i] = PlayerPrefs.GetString("MyName" + i + string.Empty);
            myDistance[i] = PlayerPrefs.GetInt("MyDistance" + i + string.Empty);
            myDay[i] = PlayerPrefs.GetInt("MyDay" + i + string.Empty);
            // The sixth slot is never shown; it only holds the entry that can drop out.
            if (i<5)
            {
                if (PlayerPrefs.GetString("MyName" + i + string.Empty) != null)
                {
                    arrayName[i].text = PlayerPrefs.GetString("MyName" + i + string.Empty);
                }
                else
                {
                    arrayName[i].text = string.Empty;
                }
                // A zero distance or day shows as blank, so a new name with no finished run
                // appears alone; distances carry a " %" suffix.
                if (PlayerPrefs.GetInt("MyDistance" + i + string.Empty) != 0)
                {
                    arrayDistance[i].text = string.Empty + PlayerPrefs.GetInt("MyDistance" + i + string.Empty) + " %";
                }
                else
                {
                    arrayDistance[i].text = string.Empty;
                }
                if (PlayerPrefs.GetInt("MyDay" + i + string.Empty) != 0)
                {
                    arrayDay[i].text = string.Empty + PlayerPrefs.GetInt("MyDay" + i + string.Empty) + " Day";
                }
                else
                {
                    arrayDay[i].text = string.Empty;
                }
            }
        }
        
    }
    public void GetDataFieldName()
    {
        if (fieldName.text!=string.Empty)
        {
            // Each new name takes slot count with distance and day 0, and count then points past
            // it. Once five are stored, the list is sorted first and the new name takes the hidden
            // sixth slot, so the lowest result drops out.
            if (count>=5)
            {
                SapXepMang();
                count = 5;
            }
            if (count<6)
            {
                dialog.text = string.Empty;
                PlayerPrefs.SetString("MyName" + count + string.Empty,fieldName.text);
                PlayerPrefs.SetInt("MyDistance" + count + string.Empty,0);
                PlayerPrefs.SetInt("MyDay" + count + string.Empty,0);
                count++;
                PlayerPrefs.SetInt("Count",count);
                PlayerPrefs.Save();
                // Calling Start re-sorts, saves and redisplays the whole table with the new name
                // included.
                Start();
                panelWriteName.gameObject.SetActive(false);
            }
        }
        else
        {
            dialog.text = "You didn't enter name";
        }
    }
    public void ChangedDistanceAnđay(int dis,int day)
    {
        // Slot count-1 is the index given to the latest name when it was added, the same index
        // Plane reads for its name label.
        PlayerPrefs.SetInt("MyDistance" + (count-1) + string.Empty, dis);
        PlayerPrefs.SetInt("MyDay" + (count-1) + string.Empty, day);
        PlayerPrefs.Save();

    }
}
