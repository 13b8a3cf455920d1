using UnityEngine;
using System;

[Serializable]
public class PlayerAnimate : MonoBehaviour
{
	
	
	// Use this for initialization
	virtual public void Start ()
	{
	}
	
	
	// Update is called once per frame
	virtual public void Update ()
	{
		
		
	
		// Gets animate texture data from the object
		AnimateTexture tex = (AnimateTexture)gameObject.GetComponent(typeof(AnimateTexture));
		
    

        // If the player is moving left or right, this changes rowNumber to a value of 1,
        // which is the running animation, otherwise, the player will default to a rowNumber value of 0,
        // which is the standing animation of the character
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            tex.rowNumber = 1;
        else
            tex.rowNumber = 0;
		
	}
}
