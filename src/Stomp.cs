using UnityEngine;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Stomp : MonoBehaviour
{
		// Flags the enemy as stomped when the player lands on it
		virtual public void OnTriggerEnter (object other)
		{
			// other is untyped, so the tag is read dynamically; the flag goes on the
			// EnemyInteraction of the root object, which must exist.
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(other, "tag"), "Player"))
				((EnemyInteraction)transform.root.gameObject.GetComponent (typeof(EnemyInteraction))).stomp = true;
		}
}
