/*
 * Defines a component whose Start method does nothing at all.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class iTweenButtonScript : MonoBehaviour {

	void Start ()
	{


	}
}
