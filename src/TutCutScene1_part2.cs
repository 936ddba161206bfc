/*
 * Empty MonoBehaviour: its Start and Update do nothing.
 */
using UnityEngine;

public class TutCutScene1_part2 : MonoBehaviour
{
	void Start ()
	{

	}

	void Update ()
	{

	}
}
