/*
 * Passes every clicked GameObject to one SubMenusListener that this component creates with new.
 */
using UnityEngine;

public class OnClickHandlerScript : MonoBehaviour
{
	private SubMenusListener subMenusListener = new SubMenusListener();

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void OnClick(GameObject obj)
	{
		this.subMenusListener.myOnClick(obj);
	}
}
