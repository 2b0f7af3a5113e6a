/*
 * Sets this object's material _Color to a fixed colour on start.
 */
using UnityEngine;

public class vertexColor : MonoBehaviour {

	void Start () {
        Color32 color = new Color(0.207f,0.24f,0.3f,1);
        renderer.material.SetColor("_Color",color);
	}
	
	
}
