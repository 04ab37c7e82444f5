/*
 * Handles the mating button. Start caches the player and the SleepManager and hides the lock icon
 * from experience level 5, while other code sets CanMate. A click with CanMate true fills a
 * support-animal slot, records mating in Constants and UserPrefs, shows the congratulations menu,
 * positions the new companion and saves. Otherwise it shows a timed hint saying why mating is not
 * available.
 */
using UnityEngine;

public class MateManager : MonoBehaviour {


    private GameObject player;
    private bool canMate = false;

    public GameObject mateExperienceText, mateFindText, lockIcon;
    private SleepManager sleep_manager;
    // Use this for initialization
    void Start () {

        player = GameObject.FindGameObjectWithTag("Player");
        if(ExperienceManager.currentExpLevel >= 5)
        {
            lockIcon.SetActive(false);
        }
        mateExperienceText.SetActive(false);
        mateFindText.SetActive(false);
        sleep_manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<SleepManager>();



    }
	
    public bool CanMate
    {
        set
        {
            canMate = value;
        }
        get
        {
            return canMate;
        }
    }


    public void onMatingBtnClick()
    {
        if (canMate)
        {
            // Slot choice: if slot 1 is taken, the mate fills slot 2; otherwise it fills slot 1.
            // For example, supportAnimal1 true gives position 2 and Family2Counter 1, and the same
            // holds if both slots were already set.
            int animalToLeadPosition = 0;
            Constants.isMatingDone = true;
            UserPrefs.isMatingDone = true;

            if (UserPrefs.supportAnimal1)
            {
                UserPrefs.supportAnimal2 = true;
                animalToLeadPosition = 2;
                UserPrefs.Family2Counter = 1;
            }
            else if (UserPrefs.supportAnimal2)
            {
                UserPrefs.supportAnimal1 = true;
                animalToLeadPosition = 1;
                UserPrefs.Family1Counter = 1;
            }
            else
            {
                UserPrefs.supportAnimal1 = true;
                animalToLeadPosition = 1;
                UserPrefs.Family1Counter = 1;
            }
            GameObject gameob = (GameObject)Instantiate(Resources.Load("uGUIMenus/CongratulationsMate"));
            GameObject.FindGameObjectWithTag("Mate").GetComponent<MateController>().hidePanel();
            player.GetComponent<PlayerPosition>().setMatedSupportPosition(animalToLeadPosition);
            player.GetComponent<PlayerController>().supportMatedAnimalCheck(animalToLeadPosition);

            // Saved last so the slot flags and counters set above are stored together.
            UserPrefs.Save();
        }
        else
        {
            
            
                // Below experience level 5, the experience hint is shown only if it is not already
                // visible. At level 5 or above, the find hint is shown on every click. Either way
                // the sleep text is hidden first, and setMateTextFalse clears both hints after 3
                // seconds.
                if (ExperienceManager.currentExpLevel < 5)
                {
                if (!mateExperienceText.activeSelf)
                {
                    sleep_manager.sleepText.SetActive(false);
                    mateExperienceText.SetActive(true);

                    Invoke("setMateTextFalse", 3f);
                    
                }
                }
                else
                {
                sleep_manager.sleepText.SetActive(false);
                mateFindText.SetActive(true);
                Invoke("setMateTextFalse", 3.0f);
            }

        }

    }

    private void setMateTextFalse()
    {
        mateExperienceText.SetActive(false);
        mateFindText.SetActive(false);

    }

    public void setLockIconFalse()
    {
        lockIcon.SetActive(false);
    }
}
