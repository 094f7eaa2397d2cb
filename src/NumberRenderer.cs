/*
 * Keeps a number mesh and a text label in step through Number, while SetText changes only the
 * label.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberRenderer : MonoBehaviour {
	public NumberMesh numMesh;
	public Text label;
	private int currNumber;

	public void SetText( string text ) {
		label.text = text;
	}

	public void SetMaterial( Material mat ) {
		numMesh.SetMaterial(mat);
	}

	public int Number {
		get { 
			return currNumber;
		}
		set { 
			currNumber = value;
			numMesh.setNumber(value);
			label.text = value.ToString();
		}
	}
}
