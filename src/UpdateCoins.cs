/*
 * Unity component whose Start and Update hooks do nothing.
 */
using UnityEngine.UI;
using UnityEngine;

public class UpdateCoins : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
