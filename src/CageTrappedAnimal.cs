/*
 * Keeps a caged animal still until setAnimalFree is called. That call switches its Animator from
 * the idle flags to the locomotion flags and sets Speed to 1. After that, Update moves it forward
 * at 3 units per second.
 */
using UnityEngine;

public class CageTrappedAnimal : MonoBehaviour
{
	private Animator animalAnim;
	private Transform animalTransform;
	private float translateFactor;
	private bool runFlag;

	private void Awake()
	{
		animalAnim = GetComponent<Animator>();
		animalTransform = transform;
		translateFactor = 3.0f;
		runFlag = false;
	}

	private void Update()
	{
		if (runFlag)
			animalTransform.position += animalTransform.forward * Time.deltaTime * translateFactor;
	}
	private void idleAnimation()
	{
		animalAnim.SetBool("IsLocomotion",false);
		animalAnim.SetBool("IsIdle",true);
	}
	
	private void locomotionAnimation()
	{
		animalAnim.SetBool("IsIdle",false);
		animalAnim.SetBool("IsLocomotion",true);
	}
	
	public void setAnimalFree()
	{
		runFlag = true;
		locomotionAnimation();
		animalAnim.SetFloat("Speed", 1);
	}
}
