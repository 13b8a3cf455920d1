/*
 * Faces the object left or right by setting its x scale to the starting value or its negation,
 * depending on which direction keys are held.
 */
using UnityEngine;
using System;

[Serializable]
public class TextureFlip : MonoBehaviour
{
	
	public float x;


	// Use this for initialization
	virtual public void Start ()
	{
		x = transform.localScale.x;
	}


	// Update is called once per frame
	virtual public void Update ()
	{
	
		// Holding keys for both directions matches neither branch, so the scale stays as it was.
		if ((Input.GetKey(KeyCode.A) ||Input.GetKey(KeyCode.LeftArrow)) && !Input.GetKey(KeyCode.D) && !Input.GetKey(KeyCode.RightArrow))
		{
			Vector3 scale = transform.localScale;
			scale.x = x;
			transform.localScale = scale;
		}    
        
        else if ((Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)) && !Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.LeftArrow))
		{
			Vector3 scale = transform.localScale;
			scale.x = -x;
			transform.localScale = scale;
		}
	}
}
