/*
 * Shows the active quest's objectives twice, in a compact quest panel (image_/lbl_ fields) and in
 * a detail panel (qd-prefixed fields), picking sprites and texts from
 * ExperienceManager.currentQuest. Kill counters are public ints that setUIComponents renders as
 * "count / 1"; setCountsToDefaults zeroes them and refreshes the reward and quest-number labels.
 * Start calls loadQuest before reading currentQuest, hides the second and third slots and both
 * special-quest panels, then lets setUIComponents show what the quest needs. BlinkQuestPanel
 * starts a five-second blink of this object's CanvasGroup, driven from LateUpdate with Invoke
 * timers.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestUIListener : MonoBehaviour {

	public Image image_1;
	public Image image_2;
	public Image image_3;
	CanvasGroup panel_1;
	CanvasGroup panel_2;
	CanvasGroup panel_3;
	
	public Text lbl_1;
	public Text lbl_2;
	public Text lbl_3;
	public Text lbl_reward;

	public Image qdimage_1;
	public Image qdimage_2;
	public Image qdimage_3;
	CanvasGroup qdpanel_1;
	CanvasGroup qdpanel_2;
	CanvasGroup qdpanel_3;
	
	public Text qdlbl_1;
	public Text qdlbl_2;
	public Text qdlbl_3;
	public Text qdlbl_reward;

	public GameObject questDetail;

	public GameObject panel_nextQuest;
	public Text lbl_nextQuest;
	public Text lbl_questNumber;

	public Text lbl_specialQuest;
	public CanvasGroup panel_specialQuest;

	
	public GameObject qdpanel_nextQuest;
	public Text qdlbl_nextQuest;
	public Text qdlbl_questNumber;
	
	public Text qdlbl_specialQuest;
	public CanvasGroup qdpanel_specialQuest;

	/// <summary>
	/// Sprite keys passed to references.GetSprite, assigned in getspritetextures.
	/// </summary>
	string lion;
	string lioness;
	string bear;
	string buffalo;
	string zebra;
	string rhino;
	string elephant;
	string fox ;
	string wildcat ;
	string deer ;
	string snake ;
	string wolf ;
	string stag ;
	string sheep ;
	string goat ;
	string hare ;
	string rat ;
	string compsognathus ;
	string diplodocus ;
	string parasaurolophus ;
	string sabertooth ;
	string stegosaurus ;
	string velociraptor;

	/// <summary>
	/// Per-animal kill counts for the current quest, shown against a target of 1 and zeroed by
	/// setCountsToDefaults.
	/// </summary>
	public int ratCount = 0;
	public int hareCount = 0;
	public int compsognathusCount = 0;
	public int diplodocusCount = 0;
	public int parasaurolophusCount = 0;
	public int sabertoothCount = 0;
	public int stegosaurusCount = 0;
	public int velociraptorCount = 0;
	public int anacondaCount = 0;
	public int wildCatCount = 0;
	public int foxCount = 0;
	public int deerCount = 0;
	public int wolfCount = 0;
	public int stagCount = 0;
	public int sheepCount = 0;
	public int goatCount = 0;
	public int lionCount = 0 ;
	public int lionessCount = 0;
	public int bearCount = 0;
	public int zebraCount = 0;
	public int buffaloCount = 0;
	public int rhinoCount = 0 ;
	public int elephantCount =0;
	public int carrionCount = 0 ;//rotting meat / steak
	public int beehiveCount = 0;


	ReferenceScript references;

	/// <summary>
	/// isBlink requests blinking, fadePanel is true while a dim and restore cycle is pending, and
	/// stopBlink is true once the five-second stop has been scheduled.
	/// </summary>
	bool isBlink; 
	bool fadePanel;// blinking quest panel;
	bool stopBlink; // check if the system once stop blinking.

	void Start () {
		references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
		isBlink = fadePanel = stopBlink = false;
		
		// The keys must be set before setUIComponents uses them at the end of Start.
		getspritetextures();
		// loadQuest runs before currentQuest is read below for the labels and objectives.
		GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().loadQuest(); 

		panel_1 = image_1.GetComponent<CanvasGroup>();
		panel_2 = image_2.GetComponent<CanvasGroup>();
		panel_3 = image_3.GetComponent<CanvasGroup>();
		// Only the first slot starts visible; setUIComponents shows slot 2 again for two-objective
		// quests, and slot 3 is only ever set to 0 by this class.
		panel_2.alpha = 0;
		panel_3.alpha = 0;
		panel_specialQuest.alpha = 0;

		qdpanel_1 = qdimage_1.GetComponent<CanvasGroup>();
		qdpanel_2 = qdimage_2.GetComponent<CanvasGroup>();
		qdpanel_3 = qdimage_3.GetComponent<CanvasGroup>();
		qdpanel_2.alpha = 0;
		qdpanel_3.alpha = 0;
		qdpanel_specialQuest.alpha = 0;

		// currentQuest counts from zero, while the labels count from one: currentQuest 0 reads
		// "Quest: 1 / " followed by Constants.totalQuests.
		int quest = ExperienceManager.currentQuest + 1;
		lbl_questNumber.GetComponent<Text>().text = "Quest: "+quest+" / "+Constants.totalQuests;
		qdlbl_questNumber.GetComponent<Text>().text = "Quest: "+quest+" / "+Constants.totalQuests;
		// Rewards grow with the quest: 10 XP and 25 coins per quest number, so currentQuest 3
		// shows 40 XP and 100 coins.
		int reward = 10*(ExperienceManager.currentQuest+1);
		lbl_reward.GetComponent<Text>().text = "Reward:  "+ reward + " XP \nCoins:  "+ (25+25*ExperienceManager.currentQuest).ToString()+" coins";
		qdlbl_reward.GetComponent<Text>().text = "Reward:  "+ reward + " XP \nCoins:  "+ (25+25*ExperienceManager.currentQuest).ToString()+" coins";

		setUIComponents();
		
	}

	
	/// <summary>
	/// Several keys differ from their field names (hare uses "rabbit", rat "mouse", wildcat "cat")
	/// and rhino is capitalised, so editing a key here changes which sprite is requested
	/// everywhere.
	/// </summary>
	void getspritetextures()
	{
		lion = "lion";
		lioness = "lioness";
		bear = "bear";
		buffalo = "buffalo";
		zebra = "zebra";
		rhino = "Rhino";
		elephant = "elephant";
		fox  = "fox" ;
		wildcat  = "cat" ;
		deer  = "deer" ;
		snake  = "snake" ;
		wolf  = "wolf" ;
		goat  = "goat" ;
		stag  = "stag" ;
		hare  = "rabbit" ;
		rat  = "mouse" ;
		sheep  = "sheep" ;
		diplodocus  = "diplodocus" ;
		parasaurolophus  = "parasaurolophus" ;
		sabertooth  = "sabertooth" ;
		stegosaurus  = "stegosaurus" ;
		velociraptor = "velociraptor";
		compsognathus = "compsognathus";
	}

	/// <summary>
	/// The first frame with isBlink schedules StopBlinking 5 seconds later, guarded by stopBlink so
	/// it is scheduled only once. Each cycle dims the CanvasGroup to 0.5, ResetFadePanel restores
	/// it to 1 after 0.5 s, and SetFadePanel clears fadePanel 0.5 s after that, so the next frame
	/// dims again. That gives roughly one dim per second, about five over the whole blink.
	/// </summary>
	void LateUpdate () {
		if (isBlink)
		{
			if(!stopBlink){
				Invoke ("StopBlinking", 5);
				stopBlink = true;
			}
			if (!fadePanel)
			{
				GetComponent<CanvasGroup>().alpha = 0.5f;
				fadePanel = true;
				Invoke ("ResetFadePanel", 0.5f);
			}
		}
	}

	/// <summary>
	/// A pending call still runs after StopBlinking, so the panel returns to full alpha instead of
	/// being left dimmed.
	/// </summary>
	void ResetFadePanel()
	{
		GetComponent<CanvasGroup>().alpha = 1;
		Invoke ("SetFadePanel", 0.5f);
	}
	
	/// <summary>
	/// Re-arms the cycle; until this runs, LateUpdate does not dim again.
	/// </summary>
	void SetFadePanel()
	{
		fadePanel = false;
	}
	
	/// <summary>
	/// Clearing stopBlink lets a later BlinkQuestPanel schedule a fresh five-second stop.
	/// </summary>
	void StopBlinking()
	{
		isBlink = false;
		stopBlink = false;
	}
	
	
	/// <summary>
	/// Handles quests 0 to 19; any other value leaves both panels unchanged. Each slot gets the
	/// same animal in both panels, with "count / 1" progress in the compact panel and an
	/// instruction in the detail panel. Cases that do not touch panel_2 keep the alpha left by the
	/// case that ran before, e.g. quests 1 and 2 rely on quest 0 having hidden it.
	/// </summary>
	public void setUIComponents()
	{
		switch(ExperienceManager.currentQuest)
		{
		// Quest 0 also opens the description panel.
		case 0 : 
			panel_2.alpha = 0;
			qdpanel_2.alpha = 0;

			ShowDescriptionPanel();
			image_1.sprite = references.GetSprite(fox);
			lbl_1.GetComponent<Text>().text = foxCount + " / 1";
			qdimage_1.sprite = references.GetSprite(fox);
			qdlbl_1.GetComponent<Text>().text = "Kill one Fox";
			break;
		case 1 : 
			image_1.sprite = references.GetSprite(hare);
			lbl_1.GetComponent<Text>().text = hareCount + " / 1";
			qdimage_1.sprite = references.GetSprite(hare);
			qdlbl_1.GetComponent<Text>().text = "Kill one hare";
			break;
		case 2 : 
			image_1.sprite = references.GetSprite(goat);
			lbl_1.GetComponent<Text>().text = goatCount + " / 1";
			qdimage_1.sprite = references.GetSprite(goat);
			qdlbl_1.GetComponent<Text>().text = "Kill one Goat";;
			break;
		// Two-objective quests make slot 2 visible in both panels and fill it.
		case 3 : 
			image_1.sprite = references.GetSprite(deer);
			lbl_1.GetComponent<Text>().text = deerCount + " / 1";
			
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite(sheep);
			lbl_2.GetComponent<Text>().text = sheepCount + " / 1";
			qdimage_1.sprite = references.GetSprite(deer);
			qdlbl_1.GetComponent<Text>().text = "Hunt a Deer";
			
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite(sheep);
			qdlbl_2.GetComponent<Text>().text = "Kill a Sheep";
			break;
		// Slot 2 is hidden again after the two-objective quest 3.
		case 4 : 
			image_1.sprite = references.GetSprite(wolf);			   
			lbl_1.GetComponent<Text>().text = wolfCount + " / 1";
			
			panel_2.alpha = 0;
			qdpanel_2.alpha = 0;
			qdimage_1.sprite = references.GetSprite(wolf);
			qdlbl_1.GetComponent<Text>().text = "Kill one Wolf";
			break;
			
		case 5 : 
			image_1.sprite = references.GetSprite(deer);
			lbl_1.GetComponent<Text>().text = deerCount + " / 1";
			qdimage_1.sprite = references.GetSprite(deer);
			qdlbl_1.GetComponent<Text>().text = "Kill one Deer";
			break;
		case 6 : 
			image_1.sprite = references.GetSprite(hare);
			lbl_1.GetComponent<Text>().text = hareCount + " / 1";
			
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite(buffalo);
			lbl_2.GetComponent<Text>().text = buffaloCount + " / 1";
			qdimage_1.sprite = references.GetSprite(hare);
			qdlbl_1.GetComponent<Text>().text = "Hunt a Hare";
			
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite(buffalo);
			qdlbl_2.GetComponent<Text>().text = "Kill a Buffalo";
			break;
			
		case 7: 
			image_1.sprite = references.GetSprite(zebra);
			lbl_1.GetComponent<Text>().text = zebraCount + " / 1";
			panel_2.alpha = 0;
			qdpanel_2.alpha = 0;
			qdimage_1.sprite = references.GetSprite(zebra);
			qdlbl_1.GetComponent<Text>().text = "Kill one Zebra";
			break;
		case 8 : 
			image_1.sprite = references.GetSprite(sabertooth);			  
			lbl_1.GetComponent<Text>().text = sabertoothCount + " / 1";
			qdimage_1.sprite = references.GetSprite(sabertooth);
			qdlbl_1.GetComponent<Text>().text = "Kill one Sabertooth";
			break;
			
		case 9 : 
			image_1.sprite = references.GetSprite(rhino);			  
			lbl_1.GetComponent<Text>().text = rhinoCount + " / 1";
			qdimage_1.sprite = references.GetSprite(rhino);
			qdlbl_1.GetComponent<Text>().text = "Kill one Rhino";
			break;
			
		case 10 : 
			image_1.sprite = references.GetSprite(deer);			  
			lbl_1.GetComponent<Text>().text = deerCount + " / 1";
			qdimage_1.sprite = references.GetSprite(deer);
			qdlbl_1.GetComponent<Text>().text = "Kill one Deer";
			break;
			
		case 11 : 
			image_1.sprite =references.GetSprite(fox);			  
			lbl_1.GetComponent<Text>().text = foxCount + " / 1";
			qdimage_1.sprite = references.GetSprite(fox);
			qdlbl_1.GetComponent<Text>().text = "Kill one Fox";
			break;
			
		case 12 : 
			image_1.sprite = references.GetSprite(sheep);
			lbl_1.GetComponent<Text>().text = sheepCount + " / 1";
			
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite(wolf);
			lbl_2.GetComponent<Text>().text = wolfCount + " / 1";
			qdimage_1.sprite = references.GetSprite(sheep);
			qdlbl_1.GetComponent<Text>().text = "Hunt a Sheep";
			
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite(wolf);
			qdlbl_2.GetComponent<Text>().text = "Kill a Wolf";
			break;
			
		case 13 : 
			image_1.sprite =references.GetSprite(goat);			  
			lbl_1.GetComponent<Text>().text = goatCount + " / 1";
			
			panel_2.alpha = 1;
			image_2.sprite =references.GetSprite(lion);
			lbl_2.GetComponent<Text>().text = lionCount + " / 1";
			qdimage_1.sprite = references.GetSprite(goat);
			qdlbl_1.GetComponent<Text>().text = "Hunt a Goat";
			
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite(lion);
			qdlbl_2.GetComponent<Text>().text = "Kill a Lion";
			break;
			
		case 14 : 
			image_1.sprite = references.GetSprite(sabertooth);			   
			lbl_1.GetComponent<Text>().text = sabertoothCount + " / 1";
			
			panel_2.alpha = 1;
			image_2.sprite =references.GetSprite(stag);
			lbl_2.GetComponent<Text>().text = stagCount + " / 1";
			qdimage_1.sprite = references.GetSprite(sabertooth);
			qdlbl_1.GetComponent<Text>().text = "Hunt a Sabertooth";
			
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite(stag);
			qdlbl_2.GetComponent<Text>().text = "Kill a Stag";
			break;
			
		// From quest 15 on, slot 1 is also forced visible in both panels.
		case 15 : 
			panel_1.alpha = 1;
			image_1.sprite = references.GetSprite(wolf);			    
			lbl_1.GetComponent<Text>().text = wolfCount + " / 1";
			
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite(zebra);
			lbl_2.GetComponent<Text>().text = zebraCount + " / 1";
			
			qdpanel_1.alpha =1;
			qdimage_1.sprite = references.GetSprite(wolf);
			qdlbl_1.GetComponent<Text>().text = "kill Wolf";
			
			qdpanel_2.alpha = 1;
			qdimage_2.sprite =references.GetSprite(zebra);
			qdlbl_2.GetComponent<Text>().text = "Hunt a Zebra";
			break;
			
		case 16 : 
			panel_1.alpha = 1;
			image_1.sprite = references.GetSprite(elephant);			    
			lbl_1.GetComponent<Text>().text = elephantCount + " / 1";
			
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite(lion);
			lbl_2.GetComponent<Text>().text = lionCount + " / 1";
			
			qdpanel_1.alpha = 1;
			qdimage_1.sprite = references.GetSprite(elephant);
			qdlbl_1.GetComponent<Text>().text = "Kill an Elephant";
			
			qdpanel_2.alpha = 1;
			qdimage_2.sprite =  references.GetSprite(lion);
			qdlbl_2.GetComponent<Text>().text ="Hunt a Lion";
			break;
			
		case 17 : 
			panel_1.alpha = 1;
			image_1.sprite =  references.GetSprite(wolf);			   
			lbl_1.GetComponent<Text>().text = wolfCount + " / 1";
			
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite(sabertooth);
			lbl_2.GetComponent<Text>().text = sabertoothCount + " / 1";
			
			qdpanel_1.alpha = 1;
			qdimage_1.sprite = references.GetSprite(wolf);
			qdlbl_1.GetComponent<Text>().text = "Kill Wolf";
			
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite(sabertooth);
			qdlbl_2.GetComponent<Text>().text = "Hunt a Sabertooth";
			break;
			
		case 18 : 
			panel_1.alpha = 1;
			image_1.sprite = references.GetSprite(rhino);			    
			lbl_1.GetComponent<Text>().text = rhinoCount + " / 1";
			
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite(sabertooth);
			lbl_2.GetComponent<Text>().text = sabertoothCount + " / 1";
			
			qdpanel_1.alpha = 1;
			qdimage_1.sprite = references.GetSprite(rhino);
			qdlbl_1.GetComponent<Text>().text = "Kill Rhino";
			
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite(sabertooth);
			qdlbl_2.GetComponent<Text>().text = "Hunt a Sabertooth";
			break;
			
		case 19 : 
			panel_1.alpha = 1;
			image_1.sprite =  references.GetSprite(zebra);			   
			lbl_1.GetComponent<Text>().text = zebraCount + " / 1";
			
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite(bear);
			lbl_2.GetComponent<Text>().text = bearCount + " / 1";
			
			qdpanel_1.alpha = 1;
			qdimage_1.sprite = references.GetSprite(zebra);
			qdlbl_1.GetComponent<Text>().text = "Kill Zebra";
			
			qdpanel_2.alpha = 1;
			qdimage_2.sprite =  references.GetSprite(bear);
			qdlbl_2.GetComponent<Text>().text = "Hunt a Bear";
			break;
		}
	}


	/// <summary>
	/// Shows or hides the detail panel through the "goHide" bool on questDetail's Animator, which
	/// must define that parameter.
	/// </summary>
	public void ShowDescriptionPanel()
	{
		questDetail.GetComponent<Animator>().SetBool("goHide" , false);
	}
	
	public void HideDescriptionPanel()
	{
		questDetail.GetComponent<Animator>().SetBool("goHide" , true);
	}
	
	/// <summary>
	/// Calling this while already blinking has no effect, so the five-second stop timer is not
	/// extended.
	/// </summary>
	public void BlinkQuestPanel()
	{
		if(!isBlink)
		{
			isBlink = true;
		}
	}


	/// <summary>
	/// Refreshes the reward and quest-number labels for the current currentQuest with the same
	/// formulas as Start, then zeroes the kill counters and Constants.isDiggingDone. The objective
	/// slots are not redrawn here; setUIComponents does that.
	/// </summary>
	public void setCountsToDefaults()
	{
		int reward = 10*(ExperienceManager.currentQuest+1);
		lbl_reward.GetComponent<Text>().text = "Reward:  "+ reward + " XP \nCoins:  "+ (25+25*ExperienceManager.currentQuest).ToString()+" coins";
		qdlbl_reward.GetComponent<Text>().text = "Reward:  "+ reward + " XP \nCoins:  "+ (25+25*ExperienceManager.currentQuest).ToString()+" coins";
		int quest = ExperienceManager.currentQuest + 1;
		lbl_questNumber.GetComponent<Text>().text = "Quest: "+quest+" / "+Constants.totalQuests;
		qdlbl_questNumber.GetComponent<Text>().text = "Quest: "+quest+" / "+Constants.totalQuests;
		ratCount = 0;
		hareCount = 0 ;
		compsognathusCount = 0;
		diplodocusCount = 0;
		parasaurolophusCount = 0;
		sabertoothCount = 0;
		stegosaurusCount = 0;
		velociraptorCount = 0;
		wildCatCount = 0;
		foxCount = 0;
		deerCount = 0;
		wolfCount = 0;
		stagCount = 0;
		sheepCount = 0;
		goatCount = 0;
		lionCount = 0 ;
		bearCount = 0;
		zebraCount = 0;
		buffaloCount = 0;
		carrionCount= 0;
		beehiveCount = 0;
		lionessCount = 0;
		rhinoCount = 0 ;
		elephantCount = 0 ;
		Constants.isDiggingDone = false;
		Invoke ("ResetText", 5f);
	}
	void ResetText()
	{
	}

}
