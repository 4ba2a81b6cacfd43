/*
 * Lets the player eat this dead body through the shared eat panel and eat progress bar. Entering
 * the trigger shows the panel and refills the bar, and EventHandler drains the bar while the
 * player holds eat. Once the bar is empty and the player is within 2 units, the body is consumed a
 * single time. Consumption grants carrion experience, advances the quest and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarrionController : MonoBehaviour
{
	private ExperienceManager experienceManager;
	private EventHandler eventHandler;
	private GameObject player;

	private Transform carrionTransform;
	private CanvasGroup eatButtonPanel;
	private Image eatProgressBar;
	private float eatRange;
	private bool isEaten;

	private void Start()
	{
		experienceManager = GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>();
		eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
		player = GameObject.FindWithTag("Player");
		eatButtonPanel  = GameObject.FindWithTag("EatButtonPanel").GetComponent<CanvasGroup>();
		eatProgressBar  = GameObject.FindWithTag("EatProgressBar").GetComponent<Image>();

		carrionTransform = transform;
		eatRange = 2.0f;
		isEaten = false;
	}


	private void Update()
	{
		layDead();
	}

	private void layDead()
	{
		// The eat bar is shared UI, so the distance test stops a bar emptied elsewhere from
		// consuming this body unless the player is also within 2 units of it.
		if (Vector3.Distance(carrionTransform.position, player.transform.position) < eatRange && eatProgressBar.fillAmount <= 0 && !isEaten)
			dissolveBody();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
			eatButtonPanel.interactable = true;
			eatButtonPanel.blocksRaycasts = true;
			eatButtonPanel.alpha = 1;
			// Refilling to 1 on each entry means a bar left partly drained from an earlier visit
			// does not carry over.
			eatProgressBar.fillAmount = 1;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
			eatButtonPanel.interactable = false;
			eatButtonPanel.blocksRaycasts = false;
			eatButtonPanel.alpha = 0;
		}
	}

	/// <summary>
	/// Sets the rate, in fill per second, that EventHandler.hungerCheck adds to hunger while
	/// eating. After this body is consumed the call leaves the last rate in place.
	/// </summary>
	public void bodyBeingEaten()
	{
		if (!isEaten)
		{
			eventHandler.hungerGain(0.3f);
		}
	}

	/// <summary>
	/// isEaten guards the one-time rewards because layDead keeps running each frame until Destroy
	/// takes effect at the end of the frame.
	/// </summary>
	private void dissolveBody()
	{
		if (!isEaten)
		{
			isEaten = true;
			experienceManager.saveExp(SPAWN_TYPE.CARRION);
			QuestManager questManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<QuestManager>();
			questManager.updateQuest("Carrion");
			eatButtonPanel.interactable = false;
			eatButtonPanel.blocksRaycasts = false;
			eatButtonPanel.alpha = 0;
			Destroy(gameObject);
		}
	}
}
