/*
 * Unity component whose Start, Update and change methods have empty bodies.
 */
using UnityEngine;

public class changesprite : MonoBehaviour { 

	void Start () {
	}

		public void change(int type){
		}

	void Update () {
	
	}
}
