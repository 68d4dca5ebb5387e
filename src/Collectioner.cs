/*
 * Counts the objects tagged ObjectTag at start and collects each one it collides with, optionally
 * spawning an explosion. Once the collected count reaches the total, it switches the interface to
 * Win mode.
 */
using UnityEngine;

public class Collectioner : MonoBehaviour {
	public GameObject Explosion;
	public string ObjectTag;
	public bool ShowInfo;

	public int TotalCount;
	public int CurrentCount;
	
	// Use this for initialization
	void Start () {
		TotalCount = GameObject.FindGameObjectsWithTag(ObjectTag).Length;
	}
	
	// Update is called once per frame
	void Update () {
		if(ShowInfo == true){
			UserInterface.Instance.LeftUpText = CurrentCount.ToString() + "/" + TotalCount.ToString();
		}
		// If no tagged objects exist, TotalCount is 0 and the win triggers on the first Update.
		if (CurrentCount >= TotalCount && UserInterface.Instance.Mode != InterfaceMode.Win){
			UserInterface.Instance.Mode= InterfaceMode.Win;
		}
	}
	
	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.tag == ObjectTag)
		{
			if(Explosion != null)
				Instantiate(Explosion, other.transform.position, other.transform.rotation);
			
			CurrentCount++;
			Destroy(other.gameObject);
		}
	}
}
