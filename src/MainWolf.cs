/*
 * Holds attack and howl hooks; deliverAttack plays prey sound 22 only when this object's name is
 * MainCheetah.
 */
using UnityEngine;
using AssemblyCSharp;

public class MainWolf : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	public void deliverAttackType2(){
	}

	public void playHowl()
	{
		Debug.LogError ("Attack 2");
	}

	public void deliverAttack()
	{
		if(gameObject.name.Equals("MainCheetah"))
			SingeltonBase<SoundManager>.Instance.PlayPreySound(22);
	}
}
