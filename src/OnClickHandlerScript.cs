using UnityEngine;

public class OnClickHandlerScript : MonoBehaviour
{
	private SubMenusListener sml = new SubMenusListener();

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void OnClick(GameObject obj)
	{
		this.sml.myOnClick(obj);
	}
}
