/*
 * Component whose Start and Update callbacks are both empty.
 */
using UnityEngine;

public class StateClickMultiplay : MonoBehaviour {

	void Start () 
	{

	}

	void Update () 
	{

	}
}
