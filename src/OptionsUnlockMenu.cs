/*
 * Runs an animal-unlock menu, with one copy of this script on each of several buttons; each copy
 * picks its behaviour from its GameObject name. Back and Next move a shared static panel index
 * through animalPanels. Each move hides the old panel, shows the new one, and hides whichever
 * arrow has reached an end of the list. Unlock uses that same index to choose an animal: with
 * enough coins and level it takes the price, saves the unlock, hides that animal's lock overlay,
 * shows a congratulations menu, activates the animal and logs the spend; with too few coins it
 * requests a coin package instead. Start resets the index, writes the price labels and hides the
 * overlays of animals that are already unlocked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OptionsUnlockMenu : MonoBehaviour
{
    /// <summary>
    /// Panels in display order, indexed by Constants.currentAnimalPanel; the unlock branches treat
    /// index 0 as stag, 1 as lion and 2 as rhino.
    /// </summary>
    public GameObject[] animalPanels;
    public GameObject btn_Back;
    public GameObject btn_Next;
    /// <summary>
    /// Overlays that cover an animal while it is still locked; they are hidden once it is unlocked,
    /// both at start and right after a purchase.
    /// </summary>
    public GameObject panelUnlockStag;
    public GameObject panelUnlockLion;
    public GameObject panelUnlockRhino;
    public GameObject panelUnlockElephant;

    public GameObject lockStag;
    public GameObject lockLion;
    public GameObject lockRhino;
    public GameObject lockElephant;

    /// <summary>
    /// Price label objects found by tag in Start; SetPriceLabel writes only the stag, lion and
    /// rhino prices.
    /// </summary>
    GameObject stagPrice;
    GameObject lionPrice;
    GameObject rhinoPrice;
    GameObject elephantPrice;

    /// <summary>
    /// CanvasGroups of the arrow buttons, switched off to hide an arrow at either end of the panel
    /// list.
    /// </summary>
    CanvasGroup BackCanvasGroup;
    CanvasGroup NextCanvasGroup;

    private Animator currPanelAnimator;
    AnimalUnlockManger unlockManager;

    // Use this for initialization
    void Start()
    {
        BackCanvasGroup = btn_Back.GetComponent<CanvasGroup>();
        NextCanvasGroup = btn_Next.GetComponent<CanvasGroup>();

        // Needs an object tagged Manager with an AnimalUnlockManger component in the scene; the
        // unlock branches call it to activate the animal just bought.
        unlockManager = GameObject.FindWithTag("Manager").GetComponent<AnimalUnlockManger>();

        // Every copy resets the shared index, so whichever button's Start runs leaves the menu on
        // the first panel.
        Constants.currentAnimalPanel = 0;

        // The unlock button shares this script but must not drive which panel is shown; the other
        // copies show panel 0 on start.
        if (!gameObject.name.Equals("btn_Unlock"))
        {
            CanvasGroup cg = animalPanels[Constants.currentAnimalPanel].GetComponent<CanvasGroup>();
            Animator anim = animalPanels[Constants.currentAnimalPanel].GetComponent<Animator>();
            show(cg, anim);
        }
        stagPrice = GameObject.FindWithTag("lbl_StagUnlockPrice");
        lionPrice = GameObject.FindWithTag("lbl_LionUnlockPrice");
        rhinoPrice = GameObject.FindWithTag("lbl_RhinoUnlockPrice");
        elephantPrice = GameObject.FindWithTag("lbl_ElephantUnlockPrice");

        // Prices written here appear again as literals in BtnOnClick, so both places must change
        // together.
        SetPriceLabel();

        SetVisibityInitial();

    }

    /// <summary>
    /// Branches on the GameObject name, so each button copy runs one branch; all branches read and
    /// write the shared static panel index.
    /// </summary>
    public void BtnOnClick()
    {
        if (name.Equals("btn_Back"))
        {
            CanvasGroup cg = animalPanels[Constants.currentAnimalPanel].GetComponent<CanvasGroup>();
            Animator anim = animalPanels[Constants.currentAnimalPanel].GetComponent<Animator>();
            hide(cg, anim);

            // The index stays at zero or above only because the Back arrow is hidden and cannot be
            // clicked while panel 0 is showing.
            Constants.currentAnimalPanel--;
            CanvasGroup cg_new = animalPanels[Constants.currentAnimalPanel].GetComponent<CanvasGroup>();
            Animator anim_new = animalPanels[Constants.currentAnimalPanel].GetComponent<Animator>();
            show(cg_new, anim_new);

            if (Constants.currentAnimalPanel == 0)
            {
                hideButtons(BackCanvasGroup);
            }

            // Stepping back from the last panel lands on Length - 2; with 4 panels, going from 3
            // to 2 brings the Next arrow back.
            if (Constants.currentAnimalPanel == animalPanels.Length - 2)
            {
                showButtons(NextCanvasGroup);
            }
        }
        else if (name.Equals("btn_Next"))
        {
            CanvasGroup cg = animalPanels[Constants.currentAnimalPanel].GetComponent<CanvasGroup>();
            Animator anim = animalPanels[Constants.currentAnimalPanel].GetComponent<Animator>();
            hide(cg, anim);

            // Mirrors Back: Next is hidden on the last panel, which keeps this increment inside
            // the array.
            Constants.currentAnimalPanel++;
            CanvasGroup cg_new = animalPanels[Constants.currentAnimalPanel].GetComponent<CanvasGroup>();
            Animator anim_new = animalPanels[Constants.currentAnimalPanel].GetComponent<Animator>();
            show(cg_new, anim_new);

            if (Constants.currentAnimalPanel == animalPanels.Length - 1)
            {
                hideButtons(NextCanvasGroup);
            }
            // Leaving panel 0 lands on 1, the only step that needs the Back arrow turned back on.
            if (Constants.currentAnimalPanel == 1)
            {
                showButtons(BackCanvasGroup);
            }
        }

        else if (name.Equals("btn_Unlock"))
        {
            // The click sound plays on every unlock press, whether or not the purchase goes
            // through.
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);

            // The panel on show picks the animal; any index above 2 matches no branch, so the
            // press only plays the sound.
            if (Constants.currentAnimalPanel == 0)   // Stag
            {
                // Both coins and level must pass; with enough coins but a level below 1, none of
                // the branches below does anything.
                if (UserPrefs.totalCoins >= 1000 && UserPrefs.currentLevel >= 1)                       // Stag
                {
                    UserPrefs.totalCoins -= 1000;
                    UserPrefs.isStagUnlocked = true;
                    UserPrefs.remainingAnimalsToUnlock--;
                    // Coins, the flag and the remaining count are saved before any UI or manager
                    // call, so the stored state already reflects the purchase when the menu
                    // reacts.
                    UserPrefs.Save();

                    Variables.unlockedAnimal = 0;

                    SetVisibity("Stag");
                    ShowCongrats();

                    unlockManager.ActivateStag();

                    // GA:Used Coins - Animal Unlock Stag
                    SingeltonBase<GAManager>.Instance.LogResourceEvent(true, Constants.currencyType, 1000, "AnimalUnlock", "FoxUnlocked");
                }
                else if (UserPrefs.totalCoins < 1000)
                {

                    // Passes only the shortfall: with 700 coins the stag needs 1000 - 700 = 300
                    // more, which selects the smallest package tier.
                    PurchasePackage(1000 - UserPrefs.totalCoins);

                }
                else if (UserPrefs.currentLevel >= 1)
                {
                }

            }
            else if (Constants.currentAnimalPanel == 1)
            {
                // Same flow as the stag branch, with a price of 1200.
                if (UserPrefs.totalCoins >= 1200 && UserPrefs.currentLevel >= 1)                       // Lion
                {
                    UserPrefs.totalCoins -= 1200;
                    UserPrefs.isLionUnlocked = true;
                    UserPrefs.remainingAnimalsToUnlock--;
                    UserPrefs.Save();

                    Variables.unlockedAnimal = 1;

                    SetVisibity("Lion");
                    ShowCongrats();

                    unlockManager.ActivateLion();

                    // GA:Used Coins - Animal Unlock Lion
                    SingeltonBase<GAManager>.Instance.LogResourceEvent(true, Constants.currencyType, 1200, "AnimalUnlock", "WolfUnlocked");

                }
                else if (UserPrefs.totalCoins < 1200)
                {
                    // Go To Shop: Not Enough Coins
                    PurchasePackage(1200 - UserPrefs.totalCoins);

                }
                else if (UserPrefs.currentLevel >= 1)
                {
                }
            }
            else if (Constants.currentAnimalPanel == 2)
            {
                // Same flow with a price of 1500; this is the highest index any branch here
                // handles.
                if (UserPrefs.totalCoins >= 1500 && UserPrefs.currentLevel >= 1)                       // Rhino
                {
                    UserPrefs.totalCoins -= 1500;
                    UserPrefs.isRhinoUnlocked = true;
                    UserPrefs.remainingAnimalsToUnlock--;
                    UserPrefs.Save();

                    Variables.unlockedAnimal = 2;

                    SetVisibity("Rhino");
                    ShowCongrats();

                    unlockManager.ActivateRhino();

                    // GA:Used Coins - Animal Unlock Rhino
                    SingeltonBase<GAManager>.Instance.LogResourceEvent(true, Constants.currencyType, 1500, "AnimalUnlock", "BearUnlocked");

                }
                else if (UserPrefs.totalCoins < 1500)
                {
                    // Go To Shop: Not Enough Coins
                    PurchasePackage(1500 - UserPrefs.totalCoins);

                }
                else if (UserPrefs.currentLevel >= 1)
                {
                }
            }
        }
    }

    /// <summary>
    /// Sets the Animator's State parameter to 0 and makes the panel invisible and unreachable by
    /// clicks and raycasts; show does the reverse with State 1.
    /// </summary>
    void hide(CanvasGroup cg, Animator anim)
    {
        anim.SetInteger("State", 0);

        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }

    void show(CanvasGroup cg, Animator anim)
    {
        anim.SetInteger("State", 1);

        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
    }

    /// <summary>
    /// The same visibility switch as hide but with no Animator, used for the arrow buttons.
    /// </summary>
    void hideButtons(CanvasGroup cg)
    {
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }

    void showButtons(CanvasGroup cg)
    {
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
    }

    void SetPriceLabel()
    {
        stagPrice.GetComponent<Text>().text = (1000).ToString();
        lionPrice.GetComponent<Text>().text = (1200).ToString();
        rhinoPrice.GetComponent<Text>().text = (1500).ToString();
    }

    void ShowCongrats()
    {
        Variables.animalUnlock = true;

        // When a quest description is open, the congratulations menu waits: it is marked pending
        // as menu number 2 on that description. Otherwise the menu prefab is loaded from Resources
        // and instantiated at once. Both paths need objects tagged QuestPanel, and the first also
        // one tagged QuestDescription.
        if (GameObject.FindGameObjectWithTag("QuestPanel").GetComponent<QuestUIListener>().IsQuestDescriptionAlive)
        {
            GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu = true;
            GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Menu_Num = 2;
        }
        else
        {
            GameObject instantiateMenu = (GameObject)Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
        }
    }

    /// <summary>
    /// Hides both the unlock panel and the lock overlay of the named animal; a name that matches
    /// none of the four changes nothing.
    /// </summary>
    void SetVisibity(string animal)
    {
        CanvasGroup cg;

        if (animal.Equals("Stag"))
        {
            cg = panelUnlockStag.GetComponent<CanvasGroup>();
            cg.alpha = 0;
            cg.interactable = false;
            cg.blocksRaycasts = false;

            cg = lockStag.GetComponent<CanvasGroup>();
            cg.alpha = 0;
            cg.interactable = false;
            cg.blocksRaycasts = false;
        }
        else if (animal.Equals("Lion"))
        {
            cg = panelUnlockLion.GetComponent<CanvasGroup>();
            cg.alpha = 0;
            cg.interactable = false;
            cg.blocksRaycasts = false;

            cg = lockLion.GetComponent<CanvasGroup>();
            cg.alpha = 0;
            cg.interactable = false;
            cg.blocksRaycasts = false;
        }
        else if (animal.Equals("Rhino"))
        {
            cg = panelUnlockRhino.GetComponent<CanvasGroup>();
            cg.alpha = 0;
            cg.interactable = false;
            cg.blocksRaycasts = false;

            cg = lockRhino.GetComponent<CanvasGroup>();
            cg.alpha = 0;
            cg.interactable = false;
            cg.blocksRaycasts = false;
        }
        else if (animal.Equals("Elephant"))
        {
            cg = panelUnlockElephant.GetComponent<CanvasGroup>();
            cg.alpha = 0;
            cg.interactable = false;
            cg.blocksRaycasts = false;

            cg = lockElephant.GetComponent<CanvasGroup>();
            cg.alpha = 0;
            cg.interactable = false;
            cg.blocksRaycasts = false;
        }
    }

    /// <summary>
    /// Hides the overlays of animals unlocked in earlier sessions; each block is skipped when its
    /// unlock panel is not assigned on this copy.
    /// </summary>
    void SetVisibityInitial()
    {
        CanvasGroup cg;
        if (UserPrefs.isStagUnlocked && panelUnlockStag != null)
        {
            cg = panelUnlockStag.GetComponent<CanvasGroup>();
            cg.alpha = 0;
            cg.interactable = false;
            cg.blocksRaycasts = false;

            cg = lockStag.GetComponent<CanvasGroup>();
            cg.alpha = 0;
            cg.interactable = false;
            cg.blocksRaycasts = false;
        }
        if (UserPrefs.isLionUnlocked && panelUnlockLion != null)
        {
            cg = panelUnlockLion.GetComponent<CanvasGroup>();
            cg.alpha = 0;
            cg.interactable = false;
            cg.blocksRaycasts = false;

            cg = lockLion.GetComponent<CanvasGroup>();
            cg.alpha = 0;
            cg.interactable = false;
            cg.blocksRaycasts = false;
        }
        if (UserPrefs.isRhinoUnlocked && panelUnlockRhino != null)
        {
            cg = panelUnlockRhino.GetComponent<CanvasGroup>();
            cg.alpha = 0;
            cg.interactable = false;
            cg.blocksRaycasts = false;

            cg = lockRhino.GetComponent<CanvasGroup>();
            cg.alpha = 0;
            cg.interactable = false;
            cg.blocksRaycasts = false;
        }
    }

    /// <summary>
    /// Checks the tier bounds in ascending order and takes the first that covers the shortfall: a
    /// shortfall of 3000 passes the 2500 bound and takes the 8000 tier. A shortfall above 40000
    /// requests nothing.
    /// </summary>
    void PurchasePackage(int requiredCoins)
    {
        if (requiredCoins <= 2500)
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins2500");
        }
        else if (requiredCoins <= 8000)
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins8000");
        }
        else if (requiredCoins <= 11000)
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins11000");
        }
        else if (requiredCoins <= 23500)
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins23500");
        }
        else if (requiredCoins <= 40000)
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins40000");
        }
    }
}
