/*
 * Shows a star as full or empty on both a UI image and a pair of meshes. Setting isFull swaps the
 * sprite, tint and active mesh. Start reapplies the serialized _isFull so the saved value shows at
 * startup.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarMesh : MonoBehaviour {
	public Image starImage;
	public Sprite fullStar;
	public Sprite emptyStar;

	public GameObject fullStarMesh;
	public GameObject emptyStarMesh;


	#region MonoBehaviour Functions
	void Start() {
		isFull = _isFull;
	}
	#endregion

	public void SetMaterial(Material mat) {
		fullStarMesh.GetComponent<Renderer>().material = mat;
		emptyStarMesh.GetComponent<Renderer>().material = mat;
	}

	public bool _isFull;
	public bool isFull {
		get {
			return _isFull;
		}
		set {
			_isFull = value;
			starImage.sprite = _isFull ? fullStar : emptyStar;
			starImage.color = _isFull ? Color.white : ColorUtil.GetWhite(0.35f);

			fullStarMesh.SetActive(_isFull);
			emptyStarMesh.SetActive(!_isFull);
		}
	}
}
