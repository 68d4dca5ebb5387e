using UnityEngine;

public class RotatorScript : MonoBehaviour 
{
	public float Speed = 1f;
	public Vector3 RotateVector = new Vector3(0f, 1f, 0f);
	
	public bool BoundsCenterMode = false;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(BoundsCenterMode)
		{
			transform.RotateAround(renderer.bounds.center, RotateVector, Speed* Time.deltaTime);
		}
		else
		{
			transform.RotateAround(transform.position, RotateVector, Speed* Time.deltaTime);
		}
		
	}
}
