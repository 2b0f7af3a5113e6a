/*
 * Sets the rider's mesh and material and the bike's material from choices saved in PlayerPrefs
 * when the object starts. A value of 0, which is what a missing key reads as, becomes 1.
 * UpdateModel and UpdateBikeTexture are public, so changing modelType or bikeType and calling them
 * again reapplies the look.
 */
using UnityEngine;

public class ModelController : MonoBehaviour {

	public GameObject rider;
	public GameObject bike;

	public Mesh rider1Mesh;
	public Mesh rider2Mesh;
	public Mesh rider3Mesh;
	public Mesh rider4Mesh;
	public Mesh rider5Mesh;
	public Mesh rider6Mesh;

	public int modelType = 1;
	public int bikeType = 1;

	private SkinnedMeshRenderer riderRenderer;
	private SkinnedMeshRenderer bikeRenderer;

	// Use this for initialization
	void Start () {
		// Both objects need a SkinnedMeshRenderer, and the update methods use these cached
		// references.
		riderRenderer = rider.GetComponent<SkinnedMeshRenderer>();
		bikeRenderer = bike.GetComponent<SkinnedMeshRenderer>();

		bikeType = PlayerPrefs.GetInt("bikeModel");
		modelType = PlayerPrefs.GetInt("riderModel");

		if(bikeType == 0){
			bikeType = 1;
		}
		if(modelType == 0){
			modelType = 1;
		}

		UpdateModel();
		UpdateBikeTexture();
	}

	public void UpdateModel () {

		// Only values 1 to 6 are handled; any other value leaves the current mesh and material.
		// Resources.Load with "as Material" yields null if the asset is missing or is not a
		// material.
		switch (modelType) {
			case 1:
				riderRenderer.material = Resources.Load("Player texs/BikerA") as Material;
				riderRenderer.sharedMesh = rider1Mesh;
				break;
			case 2:
				riderRenderer.material = Resources.Load("Player texs/BikerB") as Material;
				riderRenderer.sharedMesh = rider2Mesh;
				break;
			case 3:
				riderRenderer.material = Resources.Load("Player texs/BikerC") as Material;
				riderRenderer.sharedMesh = rider3Mesh;
				break;
			case 4:
				riderRenderer.material = Resources.Load("Player texs/BikerD") as Material;
				riderRenderer.sharedMesh = rider4Mesh;
				break;
			case 5:
				riderRenderer.material = Resources.Load("Player texs/BikerE") as Material;
				riderRenderer.sharedMesh = rider5Mesh;
				break;
			case 6:
				riderRenderer.material = Resources.Load("Player texs/BikerF") as Material;
				riderRenderer.sharedMesh = rider6Mesh;
				break;
		}
	}

	public void UpdateBikeTexture () {

		// Bike choices 1 to 10 each load bike_mat_N from Resources; other values change nothing,
		// and the bike mesh is never swapped.
		switch (bikeType) {
			case 1:
				bikeRenderer.material = Resources.Load("Bike texs/bike_mat_1") as Material;
				break;
			case 2:
				bikeRenderer.material = Resources.Load("Bike texs/bike_mat_2") as Material;
				break;
			case 3:
				bikeRenderer.material = Resources.Load("Bike texs/bike_mat_3") as Material;
				break;
			case 4:
				bikeRenderer.material = Resources.Load("Bike texs/bike_mat_4") as Material;
				break;
			case 5:
				bikeRenderer.material = Resources.Load("Bike texs/bike_mat_5") as Material;
				break;
			case 6:
				bikeRenderer.material = Resources.Load("Bike texs/bike_mat_6") as Material;
				break;
			case 7:
				bikeRenderer.material = Resources.Load("Bike texs/bike_mat_7") as Material;
				break;
			case 8:
				bikeRenderer.material = Resources.Load("Bike texs/bike_mat_8") as Material;
				break;
			case 9:
				bikeRenderer.material = Resources.Load("Bike texs/bike_mat_9") as Material;
				break;
			case 10:
				bikeRenderer.material = Resources.Load("Bike texs/bike_mat_10") as Material;
				break;

		}
	}

}
