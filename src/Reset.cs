/*
 * Declares an animator state behaviour that overrides no callbacks, so it adds no behaviour to any
 * state it is attached to.
 */
using UnityEngine;

public class Reset : StateMachineBehaviour {

	
	
}
