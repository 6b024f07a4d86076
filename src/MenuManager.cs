/*
 * Keeps one menu open at a time by closing CurrentMenu before opening the requested one. Start
 * opens whichever menu is already assigned to CurrentMenu.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
	public Menu CurrentMenu;

	public void Start()
	{
		ShowMenu(CurrentMenu);
	}

	public void ShowMenu(Menu menu)
	{
		if(CurrentMenu != null)
		{
			CurrentMenu.IsOpen = false;
		}
			
		CurrentMenu = menu;
		CurrentMenu.IsOpen = true;
	}
}
