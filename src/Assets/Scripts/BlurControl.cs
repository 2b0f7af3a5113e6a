/*
 * Changes the _blurSizeXY float on this object's material by one unit per second while Up or Down
 * is held, kept between 0 and 20, and shows the value on screen.
 */
using UnityEngine;

public class BlurControl : MonoBehaviour {
	
	private float value;

	// Use this for initialization
	void Start () {
		value = 0;
		transform.renderer.material.SetFloat("_blurSizeXY", value);
	}
	
	// Update is called once per frame
	void Update () {
		// Up is checked first, so holding both only raises the value.
		if(Input.GetButton("Up")){
				value += Time.deltaTime;
		if(value > 20){
			value = 20;
		}
			
		transform.renderer.material.SetFloat("_blurSizeXY", value); 
		} else if (Input.GetButton("Down")){
			value -= Time.deltaTime;
			
			value %= 20;
			if(value < 0){
				value = 0;
			}
			
			transform.renderer.material.SetFloat("_blurSizeXY", value);
		}
		
		

	}
	
	void OnGUI() {
		GUI.TextArea(new Rect(10,10,200,50), "Press the 'Up' and 'Down' arrows \nto interact with the blur plane\nCurrent value: " + value);
	}
}
