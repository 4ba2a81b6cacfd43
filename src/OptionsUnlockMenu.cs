/*
 * Runs the unlock tab, a carousel of animal panels with back, next and unlock buttons that all
 * carry this script and branch on their object's name. The current panel index is the static
 * Constants.currentAnimalPanel, so the three buttons stay in step, and every instance's Start
 * resets it to 0. Back and Next hide one panel and show its neighbour, hiding Back on the first
 * panel and Next on the last. Unlock charges the shown animal's price, saves, hides that animal's
 * unlock panel and lock, announces the unlock and activates the animal, or suggests a coin pack
 * when coins are short.
 */
using UnityEngine;

public class OptionsUnlockMenu : MonoBehaviour {

    /// <summary>
    /// Indexed by Constants.currentAnimalPanel; BtnOnClick treats index 0 as the stag, 1 as the
    /// lion, 2 as the rhino and 3 as the elephant.
    /// </summary>
    public GameObject[] animalPanels;
    public GameObject btn_Back;
    public GameObject btn_Next;

    /// <summary>
    /// Per-animal overlays that are hidden, together with the matching lock object, once that
    /// animal is unlocked.
    /// </summary>
    public GameObject panelUnlockStag;
    public GameObject panelUnlockLion;
    public GameObject panelUnlockRhino;
    public GameObject panelUnlockElephant;

    public GameObject lockStag;
    public GameObject lockLion;
    public GameObject lockRhino;
    public GameObject lockElephant;

    GameObject stagPrice;
    GameObject lionPrice;
    GameObject rhinoPrice;
    GameObject elephantPrice;

    CanvasGroup BackCanvasGroup;
    CanvasGroup NextCanvasGroup;

    Animator currPanelAnimator;
    AnimalUnlockManger unlockManager;

	// Use this for initialization
 
    void Start()
    {
        BackCanvasGroup = btn_Back.GetComponent<CanvasGroup>();
        NextCanvasGroup = btn_Next.GetComponent<CanvasGroup>();
        // The AnimalUnlockManger on the Manager-tagged object activates each bought animal, so the
        // scene needs an object with that tag.
        unlockManager = GameObject.FindWithTag("Manager").GetComponent<AnimalUnlockManger>();
        // Reset by each instance's start, so the carousel always opens on the first panel.
        Constants.currentAnimalPanel = 0;
        
        // Every instance except btn_Unlock shows panel 0; showing sets fixed values, so doing it
        // more than once gives the same result.
        if (!this.gameObject.name.Equals("btn_Unlock")) {
            CanvasGroup unlockCanvasGroup = animalPanels[Constants.currentAnimalPanel].GetComponent<CanvasGroup>();
            Animator currPanelAnimator = animalPanels[Constants.currentAnimalPanel].GetComponent<Animator>();
            show(unlockCanvasGroup, currPanelAnimator);
        }

        // The price labels are found by tag, and each instance writes the same fixed prices into
        // them.
        stagPrice = GameObject.FindWithTag("lbl_StagUnlockPrice");
        lionPrice = GameObject.FindWithTag("lbl_LionUnlockPrice");
        rhinoPrice = GameObject.FindWithTag("lbl_RhinoUnlockPrice");
        elephantPrice = GameObject.FindWithTag("lbl_ElephantUnlockPrice");

        SetPriceLabel();

        // Runs last in Start, so animals unlocked earlier start with their unlock panels hidden.
        SetVisibityInitial();
    }

