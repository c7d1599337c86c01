/*
 * A reference-type holder for a single string, so every holder of an instance sees changes to it.
 */
using UnityEngine;

public class PassableString  {
	
	public string myString;
	
	public PassableString (string input) {
		myString = input;
	}

}
