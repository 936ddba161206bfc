/*
 * A Unity component whose Start and Update are empty, so it does nothing.
 */
using SOLTAZO;
using UnityEngine;

public class SOLTAZO_QG_Controller : MonoBehaviour
{
	void Start()
	{
		
	}

	void Update()
	{
		
	}
}