    // on btn button click listener
    public void BtnOnClick()
    {
        // Back is hidden on panel 0, so this branch expects the index to be at least 1 when
        // clicked.
        if (this.name.Equals("btn_Back"))
        {
            // The shown panel is hidden before the index moves, so exactly one panel is visible
            // afterwards.
            CanvasGroup unlockCanvasGroup = animalPanels[Constants.currentAnimalPanel].GetComponent<CanvasGroup>();
            Animator currPanelAnimator = animalPanels[Constants.currentAnimalPanel].GetComponent<Animator>();
            hide(unlockCanvasGroup, currPanelAnimator);

            Constants.currentAnimalPanel--;

            CanvasGroup changeToCanvasGroup = animalPanels[Constants.currentAnimalPanel].GetComponent<CanvasGroup>();
            Animator changeToPanelAnimator = animalPanels[Constants.currentAnimalPanel].GetComponent<Animator>();
            show(changeToCanvasGroup, changeToPanelAnimator);
            
                // Reaching panel 0 hides Back; coming back from the last panel, e.g. from 3 to 2
                // with four panels, gives Length - 2 and shows Next again.
                if (Constants.currentAnimalPanel == 0)
                {
                    hideButtons(BackCanvasGroup);
                }

                if (Constants.currentAnimalPanel == animalPanels.Length - 2)
                {
                    showButtons(NextCanvasGroup);
                }
        }
        else if (this.name.Equals("btn_Next"))
        {
            CanvasGroup unlockCanvasGroup = animalPanels[Constants.currentAnimalPanel].GetComponent<CanvasGroup>();
            Animator currPanelAnimator = animalPanels[Constants.currentAnimalPanel].GetComponent<Animator>();
            hide(unlockCanvasGroup, currPanelAnimator);

            Constants.currentAnimalPanel++;

            CanvasGroup changeToCanvasGroup = animalPanels[Constants.currentAnimalPanel].GetComponent<CanvasGroup>();
            Animator changeToPanelAnimator = animalPanels[Constants.currentAnimalPanel].GetComponent<Animator>();
            show(changeToCanvasGroup, changeToPanelAnimator);

                // Reaching the last panel hides Next; the step from 0 to 1 shows Back again.
                if (Constants.currentAnimalPanel == animalPanels.Length - 1)
                {
                    hideButtons(NextCanvasGroup);
                }

                if (Constants.currentAnimalPanel == 1)
                {
                    showButtons(BackCanvasGroup);
                }

        }
        else if (this.name.Equals("btn_Unlock"))
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            // Prices per panel are 1000, 1200, 1500 and 2000 coins, matching SetPriceLabel. A buy
            // also needs currentLevel of at least 1; with enough coins but a lower level neither
            // branch runs and nothing is bought.
            if (Constants.currentAnimalPanel == 0)
            {
                if (UserPrefs.totalCoins >= 1000 && UserPrefs.currentLevel >= 1)
                {
                    UserPrefs.totalCoins = UserPrefs.totalCoins - 1000;
                    // Sets the flag that SetVisibityInitial reads on later starts and lowers the
                    // remaining count by one.
                    UserPrefs.isStagUnlocked = true;
                    UserPrefs.remainingAnimalsToUnlock--;
                    // Saved before any UI work, so the unlock persists.
                    UserPrefs.Save();
                    // Index of the unlocked animal as LevelAnimalUnlockScript names it: 0 stag, 1 rhino,
                    // 2 lion, 3 elephant.
                    Variables.unlockedAnimal = 0;
                    SetVisibity("Stag");
                    ShowCongrats();
                    unlockManager.ActivateStag();
                }
                else if (UserPrefs.totalCoins < 1000)
                {
                   
                    // Passes the shortfall, e.g. 700 coins held gives 300, which picks the 2500
                    // pack.
                    PurchasePackage(1000 - UserPrefs.totalCoins);
                }

            }
            else if (Constants.currentAnimalPanel == 1)
            {
                // Lion costs 1200 coins and follows the same steps as the stag, with index 2.
                if (UserPrefs.totalCoins >= 1200 && UserPrefs.currentLevel >= 1)
                {
                    UserPrefs.totalCoins = UserPrefs.totalCoins - 1200;
                    UserPrefs.isLionUnlocked = true;
                    UserPrefs.remainingAnimalsToUnlock--;
                    UserPrefs.Save();
                    Variables.unlockedAnimal = 2;
                    SetVisibity("Lion");
                    ShowCongrats();
                    unlockManager.ActivateLion();
                }
                else if (UserPrefs.totalCoins < 1200)
                {
                    PurchasePackage(1200 - UserPrefs.totalCoins);
                }

            }
            else if (Constants.currentAnimalPanel == 2)
            {
                if (UserPrefs.totalCoins >= 1500 && UserPrefs.currentLevel >= 1)
                {
                    UserPrefs.totalCoins = UserPrefs.totalCoins - 1500;
                    UserPrefs.isRhinoUnlocked = true;
                    UserPrefs.remainingAnimalsToUnlock--;
                    UserPrefs.Save();
                    Variables.unlockedAnimal = 1;
                    SetVisibity("Rhino");
                    ShowCongrats();
                    unlockManager.ActivateRhino();
                }
                else if (UserPrefs.totalCoins < 1500)
                {
                    PurchasePackage(1500 - UserPrefs.totalCoins);
                }

            }
            else if (Constants.currentAnimalPanel == 3)
            {
                if (UserPrefs.totalCoins >= 2000 && UserPrefs.currentLevel >= 1)
                {
                    UserPrefs.totalCoins = UserPrefs.totalCoins - 2000;
                    UserPrefs.isElephantUnlocked = true;
                    UserPrefs.remainingAnimalsToUnlock--;
                    UserPrefs.Save();
                    Variables.unlockedAnimal = 3;
                    SetVisibity("Elephant");
                    ShowCongrats();
                    unlockManager.ActivateElephant();
                }
                else if (UserPrefs.totalCoins < 2000)
                {
                    PurchasePackage(2000 - UserPrefs.totalCoins);
                }

            }
           
        }
    }

    /// <summary>
    /// Sets the panel animator's State to 0 and makes the panel invisible and unclickable; show
    /// sets State to 1 and restores both.
    /// </summary>
    void hide(CanvasGroup cg , Animator anim)
    {
        anim.SetInteger("State", 0);
        cg.alpha = 0.0f;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }

    void show(CanvasGroup cg, Animator anim)
    {   
        anim.SetInteger("State", 1);
        cg.alpha = 1.0f;
        cg.interactable = true;
        cg.blocksRaycasts = true;  
    }

    /// <summary>
    /// Like hide, but for the Back and Next buttons, which are toggled without an animator.
    /// </summary>
    void hideButtons(CanvasGroup cg)
    {
        cg.alpha = 0.0f;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    
    }

    void showButtons(CanvasGroup cg)
    {
        cg.alpha = 1.0f;
        cg.interactable = true;
        cg.blocksRaycasts = true;
    }

    /// <summary>
    /// These fixed prices must stay equal to the amounts charged in BtnOnClick.
    /// </summary>
    void SetPriceLabel()
    {
        stagPrice.GetComponent<UnityEngine.UI.Text>().text = 1000.ToString();
        lionPrice.GetComponent<UnityEngine.UI.Text>().text = 1200.ToString();
        rhinoPrice.GetComponent<UnityEngine.UI.Text>().text = 1500.ToString();
        elephantPrice.GetComponent<UnityEngine.UI.Text>().text = 2000.ToString();
    }

    /// <summary>
    /// Sets Variables.animalUnlock; when the QuestDescription object has a non-zero scale, its
    /// InstantiatePendingMenu gets Unlock_menu set instead, otherwise the LevelAnimalUnlock menu is
    /// loaded from Resources at once.
    /// </summary>
    void ShowCongrats()
    {
        Variables.animalUnlock = true;
        if (GameObject.FindGameObjectWithTag("QuestDescription").transform.localScale != Vector3.zero)  
        {
            GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu = true;
        }
        else
        {
            Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
        }
        
    }

    /// <summary>
    /// Hides both the named animal's unlock panel and its lock object; the name must be Stag, Lion,
    /// Rhino or Elephant, and any other string changes nothing.
    /// </summary>
    void SetVisibity(string animal)
    {
        CanvasGroup cg;

        if (animal.Equals("Stag"))
        {
            cg = panelUnlockStag.GetComponent<CanvasGroup>();
            cg.alpha = 0.0f;
            cg.interactable = false;
            cg.blocksRaycasts = false;
            cg = lockStag.GetComponent<CanvasGroup>();
            cg.alpha = 0.0f;
            cg.interactable = false;
            cg.blocksRaycasts = false;
           
        }
        else if (animal.Equals("Lion"))
        {
            cg = panelUnlockLion.GetComponent<CanvasGroup>();
            cg.alpha = 0.0f;
            cg.interactable = false;
            cg.blocksRaycasts = false;
            cg = lockLion.GetComponent<CanvasGroup>();
            cg.alpha = 0.0f;
            cg.interactable = false;
            cg.blocksRaycasts = false;
          
        }
        else if (animal.Equals("Rhino"))
        {
            cg = panelUnlockRhino.GetComponent<CanvasGroup>();
            cg.alpha = 0.0f;
            cg.interactable = false;
            cg.blocksRaycasts = false;
            cg = lockRhino.GetComponent<CanvasGroup>();
            cg.alpha = 0.0f;
            cg.interactable = false;
            cg.blocksRaycasts = false;
         
        }
        else if (animal.Equals("Elephant"))
        {
            cg = panelUnlockElephant.GetComponent<CanvasGroup>();
            cg.alpha = 0.0f;
            cg.interactable = false;
            cg.blocksRaycasts = false;
            cg = lockElephant.GetComponent<CanvasGroup>();
            cg.alpha = 0.0f;
            cg.interactable = false;
            cg.blocksRaycasts = false;
          
        }
    }

    /// <summary>
    /// Applies the saved unlock flags at start, so animals bought earlier show no unlock panel; an
    /// unassigned panel field skips that animal.
    /// </summary>
    void SetVisibityInitial()
    {
        CanvasGroup cg;

        if (UserPrefs.isStagUnlocked && panelUnlockStag!=null)
        {
            cg = panelUnlockStag.GetComponent<CanvasGroup>();
            cg.alpha = 0.0f;
            cg.interactable = false;
            cg.blocksRaycasts = false;
            cg = lockStag.GetComponent<CanvasGroup>();
            cg.alpha = 0.0f;
            cg.interactable = false;
            cg.blocksRaycasts = false;

        }
        if (UserPrefs.isLionUnlocked && panelUnlockLion != null)
        {
            cg = panelUnlockLion.GetComponent<CanvasGroup>();
            cg.alpha = 0.0f;
            cg.interactable = false;
            cg.blocksRaycasts = false;
            cg = lockLion.GetComponent<CanvasGroup>();
            cg.alpha = 0.0f;
            cg.interactable = false;
            cg.blocksRaycasts = false;

        }
        if (UserPrefs.isRhinoUnlocked && panelUnlockRhino != null)
        {
            cg = panelUnlockRhino.GetComponent<CanvasGroup>();
            cg.alpha = 0.0f;
            cg.interactable = false;
            cg.blocksRaycasts = false;
            cg = lockRhino.GetComponent<CanvasGroup>();
            cg.alpha = 0.0f;
            cg.interactable = false;
            cg.blocksRaycasts = false;

        }
        if (UserPrefs.isElephantUnlocked && panelUnlockElephant != null)
        {
            cg = panelUnlockElephant.GetComponent<CanvasGroup>();
            cg.alpha = 0.0f;
            cg.interactable = false;
            cg.blocksRaycasts = false;
            cg = lockElephant.GetComponent<CanvasGroup>();
            cg.alpha = 0.0f;
            cg.interactable = false;
            cg.blocksRaycasts = false;

        }
    }

   /// <summary>
   /// Same pack choice as the evolve menu: the smallest pack not below the shortfall, e.g. 1500
   /// picks the 2500 pack; above 40000 nothing is bought.
   /// </summary>
   void PurchasePackage(int requiredCoins)
    { 
        
        if (requiredCoins <= 2500)
        { 
            GameManager.Instance.PurchasePackage("com.brilaro.cheetah.coins2500");
        }
        else if (requiredCoins <= 8000)
        { 
             GameManager.Instance.PurchasePackage("com.brilaro.cheetah.coins8000");
        }
        else if (requiredCoins <= 11000)
        {
            GameManager.Instance.PurchasePackage("com.brilaro.cheetah.coins11000");
        }
        else if (requiredCoins <= 23500)
        {
            GameManager.Instance.PurchasePackage("com.brilaro.cheetah.coins23500");
        }
        else if (requiredCoins <= 40000)
        {
            GameManager.Instance.PurchasePackage("com.brilaro.cheetah.coins40000");
        }
    
    }
   
}
