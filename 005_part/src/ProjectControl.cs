/*
 * Keeps its GameObject alive across scene loads and logs once on Start.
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
	}
}
