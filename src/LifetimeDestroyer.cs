using UnityEngine;

public class LifetimeDestroyer : MonoBehaviour 
{
	public float LifeTime;	
	
	float timer = 0;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(timer > LifeTime) 
		{
			Destroy(gameObject);
		}
		else
		{
			timer += Time.deltaTime;
		}
	}
}
