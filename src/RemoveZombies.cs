/*
 * Removes a zombie body: it destroys its own GameObject two seconds after Start, counted in scaled
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class RemoveZombies : MonoBehaviour
{

	void Start ()
	{
		StartCoroutine (RemoveBody());
	}
	
	void Update ()
	{
		
	}

	IEnumerator RemoveBody()
{
		yield return new WaitForSeconds(2);
		Destroy(this.gameObject);
	}
	
}
