/*
 * Tracks hunting quests. Start builds one list of target animal names per quest index, and
 * setQuestCount copies the list for ExperienceManager.currentQuest into selectedQuest and into the
 * shared Constants.currentQuestCount. Each updateQuest call strips the clone suffix from a kill's
 * name and counts it against the copy. Once the count reaches zero it grants experience and coins,
 * advances the quest, wraps to the first quest after the last, saves progress and reloads the
 * count and the quest panel. Quest-panel counters are bumped through setQuestUI, which finds the
 * panel by its tag on every call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class QuestManager : MonoBehaviour
{
    /// <summary>
    /// Holds one list per quest, sized by Constants.totalQuests; Start fills each slot, and an
    /// index with no case in loadQuest keeps an empty list, which gives a count of zero.
    /// </summary>
    public List<string>[] questInfo = new List<string>[Constants.totalQuests];
    /// <summary>
    /// Working copy of the current quest's targets; entries are removed as they are killed, and it
    /// stays null until setQuestCount first runs.
    /// </summary>
    private List<string> selectedQuest;

    public GameObject[] snatchQuestSpawnLocArr;
    public GameObject[] cageQuestSpawnLocArr;

    public GameObject meatSnatchLion;
    public GameObject meatSnatchBear;

    public GameObject originalWolfCage;
    public GameObject bigWolfCage;
    public GameObject roboticWolfCage;

    // Use this for initialization
    void Start ()
    {
        for (int i = 0; i < questInfo.Length; i++)
        {
            questInfo[i] = new List<string>();
            // The list must exist before loadQuest adds to it, so creation comes first in each
            // pass.
            loadQuest(i);
        }
        // Needs every list filled, since it reads the one for the current quest index.
        setQuestCount();
    }

    private void loadQuest(int questNumber)
    {
        // Quests with two names need one kill of each; for example quest 3 starts at a count of 2,
        // and killing a Deer then a Sheep brings it to 0.
        switch (questNumber)
        {
            case 0:
                questInfo[0].Add("Fox");                      
                break;
            case 1:
                questInfo[1].Add("Hare");
                break;
            case 2:
                questInfo[2].Add("Goat");
                break;
            case 3:
                questInfo[3].Add("Deer");
                questInfo[3].Add("Sheep");
                break;
            case 4:
                questInfo[4].Add("Wolf");
                break;
            case 5:
                questInfo[5].Add("Deer");
                break;
            case 6:
                questInfo[6].Add("Hare");
                questInfo[6].Add("Buffalo");
                break;
            case 7:
                questInfo[7].Add("Zebra");
                break;
            case 8:
                questInfo[8].Add("Sabertooth");
                break;
            case 9:
                questInfo[9].Add("Rhino");
                break;
            case 10:
                questInfo[10].Add("Deer");
                break;
            case 11:
                questInfo[11].Add("Fox");
                break;
            case 12:
                questInfo[12].Add("Sheep");
                questInfo[12].Add("Wolf");
                break;
            case 13:
                questInfo[13].Add("Goat");
                questInfo[13].Add("Lion");
                break;
            case 14:
                questInfo[14].Add("Sabertooth");
                questInfo[14].Add("Stag");
                break;
            case 15:
                questInfo[15].Add("Wolf");
                questInfo[15].Add("Zebra");
                break;
            case 16:
                questInfo[16].Add("Elephant");
                questInfo[16].Add("Lion");
                break;
            case 17:
                questInfo[17].Add("Wolf");
                questInfo[17].Add("Sabertooth");
                break;
            case 18:
                questInfo[18].Add("Rhino");
                questInfo[18].Add("Sabertooth");
                break;
            case 19:
                questInfo[19].Add("Zebra");
                questInfo[19].Add("Bear");
                break;
        }
    }

    /// <summary>
    /// Functions related to actual updation of quest after killing in game play section
    /// </summary>
    /// <param name="preyName"></param>
    public void updateQuest(string preyName)
    {
        QuestUIListener questUIListenerReference = GameObject.FindWithTag("QuestPanel").GetComponent<QuestUIListener>();

        //kill prey
        string cloneString = "(Clone)";
        // Only the first occurrence is removed; for example "Wolf(Clone)" becomes "Wolf", and a
        // name without the suffix is used as it is.
        int index = preyName.IndexOf(cloneString);
        string killedPrey = (index < 0) ? preyName : preyName.Remove(index, cloneString.Length);

        //killed animal is there in quest
        if (selectedQuest.Any(s => s.Contains(killedPrey)))
        {
            // Each listed name counts once, because its entry is removed below and a second kill
            // of the same animal no longer matches.
            Constants.currentQuestCount--;
            setQuestUI(killedPrey);

            //removed from quest string list
            foreach (string animal in selectedQuest)
            {
                if(animal.Equals(killedPrey))
                {
                    // The break is required: removing from a list while its foreach continues
                    // would throw on the next step of the enumeration.
                    selectedQuest.Remove(animal);
                    break;
                }
            }
        }

        //check if quest completed by killing previous kill
        if (Constants.currentQuestCount <= 0) //invokes when ever a wrong prey is hunted too
        {
            //Analytics event
            if (ExperienceManager.currentQuest == 0)
            {
                //completed mouse kill
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::Quest1::KillMouse");
            }

            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.QUESTCOMPLETIONSOUND);
            // Experience is computed before the index advances, so finishing quest index 3 gives
            // 20 * 4 = 80.
            GetComponent<ExperienceManager>().saveExp(20 * (ExperienceManager.currentQuest + 1));

            ExperienceManager.currentQuest++;
            questUIListenerReference.ShowDescriptionPanel();
            questUIListenerReference.SendMessage("BlinkQuestPanel");

            if (ExperienceManager.currentQuest > 0) //each mission complete tracker
            {
                // Logged with the advanced index, so it reads as the 1-based number of the quest
                // just finished.
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::Quest" + ExperienceManager.currentQuest + "::Complete");
            }

            // Ten coins per completed quest, saved at once.
            UserPrefs.totalCoins += 10; //total coins acheived
            UserPrefs.Save();

            //replay/reset quests/missions
            if (ExperienceManager.currentQuest >= Constants.totalQuests) //if missions(20) completed reset all missions
            {
                resetGameQuests(); //reset game function
            }

            // After a wrap, resetGameQuests has already run this same save, load and refresh
            // sequence, so it runs a second time here.
            GetComponent<ExperienceManager>().saveQuest();
            GetComponent<ExperienceManager>().loadQuest();
            setQuestCount();
            questUIListenerReference.setCountsToDefaults();
            questUIListenerReference.setUIComponents();
        }
    }

    /// <summary>
    /// low meat snatch quest - carrion spawn
    /// </summary>
    #region carrion spawn_Depricated
    private void spawnCarrion()
    {
        if(ExperienceManager.currentQuest == 14)
        {
            GameObject[] deadAnimals = GameObject.FindGameObjectsWithTag("DeadAnimal");
            if(deadAnimals.Length >0)
            {
                foreach(GameObject deadAnimal in deadAnimals)
                {
                    Destroy(deadAnimal.transform.parent.gameObject);
                }
            }
        }

        // The integer overload excludes the upper bound, so rand is 0 or 1.
        int rand = Random.Range(0, 2);
        GameObject carrionTemp;
        if (rand == 0)
        {
            carrionTemp = meatSnatchLion;
        }
        else
        {
            carrionTemp = meatSnatchBear;
        }

        for (int i = 0; i < snatchQuestSpawnLocArr.Length; i++)
        {
            Instantiate(carrionTemp, snatchQuestSpawnLocArr[i].transform.position, Quaternion.identity);
        }
    }
    #endregion

    /// <summary>
    /// low capture quest - cage spawn
    /// </summary>
    #region cage spawn_Depricated
    private void spawnCage()
    {
        if(ExperienceManager.currentQuest == 11)
        {
            GameObject[] cagePrefabs = GameObject.FindGameObjectsWithTag("Cage");
            if (cagePrefabs.Length > 0)
            {
                foreach (GameObject deadAnimal in cagePrefabs)
                {
                    Destroy(deadAnimal);
                }
            }
        }

        Debug.LogError("PlayerID " + UserPrefs.playerID);
        if (UserPrefs.playerID == 0)
        {
            for (int i = 0; i < cageQuestSpawnLocArr.Length; i++)
            {
                Instantiate(originalWolfCage, cageQuestSpawnLocArr[i].transform.position, Quaternion.identity);
            }
        }
        else if(UserPrefs.playerID == 1)
        {
            for (int i = 0; i < cageQuestSpawnLocArr.Length; i++)
            {
                Instantiate(bigWolfCage, cageQuestSpawnLocArr[i].transform.position, Quaternion.identity);
            }
        }
        else if(UserPrefs.playerID == 2)
        {
            for (int i = 0; i < cageQuestSpawnLocArr.Length; i++)
            {
                Instantiate(roboticWolfCage, cageQuestSpawnLocArr[i].transform.position, Quaternion.identity);
            }
        }
    }
    #endregion

    /// <summary>
    /// Copying keeps removals in updateQuest from emptying the questInfo lists, so a quest replayed
    /// after a wrap still has its targets.
    /// </summary>
    public void setQuestCount()
    {
        List<string> questTargets = questInfo[ExperienceManager.currentQuest];
        Constants.currentQuestCount = questTargets.Count;
        selectedQuest = new List<string>(questTargets);
    }

    /// <summary>
    /// reset game quests
    /// </summary>
    private void resetGameQuests()//reset mission-quest
    {
        // The index goes back to 0 before setQuestCount reads questInfo, and the pass counter is
        // saved by UserPrefs.Save at the end.
        ExperienceManager.currentQuest = 0;
        UserPrefs.questIterations++;
        QuestUIListener questUIListenerReference = GameObject.FindWithTag("QuestPanel").GetComponent<QuestUIListener>();
        GetComponent<ExperienceManager>().saveQuest();
        GetComponent<ExperienceManager>().loadQuest();
        setQuestCount();
        questUIListenerReference.setCountsToDefaults();
        questUIListenerReference.setUIComponents();
        UserPrefs.Save();
    }

    /// <summary>
    /// Bumps the quest panel's counter whose name matches the killed animal exactly, then refreshes
    /// the panel; an unmatched name only refreshes it.
    /// </summary>
    private void setQuestUI(string killedPrey)
    {
        QuestUIListener questUIListenerReference = GameObject.FindWithTag("QuestPanel").GetComponent<QuestUIListener>();

        if (killedPrey.Equals("Bear"))
        {
            questUIListenerReference.bearCount++;
        }
        else if (killedPrey.Equals("Rhino"))
        {
            questUIListenerReference.rhinoCount++;
        }
        else if (killedPrey.Equals("Wolf"))
        {
            questUIListenerReference.wolfCount++;
        }
        else if (killedPrey.Equals("Lion"))
        {
            questUIListenerReference.lionCount++;
        }
        else if (killedPrey.Equals("Lioness"))
        {
            questUIListenerReference.lionessCount++;
        }
        else if (killedPrey.Equals("Buffalo"))
        {
            questUIListenerReference.buffaloCount++;
        }
        else if (killedPrey.Equals("Deer"))
        {
            questUIListenerReference.deerCount++;
        }
        else if (killedPrey.Equals("Stag"))
        {
            questUIListenerReference.stagCount++;
        }
        else if (killedPrey.Equals("Hare"))
        {
            questUIListenerReference.hareCount++;
        }
        else if (killedPrey.Equals("Sheep"))
        {
            questUIListenerReference.sheepCount++;
        }
        else if (killedPrey.Equals("Zebra"))
        {
            questUIListenerReference.zebraCount++;
        }
        else if (killedPrey.Equals("Fox"))
        {
            questUIListenerReference.foxCount++;
        }
        else if (killedPrey.Equals("Stegosaurus"))
        {
            questUIListenerReference.stegosaurusCount++;
        }
        else if (killedPrey.Equals("Sabertooth"))
        {
            questUIListenerReference.sabertoothCount++;
        }
        else if (killedPrey.Equals("Goat"))
        {
            questUIListenerReference.goatCount++;
        }
        else if (killedPrey.Equals("Compsognathus"))
        {
            questUIListenerReference.compsognathusCount++;
        }
        else if (killedPrey.Equals("Parasaurolophus"))
        {
            questUIListenerReference.parasaurolophusCount++;
        }
        else if (killedPrey.Equals("Velociraptor"))
        {
            questUIListenerReference.velociraptorCount++;
        }
        else if (killedPrey.Equals("Diplodocus"))
        {
            questUIListenerReference.diplodocusCount++;
        }
        else if (killedPrey.Equals("Rhino"))
        {
            questUIListenerReference.rhinoCount++;
        }
        else if (killedPrey.Equals("Elephant"))
        {
            questUIListenerReference.elephantCount++;
        }

        questUIListenerReference.setUIComponents();
    }
}
