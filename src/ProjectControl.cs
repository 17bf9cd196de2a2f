/*
 * Keeps its GameObject alive across scene loads; on Start it logs once and opens the main menu.
 */
using UnityEngine;

public class ProjectControl : MonoBehaviour
{

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		HowinLog.Log("ProjectCtrl Start.");
		MainUI.Show();
	}
}
