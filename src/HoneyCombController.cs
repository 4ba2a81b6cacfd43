/*
 * Lets the player eat a honeycomb. Entering its trigger shows the eat button panel and registers
 * this object in EventHandler.HoneyComb, and getEaten starts or stops eating. Each frame of eating
 * shrinks the comb and feeds hunger until the comb is small enough to grant rewards and be
 * destroyed. When it is not being eaten, a partly eaten comb slowly regrows.
 */
using UnityEngine;
using UnityEngine.UI;

public class HoneyCombController : MonoBehaviour {
	private EventHandler eventHandler;
	private Transform honeyCombTransform;
	private BoxCollider boxCollider;
	private Image eatProgressBar;
	private CanvasGroup eatButtonPanel;
	
	private float shrinkRate;
	private float growRate;
	private float colliderGrowthRate;
	
	public bool eatInProgress;
	
	private bool isEaten;
	
	void Start () {
		eventHandler = GameObject.Find ("Manager").GetComponent <EventHandler>();
		boxCollider = GetComponent<BoxCollider>();
		honeyCombTransform = transform;
		eatButtonPanel = GameObject.FindWithTag("EatButtonPanel").GetComponent<CanvasGroup>();
		eatProgressBar = GameObject.FindWithTag("EatProgressBar").GetComponent<Image>();
		shrinkRate = 0.425f;
		growRate = 0.001f;
		colliderGrowthRate = 3.0f;
		eatInProgress = false;
		isEaten = false;
	}
	
	void LateUpdate () {
		eatHoneyCombCheck();
	}
	
	void eatHoneyCombCheck () {
		if (honeyCombTransform.localScale.x >= 1.0f && !eatInProgress) {
			isEaten = false;
		}
		else {
			if (eatInProgress && honeyCombTransform.localScale.x > 0.1f) {
				// At 0.425 per second, shrinking from scale 1.0 to the 0.2 finish takes about 1.9
				// seconds of eating.
				honeyCombTransform.localScale = honeyCombTransform.localScale - new Vector3(Time.deltaTime * shrinkRate, Time.deltaTime * shrinkRate, Time.deltaTime * shrinkRate);
				// The collider box widens by 3 per second on x and z and by 0.75 on y while the
				// comb shrinks.
				boxCollider.size = boxCollider.size + new Vector3(Time.deltaTime * colliderGrowthRate, Time.deltaTime * colliderGrowthRate / 4, Time.deltaTime * colliderGrowthRate);
				// hungerGain is called once per frame, not once per second.
				eventHandler.hungerGain(0.8f);
				
				if (honeyCombTransform.localScale.x <= 0.2f) {
					isEaten = true;
					giveExperience();
				}
			}
			else {
				if (honeyCombTransform.localScale.x < 1.0f) {
					// Regrowth at 0.001 per second is very slow: growing from 0.5 back to 1.0
					// takes about 500 seconds.
					honeyCombTransform.localScale = honeyCombTransform.localScale + new Vector3(Time.deltaTime * growRate, Time.deltaTime * growRate, Time.deltaTime * growRate);
				}
			}
		}
	}
	
	public void getEaten (int mode) {
		if (!isEaten) {
			// Mode 0 starts eating and any other value stops it; calls are ignored once the comb
			// is eaten.
			if (mode == 0) {
				eatInProgress = true;
			}
			else {
				eatInProgress = false;
			}
		}
	}
	
	void giveExperience () {
		eventHandler.SetExtraScore("+" + (10).ToString () + "$");
		UserPrefs.totalCoins = UserPrefs.totalCoins + 10;
		GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(2);
		eventHandler.SetExtraXP("+" + (2).ToString () + "XP");
		eatButtonPanel.interactable = false;
		eatButtonPanel.alpha = 0;
		// Destroying the comb ends its per-frame checks, so the rewards are given once.
		Destroy (gameObject);
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.CompareTag("Player") && !eatInProgress) {	
			if (honeyCombTransform.localScale.x > 0.1f) {
				eatButtonPanel.interactable = true;
				eatButtonPanel.blocksRaycasts = true;
				eatButtonPanel.alpha = 1;
				eatProgressBar.fillAmount = 1;
				EventHandler.HoneyComb = gameObject;
			}
		}
	}
	
	void OnTriggerExit (Collider other) {
		if (other.CompareTag("Player")) {	
			eatButtonPanel.interactable = false;
			eatButtonPanel.blocksRaycasts = false;
			eatButtonPanel.alpha = 0;
		}
	}
}
