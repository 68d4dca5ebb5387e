/*
 * Builds a quadratic Bezier arc from a start point to a target point, raised at its middle, and
 * can show it as a row of preview spheres. Start resolves startPos and targetPos from transforms
 * when they are given and builds the curve. Update rebuilds the curve when the start transform or
 * target moves, and places the spheres along it while the preview is on. ShowPreview creates
 * spheres on demand, and HidePreview moves them far away.
 */
using UnityEngine;

public class Bezier3{
	public Vector3 a, b, c;

	public Bezier3(Vector3 a, Vector3 b, Vector3 c){
		this.a = a;
		this.b = b;
		this.c = c;
	}

	/// <summary>
	/// Computes (1-t)²a + 2t(1-t)b + t²c. t=0 gives a, t=1 gives c, and t=0.5 gives a/4 + b/2 +
	/// c/4.
	/// </summary>
	public virtual Vector3 GetPoint(float t){
		float u = 1 - t;
		float uu = u * u;
		float ut = 2 * t * u;
		float tt = t * t;

		return new Vector3( uu*a.x + ut*b.x + tt*c.x, uu*a.y + ut*b.y + tt*c.y, uu*a.z + ut*b.z + tt*c.z );
	}
}

public class SplineMove : MonoBehaviour {
	public Transform start;
	public Vector3 startPos;

	public Transform target;
	public Vector3 targetPos;

	public int SpheresCount;

	private Vector3 targetLastPosition;
	private Vector3 center;
	public Bezier3 curve;

	private float timer;

	private bool isPreviewEnabled = false;

	public GameObject spherePrefab;
	public bool displayPreview = false;
	private GameObject[] spheres;

	// Use this for initialization
	void Start () {
		// Scene indexes 5 and above force 40 spheres.
		if(Application.loadedLevel >= 5){
			SpheresCount = 40;
		}

		if (start != null) {
			startPos = start.position;
		} else if (startPos == Vector3.zero) {	
			startPos = transform.position;
		}

		if (target != null) {
			targetPos = target.position;
		}
		changeBezier();

		if (displayPreview == false){
			isPreviewEnabled = false;
		}else{
			isPreviewEnabled = true;
			spheres = new GameObject[SpheresCount];
			for (int i = 0; i< SpheresCount; i++){
				spheres[i] = ((GameObject)Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity));
			}
		}
		if (target != null) {
			targetLastPosition = target.position;
		} else {
			targetLastPosition = targetPos;
		}
	}

	void Update(){
		if (target != null) {
			targetPos = target.position;
		}
		if (start != null && start.position != startPos) {
			startPos = start.position;
			changeBezier();
		}

		// targetLastPosition is only refreshed while the preview is on. With the preview off, the
		// curve is rebuilt every frame once the target has moved.
		if (targetPos != targetLastPosition) {
			changeBezier();
		}
		if (isPreviewEnabled){
			for (int i = 0; i< spheres.Length; i++){
				// The parameter simplifies to i divided by the count. With 40 spheres, t runs from
				// 0 to 0.975, so the last sphere sits just before the target.
				spheres[i].transform.position = curve.GetPoint(i*0.1f/(spheres.Length/10f));
			}
			if (target != null) {
				targetLastPosition = target.position;
			} else {
				targetLastPosition = targetPos;
			}
		}
	}
    	
	private void changeBezier(){
		Vector3 middle = (targetPos - transform.position);
		// The control point is measured from this object, not startPos. It lies halfway toward the
		// target, raised by half the distance: a target 10 units ahead gives a point 5 ahead and 5
		// up.
		center = Vector3.MoveTowards(transform.position, targetPos, middle.magnitude/2) + Vector3.up * middle.magnitude/2;
		curve = new Bezier3( startPos, center, targetPos);
	}

	public void ShowPreview(){
		if (spheres == null){
			spheres = new GameObject[SpheresCount];
			for (int i = 0; i< SpheresCount; i++){
				spheres[i] = ((GameObject)Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity));
			}
		}
		isPreviewEnabled = true;
	}

	public void HidePreview(){
		isPreviewEnabled = false;
		// This assumes the spheres exist, from Start's preview or from ShowPreview.
		for (int i = 0; i< spheres.Length; i++){
			spheres[i].transform.position = new Vector3(-9999, -9999, -9999);
		}
	}
}
