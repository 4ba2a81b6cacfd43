/*
 * Moves the day through Dawn, Day, Dusk and Night, a quarter of dayLength each, starting at the
 * beginning of Day. The night effect shows at night; the night music, the rain and the thunder
 * start at night; by day the rain and the thunder stop, and the night music plays on until the next
 * music change.
 */
using UnityEngine;

public class DayNightController : MonoBehaviour
{
	public enum DayPhase { Dawn, Day, Dusk, Night }

	public DayPhase currentPhase = DayPhase.Day;
	public float dayLength = 240f;
	public GameObject nightEffect;
	public ThunderRotation thunder;

	private float dayTime;

	void Start()
	{
		SetDay();
	}

	void Update()
	{
		dayTime = (dayTime + Time.deltaTime) % dayLength;
		DayPhase phase = (DayPhase)(int)(dayTime / dayLength * 4);
		if (phase != currentPhase) SetPhase(phase);
	}

	public void SetDay()
	{
		dayTime = dayLength / 4;
		SetPhase(DayPhase.Day);
	}

	public void SetNight()
	{
		dayTime = dayLength * 3 / 4;
		SetPhase(DayPhase.Night);
	}

	public void DisableNightEffect()
	{
		nightEffect.SetActive(false);
	}

	private void SetPhase(DayPhase phase)
	{
		bool night = phase == DayPhase.Night;
		if (night != (currentPhase == DayPhase.Night))
		{
			thunder.setIsThunderActive(night);
			if (night)
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NIGHTBGSOUND);
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.RAINSOUND);
			}
			else
			{
				SingeltonBase<SoundManager>.Instance.stopRainSound();
			}
		}
		currentPhase = phase;
		nightEffect.SetActive(night);
	}
}
